// Stand-in for the MoPub ads SDK (MoPubAndroid, MoPubBase, MoPubManager): no ads are fetched.
// Each call fires, at once and in the SDK's order, the events that the game listens to, and prints
// them. The setting MOPUB_NO_FILL=1 makes every ad request fail with "no fill", and
// MOPUB_CLOSE_VIDEO_EARLY=1 closes every rewarded video before its end, with no reward.
using System;

public class MoPubBase
{
    public enum AdPosition { TopCenter, BottomCenter }

    public class SdkConfiguration
    {
        public string AdUnitId;
    }
}

public static class MoPubManager
{
    public static event Action<string> OnSdkInitalizedEvent;
    public static event Action<string, float> OnAdLoadedEvent;
    public static event Action<string, string> OnAdFailedEvent;
    public static event Action<string> OnAdCollapsedEvent;
    public static event Action<string> OnInterstitialLoadedEvent;
    public static event Action<string, string> OnInterstitialFailedEvent;
    public static event Action<string> OnInterstitialShownEvent;
    public static event Action<string> OnInterstitialDismissedEvent;
    public static event Action<string> OnInterstitialExpiredEvent;
    public static event Action<string> OnRewardedVideoLoadedEvent;
    public static event Action<string, string> OnRewardedVideoFailedEvent;
    public static event Action<string> OnRewardedVideoExpiredEvent;
    public static event Action<string> OnRewardedVideoShownEvent;
    public static event Action<string, string> OnRewardedVideoFailedToPlayEvent;
    public static event Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
    public static event Action<string> OnRewardedVideoClosedEvent;

    internal static void SdkInitialized(string inAdUnitId) { Print("SDK initialized"); OnSdkInitalizedEvent?.Invoke(inAdUnitId); }
    /// <summary>
    /// The banner height is fixed at 50 here, whereas the real SDK reports the loaded banner's
    /// height.
    /// </summary>
    internal static void AdLoaded(string inAdUnitId) { Print("banner loaded"); OnAdLoadedEvent?.Invoke(inAdUnitId, 50f); }
    internal static void AdFailed(string inAdUnitId) { Print("banner failed: no fill"); OnAdFailedEvent?.Invoke(inAdUnitId, "no fill"); }
    internal static void InterstitialLoaded(string inAdUnitId) { Print("interstitial loaded"); OnInterstitialLoadedEvent?.Invoke(inAdUnitId); }
    internal static void InterstitialFailed(string inAdUnitId) { Print("interstitial failed: no fill"); OnInterstitialFailedEvent?.Invoke(inAdUnitId, "no fill"); }
    internal static void InterstitialShown(string inAdUnitId) { Print("interstitial shown"); OnInterstitialShownEvent?.Invoke(inAdUnitId); }
    internal static void InterstitialDismissed(string inAdUnitId) { Print("interstitial dismissed"); OnInterstitialDismissedEvent?.Invoke(inAdUnitId); }
    internal static void RewardedVideoLoaded(string inAdUnitId) { Print("rewarded video loaded"); OnRewardedVideoLoadedEvent?.Invoke(inAdUnitId); }
    internal static void RewardedVideoFailed(string inAdUnitId) { Print("rewarded video failed: no fill"); OnRewardedVideoFailedEvent?.Invoke(inAdUnitId, "no fill"); }
    internal static void RewardedVideoShown(string inAdUnitId) { Print("rewarded video shown"); OnRewardedVideoShownEvent?.Invoke(inAdUnitId); }
    /// <summary>
    /// The reward label and amount are fixed at "reward" and 1 here, whereas the real SDK passes
    /// those of the ad unit.
    /// </summary>
    internal static void RewardedVideoReward(string inAdUnitId) { Print("rewarded video reward"); OnRewardedVideoReceivedRewardEvent?.Invoke(inAdUnitId, "reward", 1f); }
    internal static void RewardedVideoClosed(string inAdUnitId) { Print("rewarded video closed"); OnRewardedVideoClosedEvent?.Invoke(inAdUnitId); }

    private static void Print(string inWhat) { Console.WriteLine("MoPub: " + inWhat); }
}

public static class MoPubAndroid
{
    private static string _loadedInterstitial = null;
    private static string _loadedRewardedVideo = null;

    private static bool IsNoFill { get { return Environment.GetEnvironmentVariable("MOPUB_NO_FILL") == "1"; } }

    public static void InitializeSdk(MoPubBase.SdkConfiguration inConfiguration) { MoPubManager.SdkInitialized(inConfiguration.AdUnitId); }

    /// <summary>
    /// These three have empty bodies here, whereas the real SDK loads the ad network plug-ins for
    /// the given units.
    /// </summary>
    public static void LoadBannerPluginsForAdUnits(string[] inAdUnitIds) { }
    public static void LoadInterstitialPluginsForAdUnits(string[] inAdUnitIds) { }
    public static void LoadRewardedVideoPluginsForAdUnits(string[] inAdUnitIds) { }

    public static void CreateBanner(string inAdUnitId, MoPubBase.AdPosition inPosition)
    {
        if (IsNoFill) MoPubManager.AdFailed(inAdUnitId);
        else MoPubManager.AdLoaded(inAdUnitId);
    }

    /// <summary>
    /// inShouldShow is ignored here, so false still prints "shown"; in the real SDK it shows or
    /// hides the banner.
    /// </summary>
    public static void ShowBanner(string inAdUnitId, bool inShouldShow)
    {
        if (!IsNoFill) Console.WriteLine("MoPub: banner shown at the bottom");
    }

    public static void RequestInterstitialAd(string inAdUnitId, string inKeywords, string inUserDataKeywords)
    {
        Console.WriteLine("MoPub: interstitial requested");
        _loadedInterstitial = null;
        if (IsNoFill) MoPubManager.InterstitialFailed(inAdUnitId);
        else
        {
            _loadedInterstitial = inAdUnitId;
            MoPubManager.InterstitialLoaded(inAdUnitId);
        }
    }

    public static void ShowInterstitialAd(string inAdUnitId)
    {
        if (_loadedInterstitial != inAdUnitId) return;
        _loadedInterstitial = null;
        MoPubManager.InterstitialShown(inAdUnitId);
        MoPubManager.InterstitialDismissed(inAdUnitId);
    }

    public static void RequestRewardedVideo(string inAdUnitId)
    {
        Console.WriteLine("MoPub: rewarded video requested");
        _loadedRewardedVideo = null;
        if (IsNoFill) MoPubManager.RewardedVideoFailed(inAdUnitId);
        else
        {
            _loadedRewardedVideo = inAdUnitId;
            MoPubManager.RewardedVideoLoaded(inAdUnitId);
        }
    }

    /// <summary>
    /// Empty here, whereas the real SDK queries the rewards the unit offers.
    /// </summary>
    public static void GetAvailableRewards(string inAdUnitId) { }

    public static void ShowRewardedVideo(string inAdUnitId)
    {
        if (_loadedRewardedVideo != inAdUnitId) return;
        _loadedRewardedVideo = null;
        MoPubManager.RewardedVideoShown(inAdUnitId);
        if (Environment.GetEnvironmentVariable("MOPUB_CLOSE_VIDEO_EARLY") != "1") MoPubManager.RewardedVideoReward(inAdUnitId);
        MoPubManager.RewardedVideoClosed(inAdUnitId);
    }
}
