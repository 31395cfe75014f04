/*
 * Shows a short text for a shot result and hides it after showTime seconds; a new Play restarts
 * the timer.
 */
using UnityEngine;

public class ShotResultPopup : MonoBehaviour
{
	public TextMesh resultText;
	public float showTime = 1.2f;

	public void Play(ShotResult result, bool isKeeper)
	{
		Debug.Log("[ShotResult] " + result + (isKeeper ? " (keeper)" : " (shooter)"));
		resultText.text = ResultText(result, isKeeper);
		resultText.gameObject.SetActive(true);
		// The pending Hide is cancelled, so a quick second result still stays up for its full
		// showTime.
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	void Hide()
	{
		resultText.gameObject.SetActive(false);
	}

	string ResultText(ShotResult result, bool isKeeper)
	{
		switch (result)
		{
			case ShotResult.Goal:
				return "GOAL!";
			case ShotResult.Save:
				// The save text depends on the side: the keeper sees praise and the shooter sees
				// "SAVED!".
				return isKeeper ? "GREAT SAVE!" : "SAVED!";
			case ShotResult.TryAgain:
				return "TRY AGAIN";
			case ShotResult.TieBreaker:
				return "TIE BREAKER!";
			// Miss, Gate, TimedOut and InProgress all end up here.
			default:
				return "MISSED!";
		}
	}
}
