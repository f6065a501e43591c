/*
 * Forwards a click on this object to the Later action of the linked FormPopup.
 */
using UnityEngine;

public class FormRateLater : MonoBehaviour 
{
	public FormPopup popup;

	void OnClick()
	{
		popup.Later();
	}
}
