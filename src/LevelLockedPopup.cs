/*
 * Activates the assigned popup GameObject when Show is called.
 */
using UnityEngine;

public class LevelLockedPopup : MonoBehaviour 
{
	public GameObject popup;

	public void Show()
	{
		NGUITools.SetActive(popup, true);
	}
}
