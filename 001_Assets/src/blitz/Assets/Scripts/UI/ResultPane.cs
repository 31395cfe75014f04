/*
 * Fills and shows the end-of-match pane from MatchInfo with goals, names and a win or lose line,
 * and shows or hides the play-again button on request. Hide also hides the coins award.
 */
using UnityEngine;

public class ResultPane : MonoBehaviour
{
	public TextMesh goalsPlayer;
	public TextMesh goalsOpponent;
	public TextMesh playerName;
	public TextMesh opponentName;
	public TextMesh result;
	public GameObject playAgain;

	public CoinsAward coinsAward;

	public void ShowResults(MatchInfo matchInfo, bool showPlayAgain)
	{
		gameObject.SetActive(true);

		goalsPlayer.text = matchInfo.playerGoals.ToString();
		goalsOpponent.text = matchInfo.opponentGoals.ToString();
		playerName.text = matchInfo.player.name;
		opponentName.text = matchInfo.opponent.name;
		// Any result where HasPlayerWon is false reads "You lose!".
		result.text = matchInfo.HasPlayerWon() ? "You win!" : "You lose!";

		TogglePlayAgain(showPlayAgain);
	}

	public void TogglePlayAgain(bool on)
	{
		playAgain.SetActive(on);
	}

	public void Hide()
	{
		coinsAward.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
}
