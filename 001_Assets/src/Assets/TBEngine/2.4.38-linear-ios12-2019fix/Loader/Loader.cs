/*
 * Startup logic for the first scene: counts launches in PlayerPrefs, starts the ad manager and
 * notifications, then loads Menu.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
	public static int launchCnt;
	public static bool loaderDone;

	public NotificationsManager notifications;

	void Start()
	{
		// The first launch stores 1.
		launchCnt = PlayerPrefs.GetInt("LaunchCount", 0) + 1;
		PlayerPrefs.SetInt("LaunchCount", launchCnt);
		PlayerPrefs.Save();
		Debug.Log("[Loader] Launch " + launchCnt);

		AdManager200.Instance.Init();
		// The notifications object is kept across scene loads before its Init runs.
		DontDestroyOnLoad(notifications.gameObject);
		notifications.Init();

		Application.LoadLevel("Menu");
		// Set straight after the Menu load is requested.
		loaderDone = true;
	}
}
