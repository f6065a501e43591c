/*
 * Holds ad-network settings as plain serializable data: SDK keys and secrets, tables that map each
 * MGAdsPlacementObject to a network placement string, and image ads paired with an app ID and
 * link. No logic runs here.
 */
using UnityEngine;

using System.Xml.Serialization;
using Object = UnityEngine.Object;


[System.Serializable]
public class MGAdsConfig
{
	
	public string xmlId = "1";
	public string xmlVersion = "1";
	
	public string applovinKey = "YOUR_APPLOVIN_SDK_KEY";
	public string chartboostKey = string.Empty;
	public string chartboostSecret = string.Empty;
	public string playhavenToken = string.Empty;
	public string playhavenSecret = string.Empty;
	public string playhavenGCM = string.Empty;
	public AdColonyPlacement[] adcolonyPlacements = null;
	public string adcolonyAppId = string.Empty;
	public string admobTestDevice;
	
	/// <summary>
	/// Pairs a game-side placement with the AdColony placement name to request.
	/// </summary>
	[System.Serializable]
	public struct AdColonyPlacement
	{
		public MGAdsPlacementObject MGplacement;
		public string ADplacement;
	}
	
	/// <summary>
	/// One image ad: the texture shown, the link opened, and the app ID it promotes.
	/// </summary>
	[System.Serializable]
	public struct JalnovioImage
	{
		public int appID;
		public string link;
		public Texture2D image;
	}
	
	[System.Serializable]
	public class AdmobRecord
	{
		public MGAdsPlacementObject MGplacement;
		public string placementId;
	}
	public AdmobRecord[] admobPlacements;
	
	/// <summary>
	/// Used together with admobTestDevice to request test ads.
	/// </summary>
	public bool admobTestMode;
	
	public JalnovioImage[] jalnovioBanners;
	public JalnovioImage[] jalnovioInterstitials;
	
	public string heyZapKey = "YOUR_HEYZAP_PUBLISHER_ID";
	public string tapjoyApiKey = string.Empty;
	public string tapjoySecret = string.Empty;
}
