/*
 * Keeps the UILabel on this GameObject showing the payment system's coin count. The count is set
 * once in Start and again on each OnCoinChange event while the component is enabled.
 */
using UnityEngine;

public class CoinCount : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		UpdateCoins();
	}
	
	void OnEnable()
	{
		MGPaymentSystem.OnCoinChange += UpdateCoins;
	}
	
	void OnDisable()
	{
		MGPaymentSystem.OnCoinChange -= UpdateCoins;
	}

	public void UpdateCoins()
	{
		gameObject.GetComponent<UILabel>().text = MGPaymentSystem.getInstance().getCoins().ToString();
	}
}
