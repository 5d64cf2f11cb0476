// Stand-in for the ad and analytics service (ConsoliGSSUtills): each call prints what it was asked.
// No ad is shown and no reward is given.
using UnityEngine;

public static class ConsoliGSSUtills
{
    public static void showAd(int placement) { Debug.Log("Ad: showAd " + placement); }
    public static void showBanner() { Debug.Log("Ad: showBanner"); }
    public static void hideBanner() { Debug.Log("Ad: hideBanner"); }
    public static void showRewardedVideo() { Debug.Log("Ad: showRewardedVideo (no reward)"); }
    public static void showExitAd() { Debug.Log("Ad: showExitAd"); }
    public static void logScreen(string screen) { Debug.Log("Analytics: " + screen); }
}
