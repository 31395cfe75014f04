using System;
using MIVEFEN.MoPubLib;
using MIVEFEN.ProjectPluginParameters;
using MIVEFEN.Rater.Implementation;
using MIVEFEN.Rater.Standard;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// AdManager 2.0.0 implementation(Rewarded Video and Interstitial types only). For standard AdManager, check "AdManager" class.
/// You should use replace already used AdManager class with this one.
/// </summary>
public class AdManager200 : AdManagerBase<AdManager200>
{
    public static string LogTag
    {
        get { return "[AdManager 2.0.0]"; }
    }

    public bool wasInGame = false;

    public override bool AdsEnabled
    {
        get
        {
            // Ads count as enabled only when the MoPubAdsDisabled pref is missing or 0 and the
            // device is online.
            return PlayerPrefs.GetInt("MoPubAdsDisabled", 0) == 0 && Device.IsConnected();
        }
    }

    public override void Init()
    {
        int VERSION = 2;

        //Default ad unit for standard banner type
        string AD_UNIT_ID_ENTRY = ParameterManager.Instance.Get("ads_mopub_fs_entry");

        //Default ad unit for interstitial type
        string AD_UNIT_ID_INGAME = ParameterManager.Instance.Get("ads_mopub_fs_ingame");

        //Default ad unit for interstitial type
        string AD_UNIT_ID_VIDEO = ParameterManager.Instance.Get("ads_mopub_fs_video");

        //Default ad unit for Native Ad type. left empty if not using
        string AD_UNIT_ID_NATIVE = string.Empty;

        //Default ad unit for MRECs. Left empty if not using
        string AD_UNIT_ID_MREC = string.Empty;

        //Define if Standard Banner is enabled, default is true
        bool SHOULD_SHOW_STANDARD_BANNER_ON_START = true;

        //Define if Native Ad is enabled, default is false
        bool SHOULD_SHOW_NATIVE_ON_START = false;

        //Define if Interstitials should be prefetched on start (only once, first time). Default is false
        bool SHOULD_PREFETCH_INTERSTITIAL_ON_START = false;

        //Define if Rewarded Videos should be prefetched on start (only once, first time). Default is false
        bool SHOULD_PREFETCH_VIDEO_INTERSTITIAL_ON_START = false;

        base.Init(
            VERSION,
            AD_UNIT_ID_ENTRY,
            AD_UNIT_ID_INGAME,
            AD_UNIT_ID_VIDEO,
            AD_UNIT_ID_NATIVE,
            AD_UNIT_ID_MREC,
            SHOULD_SHOW_STANDARD_BANNER_ON_START,
            SHOULD_SHOW_NATIVE_ON_START,
            SHOULD_PREFETCH_INTERSTITIAL_ON_START,
            SHOULD_PREFETCH_VIDEO_INTERSTITIAL_ON_START);
        // Handlers and the banner are set up only after base.Init has received the ad unit ids and
        // flags.
        ListenToRewardedVideoEvents();
        CreateStandardBanner();
    }

    private void ListenToRewardedVideoEvents()
    {
        // Setup Rewarded Ad Event Handlers                  
        RewardedVideoReceivedEvent += RewardedVideoReceived;
        RewardedVideoReceiveFailedEvent += RewardedVideoReceiveFailed;
        RewardedVideoDismissedEvent += RewardedVideoDismissed;
        RewardedVideoShownEvent += RewardedVideoShown;
        RewardedVideoFailedToPlayEvent += RewardedVideoFailedToPlay;

        NetworkStateChangedEvent += NetworkStateChanged;
        InterstitialDismissedEvent += InterstitialDismissed;

        InterstitialReceivedEvent += InterstitialReceived;
        InterstitialReceiveFailedEvent += InterstitialReceivedFailed;
    }

    private void RewardedVideoReceived() {
        Debug.Log(LogTag + "VideoAdReceived");
        // Both the received and the failed event query readiness again instead of assuming the
        // outcome.
        InstantVideo.instance.SetHasAd(AdManagerBase<AdManager200>.IsRewardedVideoReady());
    }

