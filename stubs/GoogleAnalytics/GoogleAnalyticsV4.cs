// Stand-in for the Google Analytics v4 plugin: logs each event.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	static GoogleAnalyticsV4 current;

	public static GoogleAnalyticsV4 instance
	{
		get
		{
			if (!current)
			{
				GameObject go = new GameObject("GoogleAnalyticsV4");
				DontDestroyOnLoad(go);
				current = go.AddComponent<GoogleAnalyticsV4>();
			}
			return current;
		}
	}

	/// <summary>
	/// Only logs here; the plugin sends events to Google Analytics.
	/// </summary>
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("[GA] " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
	}
}
