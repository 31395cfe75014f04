/*
 * A singleton that shows the rewarded-video promo button only while both canShow and hasAd are
 * true. When RewardedVideoShown is called, it adds award coins (30 by default) and opens the award
 * popup.
 */
using UnityEngine;

public class InstantVideo : MonoBehaviour
{
	public static InstantVideo instance;

	public GameObject promoButton;
	public int award = 30;

	bool canShow;
	bool hasAd;

	void Awake()
	{
		// The last instance to wake replaces any earlier one, and the static methods use that
		// instance, so one must have woken first.
		instance = this;
		DontDestroyOnLoad(gameObject);
		// Both flags start false, so the button starts hidden.
		Refresh();
	}

	public static void CanShowPromo(bool canShow)
	{
		instance.SetCanShow(canShow);
	}

	public static void RewardedVideoShown()
	{
		Debug.Log("[InstantVideo] Award " + instance.award);
		// Adds the coins before opening the popup; the popup call needs a VideoAwardPopup to have
		// woken.
		Global.Currency += instance.award;
		VideoAwardPopup.instance.Show(instance.award);
	}

	public void SetCanShow(bool canShow)
	{
		this.canShow = canShow;
		Refresh();
	}

	public void SetHasAd(bool hasAd)
	{
		this.hasAd = hasAd;
		Refresh();
	}

	void Refresh()
	{
		promoButton.SetActive(canShow && hasAd);
	}

	void ShowVideoAction()
	{
		AdManager200.ShowRewardedVideo();
	}
}