    private void RewardedVideoReceiveFailed() {
        Debug.Log(LogTag + "VideoAdReceiveFailed");
        InstantVideo.instance.SetHasAd(AdManagerBase<AdManager200>.IsRewardedVideoReady());
    }

    private void RewardedVideoDismissed() {
        Debug.Log(LogTag + "VideoInterstitialAdClosed");
        // The video option is shown again two seconds after a video closes. The name string must
        // match RefreshRewardedVideo, as it must for CancelInvoke.
        Invoke("RefreshRewardedVideo", 2.0f);
    }

    private void RewardedVideoShown()
    {
        Debug.Log(LogTag + "VideoAdFinishedEvent");
        InstantVideo.RewardedVideoShown();
    }

    private void RewardedVideoFailedToPlay() {
        Debug.Log(LogTag + "VideoInterstitialShowFailed");
    }

    private void NetworkStateChanged(bool connectionAvailable) {
        Debug.Log(LogTag + "NetworkStateChanged, state: " + connectionAvailable);
        if (!connectionAvailable) {
            InstantVideo.instance.SetCanShow(false);
        } else
        {
			// When the connection returns, the video option stays hidden while GameSceneExample is
			// active.
			if (!SceneManager.GetActiveScene ().name.Equals ("GameSceneExample")) {
				InstantVideo.instance.SetCanShow(true);
			}
            
        }
    }

    private void RefreshRewardedVideo() {
        InstantVideo.instance.SetCanShow(true);
    }

    private void InterstitialDismissed() {
        // Closing an interstitial also brings the video option back after two seconds.
        Invoke("RefreshRewardedVideo", 2.0f);
    }

    private void ResetStateForVungle()
    {
        CancelInvoke("RefreshRewardedVideo");

    }

    private void InterstitialReceived() {
        Debug.Log(LogTag + "Interstitial Received");
    }

    private void InterstitialReceivedFailed() {
        Debug.Log(LogTag + "Interstitial Received Failed");
    }

    /// <summary>
    /// This is called after each game. It counts the game, gives the "show_apprater_1" trigger a
    /// chance, and offers an interstitial only on odd-numbered games when one is ready. In every
    /// branch onClose runs exactly once, if it is not null.
    /// </summary>
    public static void CameBackFromGame(Action onClose)
    {
        SessionInfo.GameCounter++;
        StandardRater.Instance.Show("show_apprater_1");
        // The counter was already incremented, so games 1, 3, 5 and so on get an ad.
        if (SessionInfo.GameCounter%2==1)
        {
            Debug.Log("Ready: " + AdManager200.IsInterstitialReady() + ", Ads Enabled: " + AdManager200.Instance.AdsEnabled);
            if (AdManager200.IsInterstitialReady())
            {
                AdManager200.Instance.ShowDelayedAd(onClose);
            }
            else
                if (onClose != null)
                onClose();
        } else
        {
            if (onClose != null)
                onClose();
        }
    }

    /// <summary>
    /// onClose runs right after the show call returns, not when the ad is dismissed. It also runs
    /// when ads are disabled or the device is offline.
    /// </summary>
    public void ShowDelayedAd(Action onClose)
    {
        Debug.Log("In ShowDelayed");
        if(AdManager200.Instance.AdsEnabled)
            AdManager200.ShowInGameInterstitial();
        if (onClose != null)
            onClose();
    }

    /// <summary>
    /// As with ShowDelayedAd, onClose runs right away whether or not the entry interstitial is
    /// attempted.
    /// </summary>
    public void ShowDelayedEntry(Action onClose)
    {
        Debug.Log("In ShowDelayedEntry");
        if (AdManager200.Instance.AdsEnabled)
            AdManager200.TryShowEntryInterstitial();
        if (onClose != null)
            onClose();
    }
}
