using UnityEngine;

/// <summary>
/// Hands the billing callbacks on to MGPaymentSystem; a success also goes to MGAnalytics.
/// </summary>
public class MGPaymentListener
{
	public Store store;

	private static MGPaymentListener _instance = null;

	public static MGPaymentListener getInstance()
	{
		if (_instance == null)
		{
			_instance = new MGPaymentListener();
		}
		return _instance;
	}

	/// <summary>Subscribes once, however often it is called.</summary>
	public void Init()
	{
		GoogleIAB.purchaseSucceeded -= purchaseSucceeded;
		GoogleIAB.purchaseFailed -= purchaseFailed;
		GoogleIAB.purchaseSucceeded += purchaseSucceeded;
		GoogleIAB.purchaseFailed += purchaseFailed;
	}

	private void purchaseSucceeded(GooglePurchase purchase)
	{
		Inapp item = store.GetItem(purchase.productId);
		if (item == null)
		{
			Debug.LogError("Unknown product " + purchase.productId);
			MGPaymentSystem.getInstance().externalPurchaseFailed();
			return;
		}
		MGAnalytics.purchaseSuccessful(purchase);
		MGPaymentSystem.getInstance().externalPurchaseSucceeded(item);
	}

	private void purchaseFailed(string error)
	{
		Debug.Log("Purchase failed: " + error);
		MGPaymentSystem.getInstance().externalPurchaseFailed();
	}
}
