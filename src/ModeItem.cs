/*
 * Presents one mode card, chosen by the current truck, and lets the player play or buy it.
 * UpdateMode picks the SingleMode whose truck is ScreenController's currentTruck. It then sets the
 * sun and rain icons, the header background and colour, and either the play button or a BuyButton
 * bound to that mode's Inapp. PlayClicked stores the mode as currentMode and hands over to
 * ModeSelection.OpenLevel. A successful purchase marks the mode unlocked and redraws the card.
 */
using UnityEngine;


[System.Serializable]
public class ModeItem : MonoBehaviour 
{
	public SingleMode[] modes;
	
	public UILabel headerName;
	public GameObject headerBGActive;
	public GameObject headerBGInactive;
	
	public GameObject buttonActive;
	public BuyButton buttonInactive;
	
	public GameObject sunActive;
	public GameObject sunInActive;
	
	public GameObject rainActive;
	public GameObject rainInActive;
	
	private SingleMode currentMode;
	
	public void UpdateMode()
	{
		// The last matching entry wins. If nothing matches, currentMode keeps the value left by an
		// earlier call.
		foreach(SingleMode mode in modes)
		{
			if (mode.truck == ScreenController.getInstance().currentTruck)
			{
				currentMode = mode;
			}
		}
		
		// EXAM hides all four weather icons. The DAY and RAIN branches below each show one icon,
		// in its active or inactive form depending on the unlock state.
		if (currentMode.difficulty == Modes.ModeTypes.EXAM)
		{
			NGUITools.SetActive(sunActive, false);
			NGUITools.SetActive(sunInActive, false);
			NGUITools.SetActive(rainActive, false);
			NGUITools.SetActive(rainInActive, false);
		}
		
		if (currentMode.unlocked)
		{	
			if (currentMode.difficulty == Modes.ModeTypes.DAY)
			{
				NGUITools.SetActive(sunActive, true);
				NGUITools.SetActive(sunInActive, false);
				NGUITools.SetActive(rainActive, false);
				NGUITools.SetActive(rainInActive, false);
			}
			
			if (currentMode.difficulty == Modes.ModeTypes.RAIN)
			{
				NGUITools.SetActive(sunActive, false);
				NGUITools.SetActive(sunInActive, false);
				NGUITools.SetActive(rainActive, true);
				NGUITools.SetActive(rainInActive, false);
			}
			
			NGUITools.SetActive(headerBGActive, true);
			NGUITools.SetActive(headerBGInactive, false);
						
			NGUITools.SetActive(buttonActive, true);
			NGUITools.SetActive(buttonInactive.gameObject, false);
	
			headerName.color = Color.white;
		}
		else
		{
			if (currentMode.difficulty == Modes.ModeTypes.DAY)
			{
				NGUITools.SetActive(sunActive, false);
				NGUITools.SetActive(sunInActive, true);
				NGUITools.SetActive(rainActive, false);
				NGUITools.SetActive(rainInActive, false);
			}
			
			if (currentMode.difficulty == Modes.ModeTypes.RAIN)
			{
				NGUITools.SetActive(sunActive, false);
				NGUITools.SetActive(sunInActive, false);
				NGUITools.SetActive(rainActive, false);
				NGUITools.SetActive(rainInActive, true);
			}
			
			NGUITools.SetActive(headerBGActive, false);
			NGUITools.SetActive(headerBGInactive, true);
						
			NGUITools.SetActive(buttonActive, false);
			NGUITools.SetActive(buttonInactive.gameObject, true);
			
			// The buy button is re-pointed at this mode's Inapp on every call, before UpdateButton
			// redraws it.
			buttonInactive.inapp = currentMode.inapp;
			buttonInactive.UpdateButton();
			
			headerName.color = new Color(20/255.0f, 78/255.0f, 165/255.0f);
		}
		
		headerName.text = currentMode.name;
	}
	
	public void PlayClicked()
	{
		ScreenController.getInstance().currentMode = currentMode;
		
		// An ad is requested only when PlayerPrefs has no "access" key.
		if (!PlayerPrefs.HasKey("access"))
		{
			MGAdsManager.getInstance().ShowAd("selectmode");
		}
		
		ModeSelection.getInstance().OpenLevel();
	}
	
	public void BuyClicked()
	{
		MGPaymentSystem.getInstance().buyItem(currentMode.inapp, gameObject, 1.0f);
	}
	
	public void purchaseSuccessful()
	{
		currentMode.unlocked = true;
		UpdateMode();
	}
	
	public void purchaseFailed()
	{
		
	}
}
