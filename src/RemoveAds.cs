/*
 * A button that buys the removeAds Inapp and hides itself whenever that item's storeUnlocked is
 * set. The check runs on enable and again after a successful purchase.
 */
using UnityEngine;

public class RemoveAds : MonoBehaviour 
{
	public Inapp removeAds;
	
	
	public void OnEnable()
	{
		Debug.Log(removeAds.storeUnlocked);
		ButtonUpdate();
	}
	
	void OnClick()
	{
		MGPaymentSystem.getInstance().buyItem(removeAds, gameObject, 1.0f);
	}

	void purchaseSuccessful()
	{
		ButtonUpdate();
	}
	
	public void ButtonUpdate()
	{
		if (removeAds.storeUnlocked)
		{ NGUITools.SetActive(gameObject, false);
		}
		else
		{	NGUITools.SetActive(gameObject, true);
		}
	
	}
}
