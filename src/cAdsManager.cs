/*
 * Sets up the ad SDK once at startup and serves banner, interstitial and rewarded video ads.
 * Listeners are subscribed before the SDK is initialized, so the initialized handler is already
 * attached when the SDK reports back. That handler loads plugins for every unit ID array, shows a
 * bottom banner and preloads an interstitial, which is requested again after each dismissal or
 * expiry. RequestReward stores one caller callback and resets a reward flag that all rewarded
 * video handlers share: the video plays as soon as it loads, the reward event sets the flag,
 * closing reports the flag, and load, expiry or play failures report false. A new request replaces
 * the stored callback, so only the latest caller is answered.
 */
using System;
using UnityEngine;


public class cAdsManager : cMonoSingleton<cAdsManager>
{
    /// <summary>
    /// Set by RequestReward and invoked by the rewarded video failure, expiry and close handlers.
    /// It is kept after being invoked and is only replaced by the next RequestReward.
    /// </summary>
    private Action<bool>  _rewardCallback = null;
    /// <summary>
    /// Reset to false on each RequestReward and set to true by the reward event. The close handler
    /// passes it to the callback.
    /// </summary>
    private bool _isRewarded = false;
    /////////////////////////////////////////////////

    private readonly string[] _unitIds_Banner = {
        "YOUR_BANNER_AD_UNIT_ID"
    };

    /// <summary>
    /// Like the banner array, each array holds the unit IDs for one placement. The plugin loaders
    /// take the whole array, while the create, show and request calls use only element 0.
    /// </summary>
    private readonly string[] _unitIds_Interstitial = {
        "YOUR_INTERSTITIAL_AD_UNIT_ID"
    };

    private readonly string[] _unitIds_Reward_GameResult = {
        "YOUR_GAME_RESULT_REWARD_AD_UNIT_ID"
    };

    private readonly string[] _unitIds_Reward_TimeReward = {
        "YOUR_TIME_REWARD_AD_UNIT_ID"
    };
	
	protected override void Awake()
	{
		base.Awake();
		// Keeps the manager and its event subscriptions alive across scene loads.
		DontDestroyOnLoad(gameObject);
		RegisterEventListener();
		InitSdk();
	}
	
	/// <summary>
	/// MoPub 사용 준비
	/// </summary>
	private void InitSdk()
	{
		// The SDK is initialized with the first banner unit ID. Completion arrives through
		// OnSdkInitializedEvent, which does the rest of the setup.
		MoPubAndroid.InitializeSdk(new MoPubBase.SdkConfiguration
		{
			AdUnitId = _unitIds_Banner[0]
		});
	}
    
    /// <summary>
    /// 광고 관련 이벤트 리스너
    /// </summary>
    private void OnSdkInitializedEvent(string adUnitId)
    {
        // Plugins for every placement are loaded here, after initialization and before any banner
        // is created or any interstitial is requested.
        MoPubAndroid.LoadBannerPluginsForAdUnits(_unitIds_Banner);
        MoPubAndroid.LoadInterstitialPluginsForAdUnits(_unitIds_Interstitial);
        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(_unitIds_Reward_GameResult);
        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(_unitIds_Reward_TimeReward);
		// The banner is created at bottom center and shown. An interstitial is then preloaded so
		// that ShowInterstitial has an ad to display.
		ShowBenner();
        RequestInterstitial();
    }

    private void RegisterEventListener()
    {
        MoPubManager.OnSdkInitalizedEvent += OnSdkInitializedEvent;

        // Listen to all ad events
        MoPubManager.OnAdLoadedEvent += OnAdLoadedEvent;
        MoPubManager.OnAdFailedEvent += OnAdFailedEvent;
        MoPubManager.OnAdCollapsedEvent += OnAdCollapsedEvent;

        // Listen to all interstitial events
        MoPubManager.OnInterstitialLoadedEvent += OnInterstitialLoadedEvent;
        MoPubManager.OnInterstitialFailedEvent += OnInterstitialFailedEvent;
        MoPubManager.OnInterstitialShownEvent += OnInterstitialShownEvent;
        MoPubManager.OnInterstitialDismissedEvent += OnInterstitialDismissedEvent;
        MoPubManager.OnInterstitialExpiredEvent += OnInterstitialExpiredEvent;

        // Subscribe to all rewarded video events
        MoPubManager.OnRewardedVideoLoadedEvent += OnRewardedVideoLoadedEvent;
        MoPubManager.OnRewardedVideoFailedEvent += OnRewardedVideoFailedEvent;
        MoPubManager.OnRewardedVideoExpiredEvent += OnRewardedVideoExpiredEvent;
        MoPubManager.OnRewardedVideoShownEvent += OnRewardedVideoShownEvent;
        MoPubManager.OnRewardedVideoFailedToPlayEvent += OnRewardedVideoFailedToPlayEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedRewardEvent;
        MoPubManager.OnRewardedVideoClosedEvent += OnRewardedVideoClosedEvent;
    }
    private void ShowBenner()
    {
        MoPubAndroid.CreateBanner(_unitIds_Banner[0], MoPubBase.AdPosition.BottomCenter);
        MoPubAndroid.ShowBanner(_unitIds_Banner[0], true);
    }

