// Stands in for the two ad plugins: the iAd-style banner (AdBinding, AdManager) and AdMob
// (AdMobBinding, AdMobBannerType). They keep the banner's state; no ad ever arrives, so nothing is
// ever showing and no interstitial is ever ready.
using UnityEngine;

public enum AdMobBannerType { BannerCentered, LeaderboardCentered, MediumRectangle }

public static class AdBinding
{
	public static bool bannerCreated;
	public static DeviceOrientation orientation;

	public static void createAdBanner(bool a_bannerOnBottom)
	{
		bannerCreated = true;
	}

	public static void destroyAdBanner()
	{
		bannerCreated = false;
	}

	public static void rotateToOrientation(DeviceOrientation a_orientation)
	{
		orientation = a_orientation;
	}
}

public static class AdManager
{
	// No ad is ever received, so the banner view never shows one.
	public static bool adViewIsShowing { get { return false; } }
}

public static class AdMobBinding
{
	public static string publisherId;
	public static bool bannerCreated;
	public static AdMobBannerType bannerType;
	public static Vector2 bannerPosition;
	public static DeviceOrientation orientation;

	public static void init(string a_publisherId)
	{
		publisherId = a_publisherId;
	}

	public static void createBanner(AdMobBannerType a_type, float a_x, float a_y)
	{
		bannerCreated = true;
		bannerType = a_type;
		bannerPosition = new Vector2(a_x, a_y);
	}

	public static void destroyBanner()
	{
		bannerCreated = false;
	}

	public static void rotateToOrientation(DeviceOrientation a_orientation)
	{
		orientation = a_orientation;
	}

	public static bool isInterstitialAdReady()
	{
		return false;
	}
}
