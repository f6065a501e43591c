/*
 * Forwards a click on this object to the Send action of the linked FormPopup.
 */
using UnityEngine;

public class FormRateSend : MonoBehaviour 
{
	public FormPopup popup;

	void OnClick()
	{
		popup.Send();
	}
}
