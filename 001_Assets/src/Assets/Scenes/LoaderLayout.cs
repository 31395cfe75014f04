using MIVEFEN.Rater.Implementation;
using UnityEngine;

public static class LoaderLayout
{
	public static void Build()
	{
		Loader loader = Layout.Add<Loader>("Loader", null);
		loader.notifications = Layout.Add<NotificationsManager>("NotificationsManager", null);

		RaterObject rater = Layout.Add<RaterObject>("RaterObject", null);
		RaterWindow raterWindow = Layout.Add<RaterWindow>("RaterWindow", rater.transform);
		Act("RateHighButton", raterWindow.transform, raterWindow, "RateHigh");
		Act("RateLowButton", raterWindow.transform, raterWindow, "RateLow");
		Act("RateLaterButton", raterWindow.transform, raterWindow, "RateLater");
		rater.raterWindow = Hidden(raterWindow.gameObject);
		rater.thanksWindow = Layout.Text("ThanksWindow", rater.transform, "Thanks!");
		Act("CloseButton", rater.thanksWindow.transform, rater, "HideThanksWindow");
		Hidden(rater.thanksWindow);

		InstantVideo video = Layout.Add<InstantVideo>("InstantVideo", null);
		video.promoButton = Act("PromoButton", video.transform, video, "ShowVideoAction");

		VideoAwardPopup award = Layout.Add<VideoAwardPopup>("VideoAwardPopup", null);
		award.awardText = Layout.Text("AwardText", award.transform).GetComponent<TextMesh>();
		Act("CloseButton", award.transform, award, "CloseAction");

		Resources.Register("Prefabs/Achievement", AchievementPrefab());
	}

	static GameObject Act(string name, Transform parent, MonoBehaviour control, string method)
	{
		Button button = Layout.Button<Button>(name, parent);
		button.control = control;
		button.methodToCall = method;
		return button.gameObject;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject AchievementPrefab()
	{
		AchievementPrefab prefab = Layout.Add<AchievementPrefab>("Achievement", null);
		Transform t = prefab.transform;
		prefab.background = Layout.Quad("Background", t).GetComponent<MeshRenderer>();
		prefab.icon = Layout.Quad("Icon", t).GetComponent<MeshRenderer>();
		prefab.achievementName = Layout.Text("Name", t).GetComponent<TextMesh>();
		prefab.description = Layout.Text("Description", t).GetComponent<TextMesh>();
		prefab.tick = Layout.Quad("Tick", t);
		prefab.closeButton = Act("CloseButton", t, prefab, "Close");
		return prefab.gameObject;
	}
}
