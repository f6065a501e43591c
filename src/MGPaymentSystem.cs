using UnityEngine;

/// <summary>
/// Coins and purchases. Coins are kept in PlayerPrefs. A purchase ends with purchaseSuccessful or
/// purchaseFailed sent to the receiver given to buyItem.
/// </summary>
public class MGPaymentSystem
{
	public delegate void CoinChange();
	public static event CoinChange OnCoinChange;

	public Store store;

	private static MGPaymentSystem _instance = null;
	private GameObject receiver;
	private float priceModification = 1.0f;

	public static MGPaymentSystem getInstance()
	{
		if (_instance == null)
		{
			_instance = new MGPaymentSystem();
		}
		return _instance;
	}

	public void init()
	{
		if (!PlayerPrefs.HasKey("coins"))
		{
			PlayerPrefs.SetInt("coins", 0);
		}
	}

	public int getCoins()
	{
		return PlayerPrefs.GetInt("coins", 0);
	}

	public void addCoins(int coins)
	{
		PlayerPrefs.SetInt("coins", getCoins() + coins);
		PlayerPrefs.Save();
		if (OnCoinChange != null)
		{
			OnCoinChange();
		}
	}

	public void buyItem(Inapp item, GameObject receiver, float priceModification)
	{
		this.receiver = receiver;
		this.priceModification = priceModification;
		item.Buy();
	}

	/// <summary>
	/// Price is coinPrice times the priceModification given to buyItem. Too few coins take nothing.
	/// </summary>
	public void internalPurchase(Inapp item)
	{
		int price = (int)(item.coinPrice * priceModification);
		if (getCoins() < price)
		{
			Notify("purchaseFailed");
			return;
		}

		addCoins(-price);
		if (!item.isConsumable)
		{
			item.unlocked = true;
		}
		Notify("purchaseSuccessful");
	}

	/// <summary>
	/// The end of a store purchase, handed on by MGPaymentListener: a consumable item is consumed,
	/// any other is owned.
	/// </summary>
	public void externalPurchaseSucceeded(Inapp item)
	{
		if (item.isConsumable)
		{
			item.Consume();
		}
		else
		{
			item.unlocked = true;
		}
		Notify("purchaseSuccessful");
	}

	public void externalPurchaseFailed()
	{
		Notify("purchaseFailed");
	}

	private void Notify(string message)
	{
		if (receiver != null)
		{
			receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
