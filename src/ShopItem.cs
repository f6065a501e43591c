/*
 * A shop entry that shows its Inapp's coinPrice. When the purchase of that Inapp succeeds, it adds
 * the same coinPrice amount to the player's coins.
 */
using UnityEngine;

[System.Serializable]
public class ShopItem : MonoBehaviour 
{
	public Inapp inapp;
	public UILabel coinValue;

	// Use this for initialization
	void Start () 
	{
		ShopUpdate();
	}
	
	private void ShopUpdate()
	{
		coinValue.text = inapp.coinPrice.ToString();
	}
	
	private void OnClick()
	{
		Debug.Log("buy Item");
		MGPaymentSystem.getInstance().buyItem(inapp, gameObject, 1.0f);
	}

	public void purchaseSuccessful()
	{
		Debug.Log("Shop item purchaseSuccessful");
		MGPaymentSystem.getInstance().addCoins(inapp.coinPrice);
	}

	public void purchaseFailed()
	{
		
	}
}
