/*
 * Routes ad requests, by placement name, to a list of networks; Awake adds only the Tapjoy manager
 * to that list, after starting analytics and the Tapjoy listener from the shared config. Each
 * placement name is turned into a placement object once and then cached, so isCached and ShowAd
 * query the networks with the same object. Both walk the networks in list order and stop at the
 * first one that reports the placement cached.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent object named "MGAdsManager". Its Awake starts analytics and Tapjoy from its config.
/// ShowAd shows a placement on the first network that has it cached, then raises OnAdDisplayed.
/// </summary>
public class MGAdsManager : MonoBehaviour
{
	public delegate void DisplayedHalder();
	public static event DisplayedHalder OnAdDisplayed;

	public MGAdsConfig config = new MGAdsConfig();

	private static MGAdsManager _instance = null;
	private List<MGAdsNetwork> networks = new List<MGAdsNetwork>();
	private Dictionary<string, MGAdsPlacementObject> placements = new Dictionary<string, MGAdsPlacementObject>();

	public static MGAdsManager getInstance()
	{
		if (_instance == null)
		{
			_instance = GameObject.Find("MGAdsManager").GetComponent<MGAdsManager>();
		}
		return _instance;
	}

	void Awake()
	{
		GameObject.DontDestroyOnLoad(gameObject);
		networks.Add(MGTapjoyManager.getInstance());

		MGAnalytics.getInstance().Init(config);
		MGTapjoyListener listener = gameObject.GetComponent<MGTapjoyListener>();
		if (listener == null)
		{
			listener = gameObject.AddComponent<MGTapjoyListener>();
		}
		listener.Init();
		MGTapjoyManager.getInstance().Init(config);
	}

	private MGAdsPlacementObject GetPlacement(string placementName)
	{
		MGAdsPlacementObject placement;
		// A name not seen before gets a new placement object, which is stored, so later calls with
		// that name return the same instance.
		if (!placements.TryGetValue(placementName, out placement))
		{
			placement = ScriptableObject.CreateInstance<MGAdsPlacementObject>();
			placement.placementName = placementName;
			placements[placementName] = placement;
		}
		return placement;
	}

	public bool isCached(string placementName)
	{
		MGAdsPlacementObject placement = GetPlacement(placementName);
		foreach (MGAdsNetwork network in networks)
		{
			if (network.isCached(placement))
			{
				return true;
			}
		}
		return false;
	}

	public void ShowAd(string placementName)
	{
		MGAdsPlacementObject placement = GetPlacement(placementName);
		// If no network has the placement cached, the loop ends without showing anything and
		// OnAdDisplayed is not raised.
		foreach (MGAdsNetwork network in networks)
		{
			if (network.isCached(placement))
			{
				Debug.Log("Ad " + placementName + " on " + network.GetName());
				network.ShowAd(placement);
				// The event is raised only after a network was asked to show the ad, and at most
				// once per call.
				if (OnAdDisplayed != null)
				{
					OnAdDisplayed();
				}
				return;
			}
		}
	}
}
