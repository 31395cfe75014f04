/*
 * Runs the pre-match betting panel. ShowChallenge pops up an accept or reject prompt unless
 * disableChallenge is set, and accepting sets Global.isBetAccepted and opens the panel. BetChoosen
 * stores the shown stake in Global.myBetValue, hides everything at once and has the NationPickPane
 * run NextAction.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BetsController : MonoBehaviour {

	public GameObject background;
	public GameObject button;
	public GameObject betsChallenge;
	public NationPickPane control;

	public TextMesh maxValue;
	public TextMesh currentValue;
	public bool disableChallenge;

	public GameObject[] fadeIn;

	public void Show()
	{ 
		StartCoroutine(ShowBets());
	}

	public void Hide()
	{
		if(gameObject.activeSelf)
			StartCoroutine(HideBets());
	}

	public void ShowChallenge()
	{ 
		if(!disableChallenge)
		{
			Debug.Log("[BETS] Show Challenge");
			betsChallenge.transform.localScale = Vector3.zero;
			betsChallenge.SetActive(true);
			iTween.ScaleTo(betsChallenge, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}

	private void ChallengeAccepted()
	{
		Global.isBetAccepted = true;
		iTween.ScaleTo(betsChallenge, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
		StartCoroutine(ShowBets());
	}

	private void ChallengeRejected()
	{
		iTween.ScaleTo(betsChallenge, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	private void BetChoosen()
	{
		Debug.Log("[BETS] Bet Choosen");
		// Parses the text BetsSlider writes, so the stake is 0 when the slider was never dragged.
		Global.myBetValue = int.Parse(currentValue.text);
		foreach(GameObject go in fadeIn)
		{
			iTween.FadeTo(go, iTween.Hash("alpha", 0f, "time", 0f, "easetype", iTween.EaseType.linear));
		}
		iTween.ScaleTo(background, iTween.Hash("scale", Vector3.zero, "time", 0.0f, "easetype", iTween.EaseType.linear)); 
		background.SetActive(false);
		betsChallenge.SetActive(false); 
		control.Invoke("NextAction", 0.0f);
	}

	/// <summary>
	/// Setting disableChallenge first stops any further challenge prompt once the panel opens. The
	/// maximum shows the player's currency, and the fadeIn objects appear only after the one-second
	/// grow.
	/// </summary>
	private IEnumerator ShowBets()
	{ 
		disableChallenge = true;
		maxValue.text = Global.Currency.ToString();
		currentValue.text = "0";
		background.SetActive(true);
		betsChallenge.SetActive(false);
		iTween.ScaleTo(background, iTween.Hash("scale", new Vector3(150, 90, 3), "time", 1.0f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.0f);
		foreach(GameObject go in fadeIn)
		{
			iTween.FadeTo(go, iTween.Hash("alpha", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Fades the contents for 0.5 s, then shrinks the background for 1 s before deactivating it and
	/// the prompt.
	/// </summary>
	private IEnumerator HideBets()
	{
		foreach(GameObject go in fadeIn)
		{
			iTween.FadeTo(go, iTween.Hash("alpha", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}

		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(background, iTween.Hash("scale", Vector3.zero, "time", 1.0f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.0f);
		background.SetActive(false);
		betsChallenge.SetActive(false);
	}
}
