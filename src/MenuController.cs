/*
 * Shows the "menu" ad unless PlayerPrefs already holds an "access" key.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
	public Inapp removeAds;

	void Start()
	{
		if (!PlayerPrefs.HasKey("access")) {
			MGAdsManager.getInstance().ShowAd("menu");
		}
	
	}
}
