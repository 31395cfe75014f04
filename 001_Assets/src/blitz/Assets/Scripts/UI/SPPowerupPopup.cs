/*
 * Offers 3 extra balls (type 0) or 15 extra seconds (any other type) for 100 coins. Buying takes
 * the coins and applies the offer, while refusing finishes the match. Both paths set the time
 * scale to 1 and show the menu bar as the popup shrinks.
 */
using UnityEngine;

public class SPPowerupPopup : MonoBehaviour
{
	const int Price = 100;
	const int Balls = 3;
	const int Seconds = 15;

	public GameControllerChallenge control;
	public GameObject ballsOffer;
	public GameObject timeOffer;

	private int purchaseType;

	public void ShowPurchaseType(int type)
	{
		purchaseType = type;
		// Type 0 shows the balls offer and type 1 the time offer; BuyAction treats every non-zero
		// type as time.
		ballsOffer.SetActive(type == 0);
		timeOffer.SetActive(type == 1);
	}

	void BuyAction()
	{
		// With too few coins nothing changes and the popup stays open.
		if (Global.Currency < Price)
		{
			Debug.Log("[Powerup] Not enough coins: " + Global.Currency + " < " + Price);
			return;
		}

		Global.Currency -= Price;
		Hide();

		if (purchaseType == 0)
		{
			Debug.Log("[Powerup] Bought " + Balls + " balls");
			control.AddBalls(Balls);
			// The controller is marked ready to swipe only after the balls are added.
			control.isReadyForSwipe = true;
		}
		else
		{
			Debug.Log("[Powerup] Bought " + Seconds + " seconds");
			control.AddTime(Seconds);
		}
	}

	void RefuseAction()
	{
		Debug.Log("[Powerup] Refused");
		Hide();
		control.FinishMatch();
	}

	void Hide()
	{
		Time.timeScale = 1;
		control.ui.menuBar.SetActive(true);
		// The shrink runs on real time, because ignoretimescale is set.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
	}
}
