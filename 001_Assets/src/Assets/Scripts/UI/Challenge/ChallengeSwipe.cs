/*
 * Init plays the show animation on every card in challengeCards.
 */
using UnityEngine;

public class ChallengeSwipe : MonoBehaviour
{
	public ChallengeCard[] challengeCards;

	public void Init()
	{
		foreach (ChallengeCard card in challengeCards)
		{
			card.ShowCard();
		}
	}
}
