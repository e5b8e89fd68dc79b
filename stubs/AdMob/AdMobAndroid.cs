// Stand-in for Prime31's AdMob plug-in (AdMobAndroid banner ads): prints each call and keeps whether a banner shows; no ads.
using UnityEngine;

public enum AdMobAndroidAd
{
	smartBanner,
	FULL_BANNER
}

public enum AdMobAdPlacement
{
	BottomCenter,
	BOTTOM_CENTER
}

public static class AdMobAndroid
{
	public static bool IsBannerShowing;

	public static void init(string publisherId)
	{
		Debug.Log("AdMobAndroid.init(" + publisherId + ")");
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Debug.Log("AdMobAndroid.createBanner(" + type + ", " + placement + ")");
		IsBannerShowing = true;
	}

	public static void destroyBanner()
	{
		Debug.Log("AdMobAndroid.destroyBanner()");
		IsBannerShowing = false;
	}

	// Test only: no banner.
	public static void Reset()
	{
		IsBannerShowing = false;
	}
}
