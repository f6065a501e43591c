using UnityEngine;

/// <summary>
/// A level (asset under Levels/). Its unlocked state, best stars and best score are kept in
/// PlayerPrefs under its number.
/// </summary>
public class SingleLevel : ScriptableObject
{
	public int number;
	public int showNumber;
	/// <summary>The limit in seconds; under targetTime2 two stars, under targetTime3 three.</summary>
	public float targetTime;
	public float targetTime2;
	public float targetTime3;
	/// <summary>A mode's first level: open from the start.</summary>
	public bool openAtStart;

	public bool unlocked
	{
		get { return openAtStart || PlayerPrefs.GetInt("level_" + number + "_unlocked", 0) == 1; }
		set { PlayerPrefs.SetInt("level_" + number + "_unlocked", value ? 1 : 0); }
	}

	public int stars
	{
		get { return PlayerPrefs.GetInt("level_" + number + "_stars", 0); }
		set { PlayerPrefs.SetInt("level_" + number + "_stars", value); }
	}

	public int score
	{
		get { return PlayerPrefs.GetInt("level_" + number + "_score", 0); }
		set { PlayerPrefs.SetInt("level_" + number + "_score", value); }
	}
}
