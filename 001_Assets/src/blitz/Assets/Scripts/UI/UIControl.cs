/*
 * Holds the penalty match's UI objects and switches them on behalf of GameControllerPenalty. Init
 * sets the nations and which buttons and overlays show for the match type. TurnResult,
 * StartExtraRound and ShowMatchResults update the status balls and the results pane. The menu
 * actions pause, resume, restart, swap roles or leave through the controller. Opening the menu
 * disables the SwipeController and pauses the game; hiding, restarting and swapping turn swiping
 * back on.
 */
using UnityEngine;

public class UIControl : MonoBehaviour
{
	public GameControllerPenalty control;
	public LoaderScene loaderScene;

	public SwipeController swipeControl;
	public MatchStatus matchStatus;
	public ResultPane resultsPane;
	public PowerIndicator powerIndicator;
	public ShotResultPopup shotResultPopup;
	public Slider slider;
	public BetsPopup betsPopup;

	public GameObject swipeCanvas;
	public GameObject menu;
	public GameObject restartButton;
	public GameObject swapRolesButton;
	public GameObject challengePrompt;
	public GameObject waitingForOpponentOverlay;
	public GameObject loadingOverlay;
	public GameObject opponentForfeitedOverlay;
	public GameObject youForfeitedOverlay;
	public TextMesh timeoutText;

	public void Init(MatchInfo matchInfo)
	{
		matchStatus.SetNations(matchInfo.player, matchInfo.opponent);
		powerIndicator.Init();

		// Restart shows outside multiplayer and swap roles only in training; a multiplayer match
		// opens with the waiting-for-opponent overlay up.
		restartButton.SetActive(!matchInfo.isMP);
		swapRolesButton.SetActive(matchInfo.isTraining);
		ToggleWaitingForOpponent(matchInfo.isMP);

		Debug.Log("[UI] Init " + matchInfo.gameMode);
	}

	public void Reset()
	{
		resultsPane.Hide();
		matchStatus.ClearBalls();
		Toggle(false);
	}

	public void Toggle(bool on)
	{
		powerIndicator.Hide();
		matchStatus.gameObject.SetActive(on);
		swipeCanvas.SetActive(on);
	}

	public void TurnResult(bool isPlayer, int round, bool goal)
	{
		// round is zero-based, so round 0 logs as round 1.
		Debug.Log("[UI] Turn: " + (isPlayer ? "player" : "opponent") + " round " + (round + 1) + (goal ? " goal" : " no goal"));
		powerIndicator.Hide();
		matchStatus.SetBall(isPlayer, round, goal);
	}

	public void StartExtraRound()
	{
		Debug.Log("[UI] Extra round");
		matchStatus.ClearBalls();
	}

	public void ShowMatchResults(MatchInfo matchInfo, bool showPlayAgain)
	{
		Debug.Log("[UI] Results: " + matchInfo.playerGoals + "-" + matchInfo.opponentGoals);
		Toggle(false);
		resultsPane.ShowResults(matchInfo, showPlayAgain);
	}

	public void ShowYouForfeited()
	{
		youForfeitedOverlay.SetActive(true);
	}

	public void ToggleWaitingForOpponent(bool on)
	{
		waitingForOpponentOverlay.SetActive(on);
	}

	public void ToggleLoading(bool on)
	{
		loadingOverlay.SetActive(on);
	}

	public void TimeoutTick(int secondsLeft)
	{
		timeoutText.text = secondsLeft.ToString();
		timeoutText.gameObject.SetActive(true);
	}

	public void TimeoutHide()
	{
		timeoutText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Works as a toggle, so a second press hides the menu and resumes. With the opponent-forfeited
	/// overlay up, the press leaves the match instead of opening the menu; in both of those cases
	/// the bets popup is hidden first.
	/// </summary>
	public void ShowMenuAction()
	{
		if (menu.activeSelf)
		{
			HideMenuAction();
		}
		else
		{
			betsPopup.Hide();

			if (opponentForfeitedOverlay.activeSelf)
			{
				control.LeaveMatch();
			}
			else
			{
				Debug.Log("[UI] Menu");
				menu.SetActive(true);
				swipeControl.enabled = false;
				control.Pause();
			}
		}
	}

	public void HideMenuAction()
	{
		Debug.Log("[UI] Resume");
		menu.SetActive(false);
		swipeControl.enabled = true;
		control.Resume();
	}

	void RestartMatchAction()
	{
		Debug.Log("[UI] Restart");
		menu.SetActive(false);
		swipeControl.enabled = true;
		// The controller resets before RestartMatch runs, after the menu and swiping have been
		// restored.
		control.Reset();
		control.RestartMatch();
	}

	void SwapRolesAction()
	{
		Debug.Log("[UI] Swap roles");
		menu.SetActive(false);
		swipeControl.enabled = true;
		control.SwapRolesAndRestart();
	}

	void QuitToMainAction()
	{
		Debug.Log("[UI] Quit to menu");
		// Leaving is handed to AdManager200.CameBackFromGame as a callback instead of being called
		// here, while the menu closes and the loader shows at once; swiping stays disabled.
		AdManager200.CameBackFromGame(QuitToMainActionOrg);
		menu.SetActive(false);
		loaderScene.Show();
	}

	void QuitToMainActionOrg()
	{
		control.LeaveMatch();
	}

	void LeaveGameAction()
	{
		control.LeaveMatch();
	}

	void MPChallengeAccept()
	{
		control.MPChallengeAccepted();
		challengePrompt.SetActive(false);
	}

	void MPChallengeReject()
	{
		control.MPChallengeRejected();
		challengePrompt.SetActive(false);
	}
}
