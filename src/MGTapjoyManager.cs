/*
 * Starts the Tapjoy connection from the config's key and secret and opens the offer wall. It fills
 * the MGAdsNetwork overrides with empty bodies or a plain flag. The singleton is created lazily.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGTapjoyManager : MGAdsNetwork {
	private static MGTapjoyManager _instance;
	public bool _isCached = false;
	public string name = "Tapjoy";

	private static string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
	private static string ENABLE_LOGGING_ANDROID = "enable_logging";


	public MGTapjoyManager () {
	}
	
	public static MGTapjoyManager getInstance () {
		if (_instance == null)
			_instance = new MGTapjoyManager ();
		return _instance;
	}

	public void Init (MGAdsConfig config) {
		Dictionary<string, object> FlagParams = new Dictionary<string, object> ();
		
		// On Android, the calling thread is attached to the Java VM before the plugin makes its
		// native calls.
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJNI.AttachCurrentThread ();
		}
		// Logging is requested with the Android option key on every platform.
		FlagParams.Add (ENABLE_LOGGING_ANDROID, true);
		TapjoyPlugin.RequestTapjoyConnect (config.tapjoyApiKey, config.tapjoySecret, FlagParams); 
	}

	public void ShowOfferWall () {
		TapjoyPlugin.ShowOffers ();
	}
	
	public override void ShowAd (MGAdsPlacementObject placement) {
	}
	
	public override void CacheAd (MGAdsPlacementObject placement) {
	}
	
	/// <summary>
	/// Returns the public flag. Nothing in this class sets it, so it stays false unless set from
	/// outside.
	/// </summary>
	public override bool isCached (MGAdsPlacementObject placement) {
		return _isCached;
	}
	
	public override string GetName () {
		return name;
	}
}
