/*
 * Fills and animates in the level list for ScreenController's currentMode. Show plays an opening
 * tween and sets the header and weather icons. It then either rebuilds the grid under wrapper with
 * one LevelItem prefab instance per level, or, for EXAM modes, reuses the LevelItems already
 * placed under levelsExam.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour 
{
	public GameObject levels;
	public GameObject levelsExam;
	
	public GameObject wrapper;
	public GameObject levelPrefab;
	public UILabel header;
	public GameObject sunActive;
	public GameObject rainActive;

	void Start()
	{
	}
	
	public void Show()
	{
				
		UIPlayTween tween = gameObject.AddComponent<UIPlayTween>();
		tween.tweenTarget = gameObject;
		tween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		tween.Play(true);
		
		SingleMode current = ScreenController.getInstance().currentMode;
		header.text = current.name;
		
		if (current.difficulty != Modes.ModeTypes.EXAM)
		{
			if (current.difficulty == Modes.ModeTypes.RAIN)
			{
				NGUITools.SetActive(sunActive, false);
				NGUITools.SetActive(rainActive, true);
			}
			else
			{
				NGUITools.SetActive(sunActive, true);
				NGUITools.SetActive(rainActive, false);
			}
			
			NGUITools.SetActive(levels, true);
			NGUITools.SetActive(levelsExam, false);
			
			int childCount = wrapper.transform.childCount;
		
			// Children are gathered into an array before any are destroyed, so the destroy loop
			// never reads from a child list that is changing.
			GameObject[] toRemove = new GameObject[childCount];
			for (int i=0;i<childCount;i++)
			{
				Transform tr = wrapper.transform.GetChild(i);
				if (tr != null)
				{
					toRemove[i] = tr.gameObject;
				}
			}
			
			foreach (GameObject go in toRemove)
			{
				NGUITools.Destroy(go);
			}
		
			// Items come from Resources/UI/LevelItem. After they are added, the UIGrid is
			// repositioned to lay out the new children.
			GameObject levelItemPrefab = (GameObject)Resources.Load("UI/LevelItem", typeof(GameObject));
						
			foreach (SingleLevel sl in current.levels)
			{
				GameObject levelItem = NGUITools.AddChild(wrapper, levelItemPrefab);
				levelItem.GetComponent<LevelItem>().Init(sl);
			}
			
			
			wrapper.GetComponent<UIGrid>().Reposition();
		}
		else
		{
			NGUITools.SetActive(sunActive, false);
			NGUITools.SetActive(rainActive, false);
			
			NGUITools.SetActive(levels, false);
			NGUITools.SetActive(levelsExam, true);
			
			// levelsExam is activated first because GetComponentsInChildren skips inactive
			// children by default. It must hold at least as many LevelItems as the mode has
			// levels, and they are matched in order.
			LevelItem[] children = levelsExam.GetComponentsInChildren<LevelItem>();
			int i=0;
			foreach (SingleLevel sl in current.levels)
			{
				children[i].Init(sl);
				i++;
			}
		}
	}
}
