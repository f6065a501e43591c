/*
 * Grants a one-time 1000-coin reward, with the PlayerPrefs key FreeTwitterShop marking it as
 * claimed; once the key exists, Awake and the click both swap the button for the done marker.
 */
using UnityEngine;

public class FreeTwitter : MonoBehaviour {
	
	public GameObject buyButton;
	public GameObject buyDone;
	
	public void Awake ()
	{
		if (!PlayerPrefs.HasKey("FreeTwitterShop")) {
			NGUITools.SetActive(buyButton, true);
			NGUITools.SetActive(buyDone, false);
		} else {
			NGUITools.SetActive(buyButton, false);
			NGUITools.SetActive(buyDone, true);
		}
	}
	
	public void OnClick ()
	{
		// Once the key is set, the whole body is skipped, so coins are paid only on the first
		// click.
		if (!PlayerPrefs.HasKey("FreeTwitterShop")) {
			PlayerPrefs.SetInt("FreeTwitterShop", 1);
			Application.OpenURL("https://twitter.com/SampleStudio");
			MGPaymentSystem.getInstance().addCoins(1000);
			
			NGUITools.SetActive(buyButton, false);
			NGUITools.SetActive(buyDone, true);
		}
	}
}
