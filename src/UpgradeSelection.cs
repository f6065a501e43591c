/*
 * Shows the upgrade panel: it activates the panel, refreshes every UpgradeItem under it, and plays
 * a tween forward. Activation comes first because GetComponentsInChildren skips inactive children
 * by default.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeSelection : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
		UpgradeItem[] children = gameObject.GetComponentsInChildren<UpgradeItem>();
		
		Debug.Log(children.Length);
		foreach (UpgradeItem ui in children)
		{
			Debug.Log(ui);
			ui.Refresh();
		}
				
		UIPlayTween tween = gameObject.AddComponent<UIPlayTween>();
		tween.tweenTarget = gameObject;
		
		tween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		tween.Play(true);
	}
}
