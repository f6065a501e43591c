/*
 * Closes its popup on either button; Send also calls Rate.Answered first.
 */
using UnityEngine;

public class FormPopup : MonoBehaviour
{
	public GameObject popup;

	public void Later()
	{
		NGUITools.SetActive(popup, false);
	}

	public void Send()
	{
		Rate.Answered();
		NGUITools.SetActive(popup, false);
	}
}
