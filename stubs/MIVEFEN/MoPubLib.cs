// Stand-in for the studio library's MoPub parts (MIVEFEN.MoPubLib): parameters, logger and device.
using UnityEngine;

namespace MIVEFEN.MoPubLib
{
	public static class Parameters
	{
		public static int adRotationCounter;
		public static bool disableVideo;
		public static bool disposeEntryInterstitial;
		public static string entryInterstitialAdUnitId = "";
		public static string ingameInterstitialAdUnitId = "";
		public static string rewardedVideoAdUnitId = "";
		public static string phoneBannerAdUnitId = "";
		public static string tabletBannerAdUnitId = "";
	}

	public static class Logger
	{
		public static void Log(string tag, string message)
		{
			Debug.Log(tag + message);
		}
	}

	public static class Device
	{
		public static bool IsConnected()
		{
			return false;
		}
	}
}
