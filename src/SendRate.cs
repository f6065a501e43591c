/*
 * Forwards a click to the SendRate action of the linked RatePopup.
 */
using UnityEngine;

public class SendRate : MonoBehaviour 
{
	public RatePopup ratePopup;

	void OnClick()
	{
		ratePopup.SendRate();
	}
}
