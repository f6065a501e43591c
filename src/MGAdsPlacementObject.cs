using UnityEngine;

/// <summary>
/// A named ad placement ("menu", "gamewon", "freevideo" ...).
/// </summary>
public class MGAdsPlacementObject : ScriptableObject
{
	public string placementName;
}
