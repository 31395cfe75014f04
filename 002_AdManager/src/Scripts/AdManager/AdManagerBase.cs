/*
 * Wraps the MoPub plugin in one persistent Unity component that loads, shows and reloads banner,
 * interstitial and rewarded-video ads, and re-raises the plugin's callbacks as parameterless
 * static events. Game code gets the component through Instance, which builds it on first access;
 * adding the component runs OnEnable, which hooks the private handlers to MoPubManager's events. A
 * concrete subclass T implements Init(), and the protected Init overload configures the plugin,
 * picks the banner unit and requests the first ads. The handlers keep the MoPub readiness flags in
 * step and schedule reloads with Invoke, while static methods show ads and count games between
 * in-game interstitials.
 */
#pragma warning disable 414
using UnityEngine;
using System;
using System.Collections.Generic;
using MoPubInternal;


namespace MIVEFEN.MoPubLib
{
    /// <summary>
    /// The type parameter is the concrete subclass itself, so each subclass gets its own static
    /// instance, events and counters, because static fields of a generic type are separate for each
    /// closed type.
    /// </summary>
    public abstract class AdManagerBase<T> : MonoBehaviour where T : AdManagerBase<T>
    {
        private static string mopubLibVersion = "v0.1b";

        /// <summary>
        /// Chosen once by Init from the phone or tablet id and reused by both CreateStandardBanner
        /// and the banner retry.
        /// </summary>
        public static string bannerAdUnitId = "";
        public static string interstitialAdUnitId = "";
        /// <summary>
        /// Games played since the last in-game interstitial; public and static, so any code can
        /// change it, and TryShowInGameInterstitial compares it against
        /// Parameters.adRotationCounter.
        /// </summary>
        public static int gameCount = 0;

        /// <summary>
        /// The static events below are raised from the instance handlers after a null check, with
        /// no arguments except NetworkStateChangedEvent; subscribers outlive any one component
        /// because the events are static.
        /// </summary>
        public static event Action BannerReceivedEvent;
        public static event Action BannerReceiveFailedEvent;
        public static event Action BannerClickedEvent;
        public static event Action BannerExpandedEvent;
        public static event Action BannerCollapsedEvent;
        public static event Action InterstitialReceivedEvent;
        public static event Action InterstitialReceiveFailedEvent;
        public static event Action InterstitialShownEvent;
        public static event Action InterstitialClickedEvent;
        public static event Action InterstitialDismissedEvent;
        public static event Action InterstitialExpiredEvent;
        public static event Action RewardedVideoReceivedEvent;
        public static event Action RewardedVideoReceiveFailedEvent;
        public static event Action RewardedVideoExpiredEvent;
        public static event Action RewardedVideoShownEvent;
        public static event Action RewardedVideoFailedToPlayEvent;
        public static event Action RewardedVideoReceivedRewardEvent;
        public static event Action RewardedVideoDismissedEvent;
        public static event Action RewardedVideoLeavingAppEvent;
        public static event Action<bool> NetworkStateChangedEvent;
        public static event Action ResetStateForVungleEvent;

        private static string LogTag
        {
            get { return "[AdManagerBase] "; }
        }

        private static T instance;

        public static T Instance
        {
            get
            {
                // Unity's overloaded bool test treats a destroyed component as missing, so a
                // destroyed AdManager is replaced by a fresh one here rather than returned.
                if (!instance)
                {
                    instance = CreateNew();
                }
                return instance;
            }
        }

