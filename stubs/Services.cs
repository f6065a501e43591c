// Stand-ins for the outside services: billing (GoogleIAB: every purchase fails unless a test's own
// call sets it to pay), Tapjoy (balance 0 unless a test's own call sets it), Google Play Games'
// activation, Chartboost's back key, Google Analytics, Facebook, the OBJ exporter and the orbit
// camera script. They write a line where the real service would show or send something.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public override string ToString () { return "GooglePurchase " + productId; }
}

public static class GoogleIAB
{
	public static event Action<GooglePurchase> purchaseSucceeded;
	public static event Action<string> purchaseFailed;
	static bool paying;

	/// <summary>For a test's own call only: whether the store takes the payment.</summary>
	public static void SetPaying (bool value) { paying = value; }

	public static void purchaseProduct (string sku)
	{
		Debug.Log ("GoogleIAB: purchase " + sku);
		if (paying) purchaseSucceeded?.Invoke (new GooglePurchase { productId = sku });
		else purchaseFailed?.Invoke ("payment declined for " + sku);
	}

	public static void consumeProduct (string sku)
	{
		Debug.Log ("GoogleIAB: consume " + sku);
	}
}

public enum TapjoyViewType { OFFERWALL, FULLSCREEN_AD, DAILY_REWARD_AD, VIDEO_AD }

public class TapjoyEvent
{
	readonly string name;
	public TapjoyEvent (string name) { this.name = name; }
	public string GetName () { return name; }
}

public class TapjoyEventRequest
{
	public int type;
	public string identifier = string.Empty;
	public int quantity;
	public bool completed;
	public void EventRequestCompleted () { completed = true; }
}

public interface ITapjoyEvent
{
	void SendEventSucceeded (TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void SendEventFailed (TapjoyEvent tapjoyEvent, string error);
	void ContentDidAppear (TapjoyEvent tapjoyEvent);
	void ContentDidDisappear (TapjoyEvent tapjoyEvent);
	void ContentIsReady (TapjoyEvent tapjoyEvent, int status);
	void DidRequestAction (TapjoyEvent tapjoyEvent, TapjoyEventRequest request);
}

public static class TapjoyPlugin
{
	public static event Action connectCallSucceeded, connectCallFailed, getTapPointsFailed, spendTapPointsFailed,
		awardTapPointsSucceeded, awardTapPointsFailed, getFullScreenAdSucceeded, getFullScreenAdFailed,
		getDisplayAdSucceeded, getDisplayAdFailed, videoAdStarted, videoAdFailed, videoAdCompleted, showOffersFailed;
	public static event Action<int> getTapPointsSucceeded, spendTapPointsSucceeded, tapPointsEarned;
	public static event Action<TapjoyViewType> viewOpened, viewClosed;
	static int balance;

	/// <summary>For a test's own call only: the points waiting on the Tapjoy account.</summary>
	public static void SetBalance (int points) { balance = points; }
	public static int Balance { get { return balance; } }

	public static void RequestTapjoyConnect (string key, string secret, Dictionary<string, object> flags)
	{
		Debug.Log ("Tapjoy: connect");
		connectCallSucceeded?.Invoke ();
	}
	public static void ShowOffers ()
	{
		Debug.Log ("Tapjoy: offer wall");
		viewOpened?.Invoke (TapjoyViewType.OFFERWALL);
		viewClosed?.Invoke (TapjoyViewType.OFFERWALL);
	}
	public static void GetTapPoints () { getTapPointsSucceeded?.Invoke (balance); }
	public static void SpendTapPoints (int points)
	{
		if (points > balance) { spendTapPointsFailed?.Invoke (); return; }
		balance -= points;
		spendTapPointsSucceeded?.Invoke (balance);
	}
	public static void ShowDefaultEarnedCurrencyAlert () { Debug.Log ("Tapjoy: earned currency alert"); }
	public static void ShowFullScreenAd () { Debug.Log ("Tapjoy: full-screen ad"); }
	public static void ShowDisplayAd () { Debug.Log ("Tapjoy: display ad"); }
	public static void AppPause () { Debug.Log ("Tapjoy: app paused"); }
	public static void AppResume () { Debug.Log ("Tapjoy: app resumed"); }
}

namespace GooglePlayGames
{
	public static class PlayGamesPlatform { public static void Activate () { Debug.Log ("PlayGamesPlatform: activated"); } }
}

namespace ChartboostSDK
{
	public static class CBExternal
	{
		/// <summary>Nothing of Chartboost is ever open here, so the back key is never used.</summary>
		public static bool onBackPressed () { return false; }
	}
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public bool sessionStarted;
	public void StartSession () { sessionStarted = true; }
	public void StopSession () { sessionStarted = false; }
	public void LogScreen (string screen) { GoogleAnalytics.LogScreen (screen); }
	public void LogEvent (string category, string action, string label, long value) { GoogleAnalytics.LogEvent (category, action, label); }
}

public static class GoogleAnalytics
{
	public static void LogEvent (string category, string action, string label) { Debug.Log ("GoogleAnalytics: event " + category); }
	public static void LogScreen (string screen) { Debug.Log ("GoogleAnalytics: screen " + screen); }
}

public static class FacebookManager
{
	public static void Init () { }
	public static void Publish (string score, string level) { Debug.Log ("Facebook: publish score " + score + " on level " + level); }
}

public static class ObjExporter
{
	/// <summary>Where the files go (the working folder unless set).</summary>
	public static string Folder = ".";
	public static void MeshToFile (MeshFilter mf, string filename)
	{
		var sb = new StringBuilder ("g " + mf.name + "\n");
		foreach (var v in mf.mesh.vertices) sb.AppendFormat (System.Globalization.CultureInfo.InvariantCulture, "v {0} {1} {2}\n", -v.x, v.y, v.z);
		var t = mf.mesh.triangles;
		for (int i = 0; i + 2 < t.Length; i += 3) sb.AppendFormat ("f {0} {1} {2}\n", t [i] + 1, t [i + 2] + 1, t [i + 1] + 1);
		File.WriteAllText (Path.Combine (Folder, filename), sb.ToString ());
	}
}

public class SmoothLookAndOrbit : MonoBehaviour { public Transform target; }
