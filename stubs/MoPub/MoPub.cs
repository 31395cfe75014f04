// Stand-in for the MoPub ad SDK and the studio's MoPub wrapper: no ad is ever ready, requests and shows are logged.
#pragma warning disable 67
using System;
using System.Collections.Generic;
using MIVEFEN.MoPubLib;
using UnityEngine;

namespace MoPubInternal
{
	public static class MoPub
	{
		public static bool _entryProccessed;
		public static bool _isInterstitialReady;
		public static bool _isVideoInterstitialReady;

		public static void CheckPlatform()
		{
		}

		public static void SetParameters(int adRotationCounter, string entryInterstitialAdUnitId, string ingameInterstitialAdUnitId, string rewardedVideoAdUnitId,
			string phoneBannerAdUnitId, string tabletBannerAdUnitId,
			bool shouldWaitForAd, bool disableVideo, bool logsEnabled, bool debugAdsEnabled)
		{
			Parameters.adRotationCounter = adRotationCounter;
			Parameters.entryInterstitialAdUnitId = entryInterstitialAdUnitId;
			Parameters.ingameInterstitialAdUnitId = ingameInterstitialAdUnitId;
			Parameters.rewardedVideoAdUnitId = rewardedVideoAdUnitId;
			Parameters.phoneBannerAdUnitId = phoneBannerAdUnitId;
			Parameters.tabletBannerAdUnitId = tabletBannerAdUnitId;
			Parameters.disableVideo = disableVideo;
		}

		public static void SetDebugAdsSettings()
		{
		}

		public static void SetLogSettings()
		{
		}

		public static void initializeRewardedVideo()
		{
		}

		public static void reportApplicationOpen()
		{
		}

		public static bool IsTablet()
		{
			return false;
		}

		public static bool IsConnected()
		{
			return false;
		}

		public static bool IsInterstitialReady()
		{
			return _isInterstitialReady;
		}

		public static bool IsVideoInterstitialReady()
		{
			return _isVideoInterstitialReady;
		}

		public static void CreateStandardBanner(string adUnitId, MoPubAdPos position)
		{
			Debug.Log("[MoPub] create banner " + adUnitId + " at " + position);
		}

		public static void destroyBanner()
		{
			Debug.Log("[MoPub] destroy banner");
		}

		/// <summary>
		/// Requests only log here; the MoPub SDK loads an ad in the background and then reports it
		/// through MoPubManager events.
		/// </summary>
		public static void requestInterstitialAd(string adUnitId)
		{
			Debug.Log("[MoPub] request interstitial " + adUnitId);
		}

		/// <summary>
		/// Nothing is shown here, whereas the SDK opens a full-screen ad.
		/// </summary>
		public static void showInterstitialAd(string adUnitId)
		{
			Debug.Log("[MoPub] show interstitial " + adUnitId);
		}

		public static void requestRewardedVideo(string adUnitId, List<MoPubMediationSetting> mediationSettings = null)
		{
			Debug.Log("[MoPub] request rewarded video " + adUnitId);
		}

		public static void showRewardedVideo(string adUnitId)
		{
			Debug.Log("[MoPub] show rewarded video " + adUnitId);
		}
	}

	/// <summary>
	/// No event here is ever raised, so subscribers never run; in the SDK they fire as ads load,
	/// fail, show or close.
	/// </summary>
	public static class MoPubManager
	{
		public class RewardedVideoData
		{
		}

		public static event Action<float> onBannerReceivedEvent;
		public static event Action onBannerReceiveFailedEvent;
		public static event Action onBannerClickedEvent;
		public static event Action onBannerExpandedEvent;
		public static event Action onBannerCollapsedEvent;
		public static event Action onInterstitialReceivedEvent;
		public static event Action onInterstitialReceiveFailedEvent;
		public static event Action onInterstitialShownEvent;
		public static event Action onInterstitialClickedEvent;
		public static event Action onInterstitialDismissedEvent;
		public static event Action onInterstitialExpiredEvent;
		public static event Action<string> onRewardedVideoReceivedEvent;
		public static event Action<string> onRewardedVideoReceiveFailedEvent;
		public static event Action<string> onRewardedVideoExpiredEvent;
		public static event Action<string> onRewardedVideoShownEvent;
		public static event Action<string> onRewardedVideoShowFailedEvent;
		public static event Action<RewardedVideoData> onRewardedVideoReceivedRewardEvent;
		public static event Action<string> onRewardedVideoDismissedEvent;
		public static event Action<string> onRewardedVideoLeavingApplicationEvent;
		public static event Action<bool> onNetworkStateChangedEvent;
		public static event Action resetStateForVungleEvent;
	}

	public enum MoPubAdPos
	{
		BottomCenter
	}

	public class MoPubMediationSetting : Dictionary<string, object>
	{
		public MoPubMediationSetting(string adVendor)
		{
		}
	}
}
