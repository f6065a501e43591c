using UnityEngine;

/// <summary>
/// A mode of one truck: its difficulty, its levels in order, and the in-app item that opens it.
/// </summary>
public class SingleMode : ScriptableObject
{
	/// <summary>The name shown on the card and the level list.</summary>
	public new string name;
	public Modes.ModeTypes difficulty;
	public SingleTruck truck;
	public Inapp inapp;
	public SingleLevel[] levels;

	public bool unlocked
	{
		get { return inapp == null || inapp.unlocked; }
		set
		{
			if (value && inapp != null)
			{
				inapp.unlocked = true;
			}
		}
	}

	/// <summary>The level after ScreenController's currentLevel in levels; null after the last.</summary>
	public SingleLevel getNextLevel()
	{
		int index = System.Array.IndexOf(levels, ScreenController.getInstance().currentLevel);
		if (index < 0 || index + 1 >= levels.Length)
		{
			return null;
		}
		return levels[index + 1];
	}
}
