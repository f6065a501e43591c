/*
 * Draws one upgrade row for the current truck. Refresh reads the truck's level and max level for
 * this upgradeType, then configures the UpgradeSlider with a unit suffix and value range. It
 * offers the next Inapp from levels while any remain and lights the first level pips. Buy charges
 * levels[level] with a price modifier from MGTools.LinearSum of the truck's num. On success, the
 * truck's level for this type rises by one and Refresh redraws from it.
 */
using UnityEngine;

public class UpgradeItem : MonoBehaviour 
{
	public enum UpgradeTypes { PROTECTION, ENGINE, PASSENGERS, HANDLING };
	public UpgradeTypes upgradeType;
	public UpgradeSlider slider;
	
	public BuyButton buyButton;
	public GameObject buyDone;
	
	public Inapp[] levels;
	
	/// <summary>
	/// Only the PASSENGERS case sets this. Other types pass whatever it last held, 0 by default, as
	/// slider.levelValue.
	/// </summary>
	private int value;

	public Sprite upgradeActive;
	public Sprite upgradeInactive;
	
	private int level;
	private int unavaiableLevel;
	public UI2DSprite[] upgradeSprites;
	
	private int rangeMin;
	private int rangeMax;
	public UILabel upgradeValue;
	private string param = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void Refresh()
	{
		switch (upgradeType)
		{
		case UpgradeTypes.ENGINE:
			level = ScreenController.getInstance().currentTruck.engineLevel;
			unavaiableLevel = ScreenController.getInstance().currentTruck.engineMaxLevel;
			param = "hp";
			rangeMin = 120;
			rangeMax = 360;
			break;
		case UpgradeTypes.HANDLING:
			level = ScreenController.getInstance().currentTruck.handlingLevel;
			unavaiableLevel = ScreenController.getInstance().currentTruck.handlingMaxLevel;
			param = "gs";
			rangeMin = 30;
			rangeMax = 70;
			break;
		case UpgradeTypes.PASSENGERS:
			level = ScreenController.getInstance().currentTruck.passengersLevel;
			unavaiableLevel = ScreenController.getInstance().currentTruck.passengersMaxLevel;
			param = "p";
			rangeMin = 0;
			rangeMax = 40;
			value = ScreenController.getInstance().currentTruck.GetPassengersPerStop();
			break;
		case UpgradeTypes.PROTECTION:
			level = ScreenController.getInstance().currentTruck.protectionLevel;
			unavaiableLevel = ScreenController.getInstance().currentTruck.protectionMaxLevel;
			param = "ap";
			rangeMin = 0;
			rangeMax = 30;
			break;
		}
		
		slider.levelValue = value;
		slider.rangeMin = rangeMin;
		slider.rangeMax = rangeMax;
		
		slider.param = param;
		slider.unavaiableLevel = unavaiableLevel;
		slider.avaiableLevel = level;
		slider.Refresh();
		
		// levels holds one Inapp per purchasable step. With three entries, levels 0 to 2 offer
		// levels[level], and level 3 shows buyDone instead.
		if (level < levels.Length)
		{
			if (buyButton != null)
			{
				NGUITools.SetActive(buyButton.gameObject, true);
				buyButton.inapp = levels[level];
				buyButton.priceModification = MGTools.LinearSum(ScreenController.getInstance().currentTruck.num);
				buyButton.UpdateButton();
			}
			
			if (buyDone != null)
			{
				NGUITools.SetActive(buyDone, false);
			}
		}
		else
		{
			if (buyButton != null)
			{
				NGUITools.SetActive(buyButton.gameObject, false);
			}
			
			if (buyDone != null)
			{
				NGUITools.SetActive(buyDone, true);
			}
		}

		// Pips before index level are active; for example, level 2 with five sprites gives two
		// active pips and three inactive ones.
		for (int i=0;i<upgradeSprites.Length;i++)
		{
			if (i < level)
			{
				upgradeSprites[i].sprite2D = upgradeActive;
			}
			else
			{
				upgradeSprites[i].sprite2D = upgradeInactive;
			}
		}
	}
	
	public void Buy()
	{
		// Uses the level and modifier from the last Refresh, which are the same Inapp and modifier
		// given to buyButton there.
		MGPaymentSystem.getInstance().buyItem(levels[level], gameObject, MGTools.LinearSum(ScreenController.getInstance().currentTruck.num));
	}
	
	public void purchaseSuccessful()
	{
		SoundManager.getInstance().PlayOnce("wrench");
		switch (upgradeType)
		{
		    case UpgradeTypes.ENGINE:
				// Writes level + 1 to the truck; Refresh then rereads it so the row, the slider
				// and the next price advance together.
				ScreenController.getInstance().currentTruck.engineLevel = level + 1;
				break;
			case UpgradeTypes.HANDLING:
				ScreenController.getInstance().currentTruck.handlingLevel = level + 1;
				break;
			case UpgradeTypes.PASSENGERS:
				ScreenController.getInstance().currentTruck.passengersLevel = level + 1;
				break;
			case UpgradeTypes.PROTECTION:
				ScreenController.getInstance().currentTruck.protectionLevel = level + 1;
				break;
		}
		
		Refresh();
		
	}
	
	public void purchaseFailed()
	{
		
	}
}
