/*
 * A button for one single-player challenge that shows its number within its mode and ignores
 * touches while the challenge is locked.
 */
using UnityEngine;

public class SPChallengePicker : MonoBehaviour
{
	public ChallengePane pane;
	public int challengeNum;
	public TextMesh number;
	public GameObject lockSign;

	public void Init()
	{
		// Shows a 1-based number within the mode; with, say, 10 challenges per mode, challengeNum
		// 12 shows 3.
		number.text = (challengeNum % Global.challengesInMode + 1).ToString();
		lockSign.SetActive(challengeNum > Global.unlockedChallenge);
	}

	void OnTouchDown()
	{
		// Challenges numbered above unlockedChallenge count as locked, matching the lock sign set
		// in Init.
		if (challengeNum > Global.unlockedChallenge)
		{
			Debug.Log("[Challenge] Challenge " + challengeNum + " is locked (unlocked up to " + Global.unlockedChallenge + ")");
			return;
		}

		Debug.Log("[Challenge] Picked challenge " + challengeNum);
		pane.ChallengePicked(challengeNum);
		// NextAction is scheduled through Invoke with zero delay, after ChallengePicked has been
		// given the number.
		pane.Invoke("NextAction", 0);
	}
}
