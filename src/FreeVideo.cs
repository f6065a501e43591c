/*
 * Shows the reward button only while the freevideo ad is cached. A click shows the ad, and when
 * MGAdsManager raises OnAdDisplayed the handler grants 500 coins and refreshes the buttons.
 */
using UnityEngine;

public class FreeVideo : MonoBehaviour {
	
	public GameObject buyButton;
	public GameObject buyDone;

	public void OnEnable () { 
		Refresh();
	}

	public void Refresh ()
	{
		if (!MGAdsManager.getInstance().isCached("freevideo")) {
			Debug.Log("not Cached");
			NGUITools.SetActive(buyButton, false);
			NGUITools.SetActive(buyDone, true);
		} else {
			Debug.Log("Cached");
			NGUITools.SetActive(buyButton, true);
			NGUITools.SetActive(buyDone, false);
		}
	}

	public void OnClick ()
	{
		Debug.Log("click");
		// Removing the handler before adding it leaves only one subscription after repeated
		// clicks, so each display pays once.
		MGAdsManager.OnAdDisplayed -= new MGAdsManager.DisplayedHalder(OnAdDisplayed);
		MGAdsManager.OnAdDisplayed += new MGAdsManager.DisplayedHalder(OnAdDisplayed);
		MGAdsManager.getInstance().ShowAd("freevideo");
	}
	
	public void OnAdDisplayed ()
	{
		// The handler unsubscribes itself, so later ads shown elsewhere don't grant these coins.
		MGAdsManager.OnAdDisplayed -= new MGAdsManager.DisplayedHalder(OnAdDisplayed);
		MGPaymentSystem.getInstance().addCoins(500);	
		Refresh();
	}
}
