using UnityEngine;

/// <summary>
/// Page markers under the mode cards; SwitchPage marks page n (from 1) current.
/// </summary>
public class UIPagination : MonoBehaviour
{
	public UISprite[] pages;
	public string activeSprite = "page_active";
	public string inactiveSprite = "page_inactive";
	public int currentPage;

	public void SwitchPage(int page)
	{
		currentPage = page;
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].spriteName = (i + 1 == page) ? activeSprite : inactiveSprite;
		}
	}
}
