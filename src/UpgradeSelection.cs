using UnityEngine;

[System.Serializable]
public class UpgradeSelection : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	/// <summary>
	/// Activates the panel before refreshing, because GetComponentsInChildren skips inactive
	/// children.
	/// </summary>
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
				
		UIPlayTween t1 = gameObject.AddComponent<UIPlayTween>();
		t1.tweenTarget = gameObject;
		
		t1.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		t1.Play(true);
	}
}
