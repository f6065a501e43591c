/*
 * Forwards a click to the Later action of the linked ItunesRatePopup.
 */
using UnityEngine;

public class ItunesRateLater : MonoBehaviour 
{
	public ItunesRatePopup popup;

	void OnClick()
	{
		popup.Later();
	}
}
