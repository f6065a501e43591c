/*
 * On click, requests the moregames ad unless PlayerPrefs holds an "access" key.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour 
{
    public void Awake()
    {
	}
	
	public void OnClick()
	{
		if (!PlayerPrefs.HasKey("access"))
		{
			MGAdsManager.getInstance().ShowAd("moregames");
		}
	}
}
