/*
 * Lazily found singleton for the mode screen. Enabling it redraws every child ModeItem. OpenLevel
 * plays the screen's tween in reverse, disabling the screen afterwards, while LevelSelection.Show
 * brings in the level list.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour 
{
	public LevelSelection levelSelection;

	private static ModeSelection _instance = null;
	public static ModeSelection getInstance()
	{
		if (_instance == null)
		{
			// Needs a GameObject named ModeSelection that carries this component.
			_instance = GameObject.Find("ModeSelection").GetComponent<ModeSelection>();
		}
		
		return _instance;
	}

	public void OnEnable()
	{
		Debug.Log("OnEnable");
		ModeItem[] children = gameObject.GetComponentsInChildren<ModeItem>();
		
		foreach (ModeItem m in children)
		{
			m.UpdateMode();
		}
	}
	
	public void OpenLevel()
	{
		UIPlayTween tween = gameObject.AddComponent<UIPlayTween>();
		tween.tweenTarget = gameObject;
		tween.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;
		tween.Play(false);
		levelSelection.Show();
	}
}
