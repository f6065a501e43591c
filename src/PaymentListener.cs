/*
 * At start, hands the scene's store to the payment system and to the listener, then initializes
 * the listener.
 */
using UnityEngine;

public class PaymentListener : MonoBehaviour {
	
	public Store store;
	private MGPaymentListener listener;
	
	void Start () {
		MGPaymentSystem.getInstance().store = store;
		listener = MGPaymentListener.getInstance();
		listener.store = store;
		listener.Init();
	}
	
	void Update () {
	}
}
