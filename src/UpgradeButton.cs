/*
 * Opens the linked UpgradeSelection panel when clicked.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeButton : MonoBehaviour 
{
	public UpgradeSelection selection;

	void OnClick()
	{
		selection.Show();
	}
}
