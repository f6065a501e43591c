/*
 * Subscribes handlers to the static TapjoyPlugin events, and most of them only log. A few chain
 * calls. Closing a Tapjoy view requests the point balance. A fetched balance is credited as coins
 * through MGPaymentSystem and then spent on Tapjoy. Loaded full-screen or display ads are shown at
 * once. Init and Clear must be paired, since each Init adds one more subscription to every event.
 * The TapjoyEvent callbacks at the end log, and action requests are marked complete.
 */
using UnityEngine;

public class MGTapjoyListener  : MonoBehaviour , ITapjoyEvent 
{
	public MGTapjoyListener() {}
	/// <summary>
	/// Every subscription here has a matching removal in Clear, so add or remove them in pairs.
	/// </summary>
	public void Init ()
	{
		Debug.Log ("INIT");
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
		
		TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;
		
		TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;
		
		TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;
		
		TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
		
		TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;
		
		TapjoyPlugin.getDisplayAdSucceeded += HandleGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed += HandleGetDisplayAdFailed;
		
		TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;
		
		TapjoyPlugin.viewOpened += HandleViewOpened;
		TapjoyPlugin.viewClosed += HandleViewClosed;
		
		TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;
		
	}
	
	/// <summary>
	/// Removing a handler that was never added leaves a C# event unchanged, so Clear may run before
	/// Init.
	/// </summary>
	public void Clear()
	{
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
		
		TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;
		
		TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;

		TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;

		TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;

		TapjoyPlugin.getFullScreenAdSucceeded -= HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed -= HandleGetFullScreenAdFailed;

		TapjoyPlugin.getDisplayAdSucceeded -= HandleGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed -= HandleGetDisplayAdFailed;

		TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;
		
		TapjoyPlugin.viewOpened -= HandleViewOpened;
		TapjoyPlugin.viewClosed -= HandleViewClosed;

		TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;
	}
	public void HandleTapjoyConnectSuccess ()
	{
		Debug.Log ("C#: HandleTapjoyConnectSuccess");
	}
	
	public void HandleTapjoyConnectFailed ()
	{
		Debug.Log ("C#: HandleTapjoyConnectFailed");
	}

	/// <summary>
	/// Converts the whole Tapjoy balance into local coins, then spends the same amount on Tapjoy so
	/// the next fetch does not return those points again. For example, a balance of 40 adds 40
	/// coins and spends 40.
	/// </summary>
	void HandleGetTapPointsSucceeded (int points) {
		Debug.Log ("C#: HandleGetTapPointsSucceeded: " + points);
		MGPaymentSystem.getInstance ().addCoins (points);
		TapjoyPlugin.SpendTapPoints (points);
	}

	public void HandleGetTapPointsFailed ()
	{
		Debug.Log ("C#: HandleGetTapPointsFailed");
	}

	/// <summary>
	/// Only logs. The coins were already added before this confirmation arrives.
	/// </summary>
	public void HandleSpendTapPointsSucceeded (int points)
	{
		Debug.Log ("C#: HandleSpendTapPointsSucceeded: " + points);
	}
	
	public void HandleSpendTapPointsFailed ()
	{
		Debug.Log ("C#: HandleSpendTapPointsFailed");
	}
	
	public void HandleAwardTapPointsSucceeded ()
	{
		Debug.Log ("C#: HandleAwardTapPointsSucceeded");
	}
	
	public void HandleAwardTapPointsFailed ()
	{
		Debug.Log ("C#: HandleAwardTapPointsFailed");
	}
	
	/// <summary>
	/// Shows Tapjoy's stock alert but credits nothing. Crediting happens only through the balance
	/// fetch.
	/// </summary>
	public void HandleTapPointsEarned (int points)
	{
		Debug.Log ("C#: CurrencyEarned: " + points);
		TapjoyPlugin.ShowDefaultEarnedCurrencyAlert ();
	}

	/// <summary>
	/// Shows the ad as soon as it has loaded.
	/// </summary>
	public void HandleGetFullScreenAdSucceeded ()
	{
		Debug.Log ("C#: HandleGetFullScreenAdSucceeded");
		TapjoyPlugin.ShowFullScreenAd ();
	}
	
	public void HandleGetFullScreenAdFailed ()
	{
		Debug.Log ("C#: HandleGetFullScreenAdFailed");
	}

	public void HandleGetDisplayAdSucceeded ()
	{
		Debug.Log ("C#: HandleGetDisplayAdSucceeded");
		TapjoyPlugin.ShowDisplayAd ();
	}
	
	public void HandleGetDisplayAdFailed ()
	{
		Debug.Log ("C#: HandleGetDisplayAdFailed");
	}

	public void HandleVideoAdStarted ()
	{
		Debug.Log ("C#: HandleVideoAdStarted");		
	}
	
	public void HandleVideoAdFailed ()
	{
		Debug.Log ("C#: HandleVideoAdFailed");
	}
	
	public void HandleVideoAdCompleted ()
	{
		Debug.Log ("C#: HandleVideoAdCompleted");
	}

	public void HandleViewOpened (TapjoyViewType viewType)
	{
		Debug.Log ("C#: HandleViewOpened");
	}
	
	/// <summary>
	/// Closing any view, such as the offer wall, starts a balance fetch that leads to
	/// HandleGetTapPointsSucceeded and the coin credit.
	/// </summary>
	public void HandleViewClosed (TapjoyViewType viewType)
	{
		Debug.Log ("C#: HandleViewClosed");
		TapjoyPlugin.GetTapPoints ();
	}

	public void HandleShowOffersFailed ()
	{
		Debug.Log ("C#: HandleShowOffersFailed");
	}

	/// <summary>
	/// This callback and the ones after it are not subscribed in Init, and they only log.
	/// </summary>
	public void SendEventSucceeded (TapjoyEvent tapjoyEvent, bool contentIsAvailable)
	{
		Debug.Log ("C#: SendEventSucceeded, contentIsAvailable: " + contentIsAvailable
			+ " for event: " + tapjoyEvent.GetName ());
	}


	public void ContentIsReady (TapjoyEvent tapjoyEvent, int status)
	{
		Debug.Log ("C#: ContentIsReady for event: " + tapjoyEvent.GetName () + " with status: " + status);
	}
	
	public void SendEventFailed (TapjoyEvent tapjoyEvent, string error)
	{
		Debug.Log ("C#: SendEventFailed for event: " + tapjoyEvent.GetName () + " with error: " + error);
	}
	
	public void ContentDidAppear (TapjoyEvent tapjoyEvent)
	{
		Debug.Log ("C#: ContentDidAppear for event: " + tapjoyEvent.GetName ());
	}
	
	public void ContentDidDisappear (TapjoyEvent tapjoyEvent)
	{
		Debug.Log ("C#: ContentDidDisappear for event: " + tapjoyEvent.GetName ());
	}
	
	/// <summary>
	/// Marks the request completed right after logging and grants nothing for the requested
	/// quantity.
	/// </summary>
	public void DidRequestAction (TapjoyEvent tapjoyEvent, TapjoyEventRequest request)
	{		
		Debug.Log ("C#: DidRequestAction type:" + request.type +
			", identifier:" + request.identifier +
			", quantity:" + request.quantity);

		request.EventRequestCompleted ();
	}

}