    private void RequestInterstitial()
    {
        MoPubAndroid.RequestInterstitialAd(_unitIds_Interstitial[0], string.Empty, string.Empty);
    }

    public void ShowInterstitial()
    {
        // Shows the interstitial requested earlier. The next one is requested only by the
        // dismissed or expired handlers.
        MoPubAndroid.ShowInterstitialAd(_unitIds_Interstitial[0]);
    }
    
    /// <summary>
    /// 리워드 비디오 광고 재생 요청
    /// </summary>
    public void RequestReward(eADS_REWARD_VIDEO_TYPE inAdsRewardVideoType, Action<bool> inCallback)
    {
        _rewardCallback = inCallback;
        _isRewarded = false;

        // A type that matches neither branch requests nothing. The callback is still stored and
        // the flag is still reset.
        if(inAdsRewardVideoType == eADS_REWARD_VIDEO_TYPE.GAME_RESULT)
        {
            MoPubAndroid.RequestRewardedVideo(_unitIds_Reward_GameResult[0]);
        }
        else if(inAdsRewardVideoType == eADS_REWARD_VIDEO_TYPE.TIME_REWARD)
        {
            MoPubAndroid.RequestRewardedVideo(_unitIds_Reward_TimeReward[0]);
        }
    }

    private void ShowReward(string inAdUnitId)
    {
        MoPubAndroid.ShowRewardedVideo(inAdUnitId);
    }

    private void AdFailed(string adUnitId, string action, string error)
    {
        var message = "AdsDebug Failed to " + action + " ad unit " + adUnitId;
        // The error text is appended only when it is non-empty, giving for example "AdsDebug
        // Failed to load banner ad unit <id>: <error>".
        if (!string.IsNullOrEmpty(error))
        {
            message += ": " + error;
        }
    }

    private void OnAdLoadedEvent(string adUnitId, float height)
    {
    }

    private void OnAdFailedEvent(string adUnitId, string error)
    {
        AdFailed(adUnitId, "load banner", error);
    }

    private void OnAdCollapsedEvent(string adUnitId)
    {
    }

    private void OnInterstitialLoadedEvent(string adUnitId)
    {
    }

    private void OnInterstitialFailedEvent(string adUnitId, string error)
    {
        AdFailed(adUnitId, "load interstitial", error);
    }

    private void OnInterstitialShownEvent(string adUnitId)
    {
    }

    private void OnInterstitialDismissedEvent(string adUnitId)
    {
        // Requesting again right after dismissal keeps one interstitial loaded for the next
        // ShowInterstitial call.
        RequestInterstitial();
    }

    private void OnInterstitialExpiredEvent(string adUnitId)
    {
        RequestInterstitial();
    }

    private void OnRewardedVideoLoadedEvent(string adUnitId)
    {
        MoPubAndroid.GetAvailableRewards(adUnitId);
        // The video is shown as soon as it loads, so a RequestReward call both loads and plays the
        // ad without a separate show step.
        ShowReward(adUnitId);
    }

    private void OnRewardedVideoFailedEvent(string adUnitId, string error)
    {
        AdFailed(adUnitId, "load rewarded video", error);
        if(_rewardCallback != null)
        {
            // Failure answers the caller with false, so that UI waiting on the ad can close its
            // indicator.
            _rewardCallback(false);
        }
    }

    private void OnRewardedVideoExpiredEvent(string adUnitId)
    {
        if(_rewardCallback != null)
        {
            _rewardCallback(false);
        }
    }

    private void OnRewardedVideoShownEvent(string adUnitId)
    {
    }

    private void OnRewardedVideoFailedToPlayEvent(string adUnitId, string error)
    {
        AdFailed(adUnitId, "play rewarded video", error);
        if(_rewardCallback != null)
        {
            _rewardCallback(false);
        }
    }

    private void OnRewardedVideoReceivedRewardEvent(string adUnitId, string label, float amount)
    {
        // Only the flag is set here. The caller hears the result when the video closes.
        _isRewarded = true;
    }

    private void OnRewardedVideoClosedEvent(string adUnitId)
    {
        // Closing the video reports success only when the reward event came first; a video closed
        // before its end reports false.
        if(_rewardCallback != null)
        {
            _rewardCallback(_isRewarded);
        }
    }

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
