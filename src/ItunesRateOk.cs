/*
 * Forwards a click to the GoToRate action of the linked ItunesRatePopup.
 */
using UnityEngine;

public class ItunesRateOk : MonoBehaviour 
{
	public ItunesRatePopup popup;

	void OnClick()
	{
		popup.GoToRate();
	}
}
