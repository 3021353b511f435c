// Stand-in for the game's ad services (AdMob, Chartboost) and Unity's ads namespace: nothing is shown, each call
// prints what would be.
using UnityEngine;

public static class AdsTest
{
	public static void _HideAdMobBanner(bool hide) => Debug.Log(hide ? "ad: banner hidden" : "ad: banner shown");

	public static void _ShowAdmobIntertitial() => Debug.Log("ad: AdMob interstitial");

	public static void _ShowChartboostIntertitial() => Debug.Log("ad: Chartboost interstitial");
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
	}
}
