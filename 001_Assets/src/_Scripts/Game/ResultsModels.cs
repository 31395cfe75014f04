using UnityEngine;

public class ResultsModels : MonoBehaviour
{
	public GameObject wonModels;
	public GameObject lostModels;
	public GameObject opponentLeftNotice;
	public Animator animator;

	public void Enable(bool won)
	{
		Debug.Log("[ResultsModels] " + (won ? "Won" : "Lost"));
		wonModels.SetActive(won);
		lostModels.SetActive(!won);
		if (animator != null)
		{
			animator.SetBool("Won", won);
			animator.SetBool("Lost", !won);
		}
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
