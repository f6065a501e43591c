/// <summary>
/// An ad network that MGAdsManager shows placements on.
/// </summary>
public abstract class MGAdsNetwork
{
	public abstract void ShowAd(MGAdsPlacementObject placement);
	public abstract void CacheAd(MGAdsPlacementObject placement);
	public abstract bool isCached(MGAdsPlacementObject placement);
	public abstract string GetName();
}
