// Stand-in for the ad network's wrapper: it shows no ad and reports no load by itself. Each call
// prints one line naming the call and its ad unit, so a run shows what was asked of the ad network.
using System;

public static class MoPubAds {
    /// <summary>The pref key that a remove-ads purchase would set; nothing here sets it.</summary>
    public const string _RemoveAdPrefs = "RemoveAds";
    public const string _interstitialOnGpEndId = "interstitial-on-gameplay-end";
    public const string _HeyZappVideoRewardId = "rewarded-video";

    static void Asked(string call, string adUnitId = "") {
        Console.WriteLine(("ad network: " + call + " " + adUnitId).TrimEnd());
    }

    public static void hideBanner() {
        Asked("hideBanner");
    }

    public static void loadAd(string adUnitId) {
        Asked("loadAd", adUnitId);
    }

    public static void showAd(string adUnitId) {
        Asked("showAd", adUnitId);
    }

    public static void initializeRewardVideo(string adUnitId) {
        Asked("initializeRewardVideo", adUnitId);
    }

    public static void requestRewardVideo(string adUnitId) {
        Asked("requestRewardVideo", adUnitId);
    }

    public static void showRewardVideo(string adUnitId) {
        Asked("showRewardVideo", adUnitId);
    }
}
