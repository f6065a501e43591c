/*
 * Grants a one-time 1000-coin reward, with the PlayerPrefs key FreeFBShop marking it as claimed;
 * Awake and the click both show the done marker instead of the button once the key exists.
 */
using UnityEngine;

public class FreeFB : MonoBehaviour {
	
	public GameObject buyButton;
	public GameObject buyDone;
	
	public void Awake ()
	{
		if (!PlayerPrefs.HasKey("FreeFBShop")) {
			NGUITools.SetActive(buyButton, true);
			NGUITools.SetActive(buyDone, false);
		} else {
			NGUITools.SetActive(buyButton, false);
			NGUITools.SetActive(buyDone, true);
		}
	}

	public void OnClick ()
	{
		if (!PlayerPrefs.HasKey("FreeFBShop")) {
			// The key is set before the coins are added, so any later click finds it and does
			// nothing.
			PlayerPrefs.SetInt("FreeFBShop", 1);
			Application.OpenURL("fb://profile/100000000000001");
			MGPaymentSystem.getInstance().addCoins(1000);

			NGUITools.SetActive(buyButton, false);
			NGUITools.SetActive(buyDone, true);
		}
	}
}
