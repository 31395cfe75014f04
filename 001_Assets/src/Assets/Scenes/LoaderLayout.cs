/*
 * Builds the loader scene's parentless root objects: the Loader with its NotificationsManager, the
 * rater and thanks windows, the instant-video promo button and the video award popup. It then
 * registers an achievement prefab under "Prefabs/Achievement". MenuLayout reads that same path
 * with Resources.Load, so the two path strings must stay identical. Windows get their buttons
 * first and are deactivated afterwards.
 */
using MIVEFEN.Rater.Implementation;
using UnityEngine;

public static class LoaderLayout
{
	public static void Build()
	{
		Loader loader = Layout.Add<Loader>("Loader", null);
		loader.notifications = Layout.Add<NotificationsManager>("NotificationsManager", null);

		RaterObject rater = Layout.Add<RaterObject>("RaterObject", null);
		// The rater window is a child of RaterObject, and its three buttons call RateHigh, RateLow
		// and RateLater on the window.
		RaterWindow raterWindow = Layout.Add<RaterWindow>("RaterWindow", rater.transform);
		Layout.Act("RateHighButton", raterWindow.transform, raterWindow, "RateHigh");
		Layout.Act("RateLowButton", raterWindow.transform, raterWindow, "RateLow");
		Layout.Act("RateLaterButton", raterWindow.transform, raterWindow, "RateLater");
		// Hidden returns the deactivated object, so the field is set and the window hidden in one
		// step.
		rater.raterWindow = Layout.Hidden(raterWindow.gameObject);
		rater.thanksWindow = Layout.Text("ThanksWindow", rater.transform, "Thanks!");
		// The close button targets rater, not the thanks window, and calls HideThanksWindow.
		Layout.Act("CloseButton", rater.thanksWindow.transform, rater, "HideThanksWindow");
		Layout.Hidden(rater.thanksWindow);

		InstantVideo video = Layout.Add<InstantVideo>("InstantVideo", null);
		video.promoButton = Layout.Act("PromoButton", video.transform, video, "ShowVideoAction");

		VideoAwardPopup award = Layout.Add<VideoAwardPopup>("VideoAwardPopup", null);
		award.awardText = Layout.Label("AwardText", award.transform);
		Layout.Act("CloseButton", award.transform, award, "CloseAction");

		Resources.Register("Prefabs/Achievement", AchievementPrefab());
	}

	/// <summary>
	/// Builds the achievement template as a root object whose background, icon, labels, tick and
	/// close button are all children wired to AchievementPrefab's fields.
	/// </summary>
	static GameObject AchievementPrefab()
	{
		AchievementPrefab prefab = Layout.Add<AchievementPrefab>("Achievement", null);
		Transform t = prefab.transform;
		prefab.background = Layout.Quad("Background", t).GetComponent<MeshRenderer>();
		prefab.icon = Layout.Quad("Icon", t).GetComponent<MeshRenderer>();
		prefab.achievementName = Layout.Label("Name", t);
		prefab.description = Layout.Label("Description", t);
		prefab.tick = Layout.Quad("Tick", t);
		prefab.closeButton = Layout.Act("CloseButton", t, prefab, "Close");
		return prefab.gameObject;
	}
}
