/*
 * Closes its popup on Later; GoToRate opens storeUrl, records the answer with Rate.Answered, then
 * closes it.
 */
using UnityEngine;

public class ItunesRatePopup : MonoBehaviour
{
	public GameObject popup;
	public string storeUrl = "market://details?id=com.example.bus";

	public void Later()
	{
		NGUITools.SetActive(popup, false);
	}

	public void GoToRate()
	{
		Application.OpenURL(storeUrl);
		Rate.Answered();
		NGUITools.SetActive(popup, false);
	}
}
