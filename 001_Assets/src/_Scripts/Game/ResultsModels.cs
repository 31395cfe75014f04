/*
 * Shows the won or the lost results models, exactly one of them after Enable. Disable hides them
 * all, including the opponent-left notice.
 */
using UnityEngine;

public class ResultsModels : MonoBehaviour
{
	public GameObject wonModels;
	public GameObject lostModels;
	public GameObject opponentLeftNotice;

	public void Enable(bool won)
	{
		Debug.Log("[ResultsModels] " + (won ? "Won" : "Lost"));
		wonModels.SetActive(won);
		// Enable leaves the opponent-left notice as it is.
		lostModels.SetActive(!won);
	}

	public void Disable()
	{
		wonModels.SetActive(false);
		lostModels.SetActive(false);
		opponentLeftNotice.SetActive(false);
	}

	public void ShowOpponentLeftNotice()
	{
		opponentLeftNotice.SetActive(true);
	}
}
