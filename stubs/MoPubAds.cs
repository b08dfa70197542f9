// Stand-in for the MoPub ads plug-in: the ad unit ids and calls that the scripts use. Ads are not
// rebuilt and nothing goes over the network: it keeps which interstitials are loaded and shown and
// whether the banner shows.
using System.Collections.Generic;

public enum MoPubAdPosition { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnGpEndId = "interstitial-gameplay-end";
	public static string _interstitialOnExit = "interstitial-exit";
	public static string _interstitialOnSelectionId = "interstitial-selection";

	public static readonly HashSet<string> loaded = new HashSet<string>();
	public static readonly List<string> shown = new List<string>();
	public static bool bannerShown;
	public static MoPubAdPosition bannerPosition;

	public static void initBanner(string adUnitId, MoPubAdPosition position)
	{
		bannerPosition = position;
	}

	public static void loadAd(string adUnitId)
	{
		loaded.Add(adUnitId);
	}

	/// <summary>Shows a loaded interstitial, which must be loaded again before it shows again.</summary>
	public static void showAd(string adUnitId)
	{
		if (loaded.Remove(adUnitId))
			shown.Add(adUnitId);
	}

	public static void showBanner()
	{
		bannerShown = true;
	}

	public static void hideBanner()
	{
		bannerShown = false;
	}
}
