/*
 * Slides a bet status panel into view to report a bet as accepted or rejected, or to settle it
 * after the match against Global.Currency. Each message moves the panel to locPosition and
 * schedules Hide, which drops it back to hiddenLocPosition, 1.2 units lower.
 */
using UnityEngine;

public class BetsPopup : MonoBehaviour {

	public TextMesh betValue;
	public TextMesh isAccepted;
	public GameObject betTitle;

	private Vector3 locPosition = new Vector3(-2.0f, -0.8f, 2.0f);
	private Vector3 hiddenLocPosition= new Vector3(-2.0f, -2.0f, 2.0f);

	public void BetAccepted(int bet)
	{
		betValue.gameObject.SetActive(true);
		betTitle.SetActive(true);
		isAccepted.text = "Bet accepted";
		betValue.text = bet.ToString();
		iTween.MoveTo(gameObject, iTween.Hash("position", locPosition, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true)); 
		Invoke("Hide", 5.0f);
	}

	public void BetRejected()
	{
		isAccepted.text = "Bet rejected";
		betValue.gameObject.SetActive(false);
		betTitle.SetActive(false);
		iTween.MoveTo(gameObject, iTween.Hash("position", locPosition, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
		// A rejection hides the amount and its title and stays 2 s instead of 5 s.
		Invoke("Hide", 2.0f);
	}

	public void Hide()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", hiddenLocPosition, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
	}

	public void BetWon()
	{
		if(Global.isBetAccepted)
		{  
			betValue.gameObject.SetActive(true);
			betTitle.SetActive(true);
			isAccepted.text = "You won!";
			// The settled amount is the smaller bet: with myBetValue 50 and opponentBetValue 30,
			// 30 is shown and added. Equal bets take the opponent's value, the same number.
			if(Global.myBetValue < Global.opponentBetValue)
			{
				betValue.text = Global.myBetValue.ToString();
				Global.Currency += Global.myBetValue;
			}
			else
			{
				betValue.text = Global.opponentBetValue.ToString();
				Global.Currency += Global.opponentBetValue;
			}
			iTween.MoveTo(gameObject, iTween.Hash("position", locPosition, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
			Invoke("Hide", 5.0f);
		}
	}

	public void BetLost()
	{ 
		// Mirrors BetWon but subtracts the smaller bet; nothing shows or changes unless the bet
		// was accepted.
		if(Global.isBetAccepted)
		{ 
			betValue.gameObject.SetActive(true);
			betTitle.SetActive(true);
			isAccepted.text = "You lost!";

			if(Global.myBetValue < Global.opponentBetValue)
			{
				betValue.text = Global.myBetValue.ToString();
				Global.Currency -= Global.myBetValue;
			}
			else
			{
				betValue.text = Global.opponentBetValue.ToString();
				Global.Currency -= Global.opponentBetValue;
			}
			iTween.MoveTo(gameObject, iTween.Hash("position", locPosition, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
			Invoke("Hide", 5.0f);
		}
	}
}