        private static T CreateNew()
        {
            var go = new GameObject("AdManager");
            // Keeps the ad GameObject, and with it the event subscriptions and pending Invoke
            // retries, alive across scene loads.
            GameObject.DontDestroyOnLoad(go);
            // AddComponent runs the new component's OnEnable at once, so the plugin events are
            // hooked before Instance returns.
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Configures the plugin and starts the first loads. The banner is not created here;
        /// CreateStandardBanner has to be called afterwards so it can use the unit chosen below.
        /// </summary>
        protected void Init(int adRotationCounter, string entryInterstitialAdUnitId, string ingameInterstitialAdUnitId, string rewardedVideoAdUnitId,
            string phoneBannerAdUnitId, string tabletBannerAdUnitId,
            bool shouldWaitForAd, bool disableVideo, bool logsEnabled, bool debugAdsEnabled)
        {
            Logger.Log(LogTag, "MIVEFEN MoPubLib " + mopubLibVersion);

            MoPub.CheckPlatform();
            MoPub.SetParameters(adRotationCounter, entryInterstitialAdUnitId, ingameInterstitialAdUnitId, rewardedVideoAdUnitId,
                phoneBannerAdUnitId, tabletBannerAdUnitId,
                shouldWaitForAd, disableVideo, logsEnabled, debugAdsEnabled);
            MoPub.SetDebugAdsSettings();
            MoPub.SetLogSettings();
            MoPub.initializeRewardedVideo();
            MoPub.reportApplicationOpen();

            // A tablet gets the tablet banner unit and any other device gets the phone unit; the
            // choice is stored in the static bannerAdUnitId.
            if (MoPub.IsTablet())
            {
                bannerAdUnitId = Parameters.tabletBannerAdUnitId;
                Logger.Log(LogTag, "Device is Tablet");
            }
            else
            {
                bannerAdUnitId = Parameters.phoneBannerAdUnitId;
                Logger.Log(LogTag, "Device is Phone");
            }

            // The entry interstitial is requested on every Init, while the rewarded video is
            // skipped when disableVideo is set.
            RequestEntryAd();
            if (!Parameters.disableVideo)
            {
                RequestVideoAd();
            }
        }

        public abstract void Init();

        /// <summary>
        /// Virtual: an override that does not call base leaves every handler below unhooked, so no
        /// static event would ever fire.
        /// </summary>
        public virtual void OnEnable()
        {
            MoPubManager.onBannerReceivedEvent += BannerReceived;
            MoPubManager.onBannerReceiveFailedEvent += BannerReceiveFailed;
            MoPubManager.onBannerClickedEvent += BannerClicked;
            MoPubManager.onBannerExpandedEvent += BannerExpanded;
            MoPubManager.onBannerCollapsedEvent += BannerCollapsed;

            MoPubManager.onInterstitialReceivedEvent += InterstitialReceived;
            MoPubManager.onInterstitialReceiveFailedEvent += InterstitialReceiveFailed;
            MoPubManager.onInterstitialShownEvent += InterstitialShown;
            MoPubManager.onInterstitialClickedEvent += InterstitialClicked;
            MoPubManager.onInterstitialDismissedEvent += InterstitialDismissed;
            MoPubManager.onInterstitialExpiredEvent += InterstitialExpired;

            MoPubManager.onRewardedVideoReceivedEvent += RewardedVideoReceived;
            MoPubManager.onRewardedVideoReceiveFailedEvent += RewardedVideoReceiveFailed;
            MoPubManager.onRewardedVideoExpiredEvent += RewardedVideoExpired;
            MoPubManager.onRewardedVideoShownEvent += RewardedVideoShown;
            MoPubManager.onRewardedVideoShowFailedEvent += RewardedVideoShowFailed;
            MoPubManager.onRewardedVideoReceivedRewardEvent += RewardedVideoReceivedReward;
            MoPubManager.onRewardedVideoDismissedEvent += RewardedVideoDismissed;
            MoPubManager.onRewardedVideoLeavingApplicationEvent += RewardedVideoLeavingApp;

            MoPubManager.onNetworkStateChangedEvent += OnNetworkStateChanged;

            MoPubManager.resetStateForVungleEvent += ResetStateForVungle;
        }

        /// <summary>
        /// Must remove exactly what OnEnable added; a handler left on MoPubManager's static events
        /// would keep this component reachable and keep firing after it is disabled.
        /// </summary>
        public virtual void OnDisable()
        {
            MoPubManager.onBannerReceivedEvent -= BannerReceived;
            MoPubManager.onBannerReceiveFailedEvent -= BannerReceiveFailed;
            MoPubManager.onBannerClickedEvent -= BannerClicked;
            MoPubManager.onBannerExpandedEvent -= BannerExpanded;
            MoPubManager.onBannerCollapsedEvent -= BannerCollapsed;

            MoPubManager.onInterstitialReceivedEvent -= InterstitialReceived;
            MoPubManager.onInterstitialReceiveFailedEvent -= InterstitialReceiveFailed;
            MoPubManager.onInterstitialShownEvent -= InterstitialShown;
            MoPubManager.onInterstitialClickedEvent -= InterstitialClicked;
            MoPubManager.onInterstitialDismissedEvent -= InterstitialDismissed;
            MoPubManager.onInterstitialExpiredEvent -= InterstitialExpired;

            MoPubManager.onRewardedVideoReceivedEvent -= RewardedVideoReceived;
            MoPubManager.onRewardedVideoReceiveFailedEvent -= RewardedVideoReceiveFailed;
            MoPubManager.onRewardedVideoExpiredEvent -= RewardedVideoExpired;
            MoPubManager.onRewardedVideoShownEvent -= RewardedVideoShown;
            MoPubManager.onRewardedVideoShowFailedEvent -= RewardedVideoShowFailed;
            MoPubManager.onRewardedVideoReceivedRewardEvent -= RewardedVideoReceivedReward;
            MoPubManager.onRewardedVideoDismissedEvent -= RewardedVideoDismissed;
            MoPubManager.onRewardedVideoLeavingApplicationEvent -= RewardedVideoLeavingApp;

            MoPubManager.onNetworkStateChangedEvent -= OnNetworkStateChanged;

            MoPubManager.resetStateForVungleEvent -= ResetStateForVungle;
        }

        private void InterstitialShowFailed()
        {
            MoPub._isInterstitialReady = false;
            Logger.Log(LogTag, "Interstitial show failed");
        }

        /// <summary>
        /// Subscribers are told of the expiry first, and the readiness flag is cleared afterwards.
        /// </summary>
        private void InterstitialExpired()
        {
            if (InterstitialExpiredEvent != null)
            {
                InterstitialExpiredEvent();
            }
            InterstitialShowFailed();
        }

        /// <summary>
        /// Clears the video readiness flag so IsRewardedVideoReady stops offering an ad that could
        /// not play; no reload is scheduled here.
        /// </summary>
        private void RewardedVideoShowFailed(string adUnitId)
        {
            MoPub._isVideoInterstitialReady = false;
            Logger.Log(LogTag, "Video Interstitial show failed, adUnitId: " + adUnitId);
            if (RewardedVideoFailedToPlayEvent != null)
            {
                RewardedVideoFailedToPlayEvent();
            }
        }

        public bool ShouldWaitForAd()
        {
            // Needs both a connection, as Device reports it, and ads left enabled in PlayerPrefs.
            return Device.IsConnected() && AdsEnabled;
        }

        public virtual bool AdsEnabled
        {
            get
            {
               // Ads count as enabled when the key was never stored, because the default is 1; any
               // stored value other than 1, such as 0, disables them.
               return PlayerPrefs.GetInt("MoPubAdsEnabled", 1) == 1;
            }
        }

        /// <summary>
        /// Checks only readiness, not AdsEnabled or the game counter; true means the show call was
        /// made, not that the ad appeared on screen.
        /// </summary>
        public static bool TryShowEntryInterstitial()
        {
            bool interstitialShown = false;

            if (MoPub.IsInterstitialReady())
            {
                interstitialShown = true;
                ShowInterstitial(Parameters.entryInterstitialAdUnitId);
            }

            return interstitialShown;
        }

        /// <summary>
        /// The counter is raised before the check. With adRotationCounter 3: calls one and two
        /// return false, call three shows the ad if one is ready and resets the count to 0. If none
        /// is ready at that point, the count keeps rising to 4, 5 and so on, and the next call with
        /// a ready ad shows it.
        /// </summary>
        public static bool TryShowInGameInterstitial()
        {
            bool interstitialShown = false;

            IncrementGameCounter();
            if (CanShowInGameInterstitial())
            {
                interstitialShown = true;
                ShowInterstitial(Parameters.ingameInterstitialAdUnitId);
                ResetGameCounter();
            }

            return interstitialShown;
        }

        /// <summary>
        /// Shows the in-game unit without checking readiness and leaves gameCount untouched.
        /// </summary>
        public static void ShowInGameInterstitial()
        {
            ShowInterstitial(Parameters.ingameInterstitialAdUnitId);
        }

        public static void IncrementGameCounter()
        {
            gameCount++;
            Logger.Log(LogTag, "Count: " + gameCount);
        }

        public static void ResetGameCounter()
        {
            gameCount = 0;
            Logger.Log(LogTag, "Counter was reseted");
        }

        /// <summary>
        /// With adRotationCounter at 1 or below, every TryShowInGameInterstitial call passes the
        /// count test, so only readiness decides.
        /// </summary>
        public static bool CanShowInGameInterstitial()
        {
            return gameCount >= Parameters.adRotationCounter && MoPub.IsInterstitialReady();
        }

        public static void CreateStandardBanner()
        {
            MoPub.CreateStandardBanner(bannerAdUnitId, MoPubAdPos.BottomCenter);
        }

        public static void DestroyBanner()
        {
            MoPub.destroyBanner();
        }

        /// <summary>
        /// adHeight is dropped; BannerReceivedEvent subscribers get no size.
        /// </summary>
        private void BannerReceived(float adHeight)
        {
            if (BannerReceivedEvent != null)
            {
                BannerReceivedEvent();
            }
        }

        private void BannerReceiveFailed()
        {
            // Schedules RequestBannerAgain by name in 30 seconds; renaming that method breaks the
            // retry without a compile error. Each new failure schedules another retry, so banners
            // keep reloading until one arrives.
            Invoke("RequestBannerAgain", 30.0f);
            if (BannerReceiveFailedEvent != null)
            {
                BannerReceiveFailedEvent();
            }

        }

        private void BannerClicked()
        {
            if (BannerClickedEvent != null)
            {
                BannerClickedEvent();
            }
        }
        private void BannerExpanded()
        {
            if (BannerExpandedEvent != null)
            {
                BannerExpandedEvent();
            }
        }

        private void BannerCollapsed()
        {
            if (BannerCollapsedEvent != null)
            {
                BannerCollapsedEvent();
            }
        }

        private void RequestBannerAgain()
        {
            Logger.Log(LogTag, "Request banner again called");
            MoPub.CreateStandardBanner(bannerAdUnitId, MoPubAdPos.BottomCenter);
        }

        /// <summary>
        /// The readiness flag is set even when the loaded ad is about to be replaced below.
        /// </summary>
        private void InterstitialReceived()
        {
            MoPub._isInterstitialReady = true;

            // After DisposeEntryInterstitial, the next load is treated as the unwanted entry ad:
            // an in-game load is started instead, subscribers are not told, and the flag is
            // cleared so only this one load is swallowed.
            if (Parameters.disposeEntryInterstitial)
            {
                Logger.Log(LogTag, "Entry interstitial was loaded after snr and will be dispsed");
                RequestIngameInterstitial();
                Parameters.disposeEntryInterstitial = false;
                return;
            }

            Logger.Log(LogTag, "Interstitial Ad received");
            if (InterstitialReceivedEvent != null)
            {
                InterstitialReceivedEvent();
            }
        }

        private void InterstitialReceiveFailed()
        {
            MoPub._isInterstitialReady = false;
            // Retries through RequestIngameInterstitial in 10 seconds, so a failed entry ad is
            // followed by an in-game request, not another entry request. The name in the string
            // must match that method.
            Invoke("RequestIngameInterstitial", 10.0f);

            if (InterstitialReceiveFailedEvent != null)
            {
                InterstitialReceiveFailedEvent();
            }
        }

        private void InterstitialShown()
        {
            if (InterstitialShownEvent != null)
            {
                InterstitialShownEvent();
            }
        }

        private void InterstitialDismissed()
        {
            // The shown ad is used up, so the flag is cleared and the next in-game ad is requested
            // at once, before subscribers hear of the dismissal.
            MoPub._isInterstitialReady = false;
            Logger.Log(LogTag, "Interstitial Ad closed");
            RequestIngameInterstitial();

            if (InterstitialDismissedEvent != null)
            {
                InterstitialDismissedEvent();
            }
        }

        private void InterstitialClicked()
        {
            if (InterstitialClickedEvent != null)
            {
                InterstitialClickedEvent();
            }
        }

        /// <summary>
        /// Does nothing while ads are disabled. When offline it calls InterstitialReceiveFailed,
        /// which calls back here after 10 seconds, so it polls every 10 seconds until the device is
        /// connected or ads are turned off.
        /// </summary>
        public void RequestIngameInterstitial()
        {
            if (AdsEnabled)
            {
                if (MoPub.IsConnected())
                {
                    Logger.Log(LogTag, "RequestIngameInterstitial");
                    MoPub.requestInterstitialAd(Parameters.ingameInterstitialAdUnitId);
                }
                else
                {
                    InterstitialReceiveFailed();
                }
            }
        }

        private void RewardedVideoReceived(string adUnitId)
        {
            MoPub._isVideoInterstitialReady = true;
            Logger.Log(LogTag, "Video Interstitial Ad received, adUnitId: " + adUnitId);
            if (RewardedVideoReceivedEvent != null)
            {
                RewardedVideoReceivedEvent();
            }
        }

        private void RewardedVideoReceiveFailed(string adUnitId)
        {
            MoPub._isVideoInterstitialReady = false;
            Logger.Log(LogTag, "Video Interstitial Ad receive failed, adUnitId: " + adUnitId);
            // Retries RequestVideoAd by name every 10 seconds for as long as loads fail;
            // LoadVideoAd checks neither AdsEnabled nor the connection, so this loop has no other
            // stop condition.
            Invoke("RequestVideoAd", 10.0f);

            if (RewardedVideoReceiveFailedEvent != null)
            {
                RewardedVideoReceiveFailedEvent();
            }
        }

        /// <summary>
        /// Reloads straight away so a new video can be ready for the next show; unlike LoadVideoAd,
        /// this request passes no mediation settings.
        /// </summary>
        private void RewardedVideoDismissed(string adUnitId)
        {
            MoPub._isVideoInterstitialReady = false;
            Logger.Log(LogTag, "Video Interstitial Ad closed, adUnitId: " + adUnitId);
            MoPub.requestRewardedVideo(Parameters.rewardedVideoAdUnitId);
            if (RewardedVideoDismissedEvent != null)
            {
                RewardedVideoDismissedEvent();
            }
        }

        private void RewardedVideoShown(string adUnitId)
        {
            Logger.Log(LogTag, "Video ad finished with success status = true, adUnitId: " + adUnitId);

            if (RewardedVideoShownEvent != null)
            {
                RewardedVideoShownEvent();
            }
        }

        private void RewardedVideoExpired(string adUnitId)
        {
            if (RewardedVideoExpiredEvent != null)
            {
                RewardedVideoExpiredEvent();
            }
        }

        /// <summary>
        /// The reward data is dropped; subscribers only learn that a reward was granted, not its
        /// type or amount.
        /// </summary>
        private void RewardedVideoReceivedReward(MoPubManager.RewardedVideoData rewardedVideoData)
        {
            if (RewardedVideoReceivedRewardEvent != null)
            {
                RewardedVideoReceivedRewardEvent();
            }
        }

        private void RewardedVideoLeavingApp(string adUnitId)
        {
            if (RewardedVideoLeavingAppEvent != null)
            {
                RewardedVideoLeavingAppEvent();
            }
        }

        /// <summary>
        /// Only logs and forwards the new state; nothing is re-requested here when the connection
        /// returns.
        /// </summary>
        private void OnNetworkStateChanged(bool available)
        {
            Logger.Log(LogTag, "onConnectionStateChangedEvent: " + available);
            if (NetworkStateChangedEvent != null)
            {
                NetworkStateChangedEvent(available);
            }
        }

        /// <summary>
        /// Shared by the entry and in-game paths; readiness checks, where any are made, happen in
        /// the callers.
        /// </summary>
        private static void ShowInterstitial(string adUnitId)
        {
            MoPub.showInterstitialAd(adUnitId);
        }

        public static bool IsInterstitialReady()
        {
            return MoPub.IsInterstitialReady();
        }

        public static bool IsRewardedVideoReady()
        {
            return MoPub.IsVideoInterstitialReady();
        }

        /// <summary>
        /// Follows the same enabled and connected gates as RequestIngameInterstitial; when offline,
        /// its failure path retries with the in-game unit.
        /// </summary>
        private void RequestEntryAd()
        {
            if (AdsEnabled)
            {
                if (MoPub.IsConnected())
                {
                    MoPub.requestInterstitialAd(Parameters.entryInterstitialAdUnitId);
                }
                else
                {
                    InterstitialReceiveFailed();
                }
            }
        }

        public void RequestVideoAd()
        {
            LoadVideoAd();
        }

        /// <summary>
        /// Every video load made through RequestVideoAd goes through here with the settings from
        /// getMediationSettings.
        /// </summary>
        private void LoadVideoAd()
        {
            Debug.Log(LogTag + "Requesting rewarded video, adUnitId: " + Parameters.rewardedVideoAdUnitId);
            MoPub.requestRewardedVideo(Parameters.rewardedVideoAdUnitId, getMediationSettings());
        }

        /// <summary>
        /// Performs the same load as RequestVideoAd.
        /// </summary>
        private void ForceAdColonyRequest()
        {
            LoadVideoAd();
        }

        /// <summary>
        /// Only sets flags; the next InterstitialReceived call acts on
        /// Parameters.disposeEntryInterstitial.
        /// </summary>
        public void DisposeEntryInterstitial()
        {
            MoPub._entryProccessed = true;
            Parameters.disposeEntryInterstitial = true;
        }

        /// <summary>
        /// No readiness check is made here; callers can test IsRewardedVideoReady first.
        /// </summary>
        public static void ShowRewardedVideo()
        {
            MoPub.showRewardedVideo(Parameters.rewardedVideoAdUnitId);
        }

        public static bool IsConnected()
        {
            return MoPub.IsConnected();
        }

        /// <summary>
        /// Clears both readiness flags and requests both ad kinds again. The interstitial request
        /// still goes through the AdsEnabled and connection gates, while the video request does
        /// not.
        /// </summary>
        private void ResetStateForVungle()
        {
            Debug.Log(LogTag + "Reset state for VUNGLE");
            MoPub._isInterstitialReady = false;
            MoPub._isVideoInterstitialReady = false;
            RequestIngameInterstitial();
            RequestVideoAd();
            if (ResetStateForVungleEvent != null)
            {
                ResetStateForVungleEvent();
            }
        }

        /// <summary>
        /// Builds a new list on each call with a single mediation setting holding fixed text
        /// values.
        /// </summary>
        private List<MoPubMediationSetting> getMediationSettings()
        {
            var vungleSettings = new MoPubMediationSetting("Vungle");
            vungleSettings.Add("userId", "the-user-id");
            vungleSettings.Add("cancelDialogBody", "Cancel Body");
            vungleSettings.Add("cancelDialogCloseButton", "Shut it Down");
            vungleSettings.Add("cancelDialogKeepWatchingButton", "Watch On");
            vungleSettings.Add("cancelDialogTitle", "Cancel Title");

            return new List<MoPubMediationSetting>
            {
                vungleSettings
            };
        }
    }
}
