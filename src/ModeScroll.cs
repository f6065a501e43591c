/*
 * Tracks which mode page a UICenterOnChild has centered and keeps the arrows and pagination in
 * step. currentPage is 1-based, while modes and CenterOn use 0-based indexes. So PrevPage centers
 * on currentPage-2 and NextPage on currentPage; for example, on page 2 of 3, Prev centers modes[0]
 * and Next centers modes[2].
 */
using UnityEngine;

[System.Serializable]
public class ModeScroll : MonoBehaviour 
{
	private UICenterOnChild center;
	public GameObject[] modes;
	public UIPagination pagination;
	
	public int currentPage;
	
	public GameObject leftArrow;
	public GameObject rightArrow;

	// Use this for initialization
	void Start () 
	{
	}
	
	void OnEnable()
	{
		// center is fetched here, so CenterOn does nothing until the object has been enabled at
		// least once.
		center = GetComponent<UICenterOnChild>();
		center.onCenter += OnCenter;
	}
	
	void OnDisable()
	{
		center.onCenter -= OnCenter;
	}
	
	public void CenterOn(int page)
	{
		if (center != null)
		{
	    	center.CenterOn(modes[page].transform);
		}
	}
	
	public void OnCenter(GameObject obj)
	{
		int i = 0;
		foreach (GameObject go in modes)
		{
			i++;
			if (obj == go)
			{
				currentPage = i;
				if (currentPage <= 1)
				{
					NGUITools.SetActive(leftArrow, false);
				}
				else
				{
					NGUITools.SetActive(leftArrow, true);
				}
				
				if (currentPage >= modes.Length)
				{
					NGUITools.SetActive(rightArrow, false);
				}
				else
				{
					NGUITools.SetActive(rightArrow, true);
				}
				
				pagination.SwitchPage(i);
			}
		}
	}
	
	public void PrevPage()
	{	
		if (currentPage > 1) 
		{
			CenterOn(currentPage-2);
		}
	}
	
	public void NextPage()
	{
		if (currentPage < modes.Length)
		{
			CenterOn(currentPage);
		}
	}
}
