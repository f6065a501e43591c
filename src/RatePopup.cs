using UnityEngine;

/// <summary>
/// The rating popup; the object stays active so that Rate finds it, and shows or hides its popup.
/// </summary>
public class RatePopup : MonoBehaviour
{
	public GameObject popup;
	public string storeUrl = "market://details?id=com.example.bus";

	public void Show()
	{
		NGUITools.SetActive(popup, true);
	}

	public void Close()
	{
		NGUITools.SetActive(popup, false);
	}

	public void SendRate()
	{
		Application.OpenURL(storeUrl);
		Rate.Answered();
		Close();
	}
}
