// Stands in for the ad networks (AdMob and Chartboost), which are not rebuilt: each call prints what it would do.
using UnityEngine;

public static class AdNetwork
{
    public static void loadAdNetwork() => Debug.Log("Ads: networks set up");
    public static void showAdMobInterstitial() => Debug.Log("Ads: AdMob interstitial shown");
    public static void showChartboost() => Debug.Log("Ads: Chartboost shown");
}
