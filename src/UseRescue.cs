/*
 * Spends one stored rescue item to resume a lost game from a collision or a time-out and hide the
 * lost panel. With no items left it starts a purchase instead, and purchaseSuccessful sets the
 * stock to 25.
 */
using UnityEngine;

public class UseRescue : MonoBehaviour {

	public enum type{TIME, COLLISION};
	public type rescueType;
	public RescueCounterInfo rescueCounter;
	public Inapp inapp;
	public GameObject lostPanel;

	void OnClick ()
	{
		// A missing key counts as having no items, so the purchase path runs.
		if (PlayerPrefs.HasKey("rescue_items") && PlayerPrefs.GetInt("rescue_items") > 0) {
			PlayerPrefs.SetInt("rescue_items", PlayerPrefs.GetInt("rescue_items") - 1);
			rescueCounter.Refresh();
			switch (rescueType) {
			case type.COLLISION:
				GameController.getInstance().resumeFromCollision();
				break;
			case type.TIME:
				GameController.getInstance().resumeFromTime();
				break;
			}

			GameController.getInstance().unpauseGame();	
			NGUITools.SetActive(lostPanel, false);
		} else {
			MGPaymentSystem.getInstance().buyItem(inapp, this.gameObject, 1f);
		}

		
	}

	public void purchaseSuccessful ()
	{
		PlayerPrefs.SetInt("rescue_items", 25);
		rescueCounter.Refresh();
	}

}
