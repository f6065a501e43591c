/*
 * Refreshes each listed UpgradeItem when enabled or when asked. It shows upgradeButton only when
 * the current truck has no Inapp or its Inapp is unlocked.
 */
using UnityEngine;


[System.Serializable]
public class UpgradeList : MonoBehaviour 
{
	public UpgradeItem[] items;
	public GameObject upgradeButton;

	void OnEnable()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		foreach (UpgradeItem item in items)
		{
			item.Refresh();
		}
		
		if (ScreenController.getInstance().currentTruck.inapp == null)
		{
			NGUITools.SetActive(upgradeButton, true);			
		}
		else if (ScreenController.getInstance().currentTruck.inapp.unlocked)
		{
			NGUITools.SetActive(upgradeButton, true);
		}
		else
		{
			NGUITools.SetActive(upgradeButton, false);
		}
	}
}
