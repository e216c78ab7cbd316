// Plain stand-ins for the ad and social SDKs: HeyZap, AppFlood, AppLift's AppBrain and RevMob.
// No ad network or social service is reachable here: each call writes one Debug.Log line naming
// the call and its arguments, and an interstitial ad always fails to fetch.
using System;
using UnityEngine;

internal static class SdkLog
{
    public static void Call(string call, params object[] args)
    {
        Debug.Log(call + "(" + string.Join(", ", args) + ")");
    }
}

public static class HeyzapLib
{
    public const int FLAG_MINIMAL_ACHIEVEMENT_DIALOG = 1;

    private static Action<string> adDisplayListener;

    public static void load(bool showPrompt) { SdkLog.Call("HeyzapLib.load", showPrompt); }

    public static void setFlags(int flags) { SdkLog.Call("HeyzapLib.setFlags", flags); }

    public static void enableAds() { SdkLog.Call("HeyzapLib.enableAds"); }

    public static void setAdDisplayListener(Action<string> listener)
    {
        SdkLog.Call("HeyzapLib.setAdDisplayListener");
        adDisplayListener = listener;
    }

    /// <summary>
    /// There is no ad to fetch, so the listener hears "fetch_failed".
    /// </summary>
    public static void showInterstitialAd()
    {
        SdkLog.Call("HeyzapLib.showInterstitialAd");
        if (adDisplayListener != null) { adDisplayListener("fetch_failed"); }
    }

    public static void submitScore(string score, string displayScore, string leaderboardId)
    {
        SdkLog.Call("HeyzapLib.submitScore", score, displayScore, leaderboardId);
    }

    public static void unlockAchievement(string achievementId) { SdkLog.Call("HeyzapLib.unlockAchievement", achievementId); }

    public static void checkin() { SdkLog.Call("HeyzapLib.checkin"); }

    public static void showLeaderboards() { SdkLog.Call("HeyzapLib.showLeaderboards"); }
}

public static class AppFlood
{
    public const int AD_PANEL = 1;
    public const int AD_ALL = 7;

    public static void Initialize(string appKey, string secretKey, int adTypes)
    {
        SdkLog.Call("AppFlood.Initialize", appKey, secretKey, adTypes);
    }

    public static void Preload(int adType, string listenerObject, string listenerMethod)
    {
        SdkLog.Call("AppFlood.Preload", adType, listenerObject, listenerMethod);
    }

    public static void ShowFullScreen() { SdkLog.Call("AppFlood.ShowFullScreen"); }
}

namespace AppLift
{
    public static class AppBrain
    {
        private static readonly AppBrainAds ads = new AppBrainAds();

        public static void Init() { SdkLog.Call("AppLift.AppBrain.Init"); }

        public static AppBrainAds GetAds() { return ads; }
    }

    public class AppBrainAds
    {
        public void ShowOfferWall() { SdkLog.Call("AppLift.AppBrain.GetAds().ShowOfferWall"); }
    }
}

public class RevMob
{
}
