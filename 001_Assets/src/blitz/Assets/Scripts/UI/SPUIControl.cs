/*
 * Runs the in-match HUD for challenge and multiplayer games. It sets up the screen for the match
 * type, counts down the clock and toggles the pause menu through Time.timeScale. It also shows
 * results, trophies and popups, and moves on to the next challenge or back to the main menu. The
 * clock's state lives in the displayed "m:ss" text: SetupTimer writes it from the minutes and
 * seconds fields, and TimeCount reads it back, ticks it and schedules itself every second until it
 * reaches zero.
 */
using UnityEngine;
using System.Collections;

public class SPUIControl : MonoBehaviour
{
    public GameControllerChallenge control;
    public LevelController levelController;
    /// <summary>
    /// Starting clock values used by SetupTimer; the restart and next-challenge actions set them
    /// back to 1:00.
    /// </summary>
    public int minutes;
    public int seconds;


    public GameObject trophy;
    public GameObject waitingForOpponentOverlay;
    public GameObject opponentForfeitedOverlay;
    public GameObject youForfeitedOverlay;
    public GameObject loadingOverlay;
    public GameObject menu;
    public GameObject menuBar;
    public GameObject swipeCanvas;
    public GameObject MPMatchStatus;


    public Material[] trophyMats;
    public TextMesh scoreLeaderboard;
    public TextMesh minionLeaderboard;
    public TextMesh timeControl;
    public TextMesh ballsLeftText;
	public TextMesh ballsRightText;
    public SwipeController swipeControl;
	public SPMatchStatus matchStatus;
    public SPResultPane resultsPane;
    public PowerIndicator powerIndicator;
	public ShotResultPopup shotResultPopup;
	public GameObject challengePrompt;
	public TextMesh challengePromptName;

    public Material[] fontTime;

    public GameObject restartButton;
    public GameObject backToMenu;
    public SPChallengePopup popup;
    public SPPowerupPopup powerupPopup;

    private Hashtable shareDialogParams;

    public bool opponentLeftMatch = false;

    public BetsPopup betsPopup;

    public GameObject[] ballsOnly;
    public GameObject[] timeOnly;
    public GameObject[] biases;
    public GameObject timeIcon;

    public LoaderScene loaderScene;

    /// <summary>
    /// Sets up the HUD for the match type. Multiplayer hides the next-challenge and restart
    /// buttons. Single player shows next challenge and restart and hides the right half of the
    /// match status.
    /// </summary>
    public void Init(MatchInfo matchInfo)
    {
        matchStatus.SetNations(matchInfo.player, matchInfo.opponent);
        powerIndicator.Init();

		matchStatus.gameObject.SetActive(false);

        if (matchInfo.isMP)
        {
            resultsPane.nextChallenge.gameObject.SetActive(false);
			resultsPane.MPPlayAgain.gameObject.SetActive(false);
            restartButton.SetActive(false);
        }
        else
        {
            resultsPane.nextChallenge.gameObject.SetActive(true);
			resultsPane.MPPlayAgain.gameObject.SetActive(false);
			restartButton.SetActive(true);
            matchStatus.right.gameObject.SetActive(false);
        }


        shareDialogParams = new Hashtable();

        Debug.Log("[SPUIC] Init");
    }

    void OnDestroy()
    {
        Debug.Log("[SPUIC] Destroy");


    }

    public void ShowYouForfeited()
    {
        youForfeitedOverlay.SetActive(true);
    }


    private void DataTerminated()
    {
        opponentLeftMatch = true;
    }


    /// <summary>
    /// Hides the live HUD through Toggle(false), then shows the single-player results panel.
    /// </summary>
    public void ShowMatchResults(MatchInfo matchInfo, int score)
    {
        Toggle(false);
        
			MPMatchStatus.SetActive(false);
        resultsPane.ShowResults(matchInfo, score);
    }

    public void ShowMPMatchResult(MatchInfo matchInfo, int score, int opponentScore, bool isHost)
	{
		Toggle(false);
		
		MPMatchStatus.SetActive(false);
		// FindChild looks up direct children, so menuBar must have children named exactly "Main"
		// and "Restart" for this not to throw.
		menuBar.transform.FindChild("Main").gameObject.SetActive(false);
		menuBar.transform.FindChild("Restart").gameObject.SetActive(false);

		resultsPane.MultiplayerResult(matchInfo, score, opponentScore, isHost);
        trophy.SetActive(false);

    }

	/// <summary>
	/// Shows or hides the match status, swipe area and multiplayer status together. The power
	/// indicator is hidden whichever way the flag is set.
	/// </summary>
	public void Toggle(bool on)
    {
        powerIndicator.Hide();
        matchStatus.gameObject.SetActive(on);
		swipeCanvas.SetActive(on);
		MPMatchStatus.SetActive(on);

    }

    /// <summary>
    /// In timed modes it writes minutes and seconds as "m:ss" and refreshes both score labels; in
    /// other modes the clock is blanked. The IsInvoking check keeps a repeated call from starting a
    /// second countdown chain.
    /// </summary>
    public void SetupTimer()
    {

        if (control.levelController.currentLevelMode == LevelMode.BallsAndTimeMode || control.levelController.currentLevelMode == LevelMode.OnlyTimeMode)
        {

            // Values above 9 print as-is, and 0 to 9 get a leading zero, so 1 minute 5 seconds
            // shows "1:05".
            if (seconds > 9)
                timeControl.text = minutes.ToString() + ":" + seconds.ToString();

            else
                timeControl.text = minutes.ToString() + ":0" + seconds.ToString();
            scoreLeaderboard.text = control.Score.ToString();
            minionLeaderboard.text = control.MinionScore.ToString();

        }
        else
        {
            timeControl.text = string.Empty;
        }

        if (!IsInvoking("TimeCount"))
            Invoke("TimeCount", 1);

    }

    public void Reset()
    {
        powerIndicator.Hide();
		resultsPane.gameObject.SetActive(false);
        scoreLeaderboard.text = "0";

        if (control.IsMp())
        {
            minionLeaderboard.text = "0";
        }

        // Cancels any pending tick so the countdown stops until SetupTimer starts it again.
        CancelInvoke("TimeCount");
        Toggle(false);

    }

    public void ToggleWaitingForOpponent(bool on)
    {
        waitingForOpponentOverlay.SetActive(on);
    }

    public void ToggleLoading(bool on)
    {
        loadingOverlay.SetActive(on);
    }

    public void SetScore(int amount)
    {
        scoreLeaderboard.text = amount.ToString();
    }

    public void SetMinionScore(int amount)
    {
        minionLeaderboard.text = amount.ToString();
    }

    void QuitToMainAction()
    {
        // AdManager200.CameBackFromGame is handed QuitToMainActionOrg as a callback, which leaves
        // the match, while the menu closes and the loader is shown.
        AdManager200.CameBackFromGame(QuitToMainActionOrg);
        menu.SetActive(false);
        loaderScene.Show();
    }

    void QuitToMainActionOrg()
    {
        control.LeaveMatch();
    }

    /// <summary>
    /// Acts as a toggle. When the opponent-forfeited overlay is up, it leaves the match directly;
    /// otherwise it opens the menu and pauses play.
    /// </summary>
    public void ShowMenuAction()
    {
        if (menu.activeInHierarchy)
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
                menu.SetActive(true);
                // A time scale of 0 freezes scaled time, including the Invoke-driven countdown,
                // and swiping is turned off. HideMenuAction undoes both.
                Time.timeScale = 0;
                control.isReadyForSwipe = false;
            }
        }
    }

    public void HideMenuAction()
    {
        menu.SetActive(false);
        Time.timeScale = 1;
        control.isReadyForSwipe = true;
    }

    /// <summary>
    /// Single player stops the control's pending FinishMatch, flags the restart as coming from the
    /// UI, resets the ball and restarts. Multiplayer clears both bets, marks the player ready and
    /// starts a new turn. The countdown chain is cancelled in both cases.
    /// </summary>
    void RestartMatchAction()
    {
        CancelInvoke("TimeCount");
        minutes = 1;
        seconds = 0;

        if (!control.IsMp())
        {
            
            control.CancelInvoke("FinishMatch");
            control.restartFromUI = true;
            control.ball.Reset();
            control.RestartMatch();
        }
        else
        {
            Global.myBetValue = 0;
            Global.opponentBetValue = 0;
            control.isPlayerReady = true;
            control.InitTurn();
            StopCoroutine("ChangeTimescaleToRealtime");
            CancelInvoke("LaunchRandomBall");
        }
        CancelInvoke("TimeCount");
        
    }

    void NextMatchAction()
    {
        NextMatchActionOrg();
    }

    void NextMatchActionOrg()
    {
        Debug.Log("Global.matchInfo.challengeNum = " + Global.matchInfo.challengeNum);

        // Compares the current mode with the next challenge's mode. A change of mode loads a
        // different stadium scene, while the same mode restarts in place.
        if (levelController.currentLevelMode != LevelController.Levels[Global.matchInfo.challengeNum + 1].levelMode)
        {
            // There are 3 * challengesInMode challenges in all. When the next index would reach
            // that count, the player goes back to the main menu instead.
            if (Global.matchInfo.challengeNum + 1 >= 3 * Global.challengesInMode)
            {
                QuitToMainActionOrg();
            }
            else
            {
                Global.matchInfo.challengeNum++;

                int chNum = Global.matchInfo.challengeNum;

                // The new mode picks the stadium: balls-limit uses 2, time-only uses 0 and
                // balls-and-time uses 1.
                if (LevelController.Levels[chNum].levelMode == LevelMode.BallsLimitMode)
                {
                    Global.matchInfo.stadiumNum = 2;
                }
                else if (LevelController.Levels[chNum].levelMode == LevelMode.OnlyTimeMode) {
                    Global.matchInfo.stadiumNum = 0;
                }
                else if (LevelController.Levels[chNum].levelMode == LevelMode.BallsAndTimeMode)
                {
                    Global.matchInfo.stadiumNum = 1;
                }

                // The scene name is the stadium number plus one, padded to two digits, so
                // stadiumNum 2 loads "Stadium03".
                Application.LoadLevel(string.Format("Stadium{0:00}", Global.matchInfo.stadiumNum + 1));
            }
        }
        else
        {
            if (Global.matchInfo.challengeNum + 1 >= 3 * Global.challengesInMode)
            {
                QuitToMainActionOrg();
            }
            else
            {
                Global.matchInfo.challengeNum++;
                minutes = 1;
                seconds = 0;
                control.RestartMatch();
            }
        }
    }

    void LeaveGameAction()
    {
        control.LeaveMatch();
    }


    /// <summary>
    /// Shows a given time directly. Any value from 0 to 9 seconds also switches to the fontTime[1]
    /// material, whatever the minutes.
    /// </summary>
    public void SetTimer(int minutes, int seconds)
    {

        if (seconds > 9)
            timeControl.text = minutes.ToString() + ":" + seconds.ToString();

        else
        {
            timeControl.GetComponent<Renderer>().material = fontTime[1];
            timeControl.text = minutes.ToString() + ":0" + seconds.ToString();
        }
    }

    /// <summary>
    /// One countdown tick. It returns early when another call is already scheduled, so a direct
    /// call cannot start a second chain. It depends on timeControl holding "m:ss" as written by
    /// SetupTimer or SetTimer.
    /// </summary>
    public void TimeCount()
    {
        if (IsInvoking("TimeCount"))
            return;

        if (control.levelController.currentLevelMode == LevelMode.BallsAndTimeMode
            || control.levelController.currentLevelMode == LevelMode.OnlyTimeMode)
        {
            // The clock's state is read back from the displayed text rather than from the minutes
            // and seconds fields, which this local variable hides.
            int minutes = int.Parse(timeControl.text.Split(':')[0]);
            int seconds = int.Parse(timeControl.text.Split(':')[1]);
            if (seconds > 0)
            {
                seconds--;

                if (seconds > 9)
                    timeControl.text = minutes.ToString() + ":" + seconds.ToString();
                else
                {
                    if (minutes == 0)
                    {
                        // In the final ten seconds of the last minute the clock pulses and turns
                        // to the fontTime[1] material; for example, "0:10" ticks to "0:09" with
                        // the pulse.
                        iTween.ScaleFrom(timeControl.transform.parent.gameObject, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.9f, "easetype", iTween.EaseType.linear));
                        timeControl.GetComponent<Renderer>().material = fontTime[1];
                    }
                    else
                        timeControl.GetComponent<Renderer>().material = fontTime[0];

                    timeControl.text = minutes.ToString() + ":0" + seconds.ToString();
                }

                Invoke("TimeCount", 1f);
            }
            else if (minutes > 0)
            {
                // Rolls over a minute: "1:00" becomes "0:59", and the next tick is scheduled.
                minutes--;
                seconds = 59;
                timeControl.text = minutes.ToString() + ":" + seconds.ToString();
                Invoke("TimeCount", 1);
            }
            else
            {
                // At 0:00 no new tick is scheduled. In single player, a score below the copper
                // threshold with at least 100 currency opens the powerup popup; otherwise the
                // match finishes.
                if (!control.IsMp())
                {
					Debug.Log("[UI] Check and Show popup");
                    if (control.Score < control.levelController.currentCopper && Global.Currency >= 100)
                        ShowPowerupPopup(1); //Shot
                    else
                        control.FinishMatch();
                }
                else
                {
                    // In multiplayer a tie adds 15 seconds, and any other score ends the match.
                    if (control.Score == control.MinionScore)
                    {
                        control.AddTime(15);
                    }
                    else
                    {
                        control.FinishMatch();
                    }
                }

            }
        }
        else
        {
            timeControl.text = string.Empty;
        }

    }

    public void SetBallsLeft(int amount)
    {
        // The same text goes to both the left and right labels.
        ballsLeftText.text = "Balls left: " + amount.ToString();
		ballsRightText.text = "Balls left: " + amount.ToString();
    }

    public void HideBallsLeft()
    {
        ballsLeftText.text = string.Empty;
		ballsRightText.text = string.Empty;
    }

    public void HideNextButton()
    {
        resultsPane.nextChallenge.SetActive(false);
		resultsPane.MPPlayAgain.SetActive(false);
    }

    public void ShowNextButton()
    {
        menuBar.SetActive(true);
        // The highlight's parent is nextChallenge itself, so this activates the next-challenge
        // button.
        GameObject highlight = resultsPane.nextChallenge.transform.GetChild(0).gameObject;
        highlight.transform.parent.gameObject.SetActive(true);
    }

	public void ShowChallengePrompt(string challengerName)
	{
		challengePromptName.text = challengerName;
		challengePrompt.SetActive(true);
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

    void OpenShare()
    {
        Debug.Log("RAWR");
    }

    void ShareOpened(string message)
    {
        Debug.Log("[Gree] Share opened: " + message);
    }

    void ShareClosed(string message)
    {
        Debug.Log("[Gree] Share closed: " + message);
    }


    public void ShowTrophy(int num)
    {
        trophy.SetActive(true);

        // Indexes 0, 1 and 2 choose a trophy material; any other value hides the trophy.
        if (num == 0)
            trophy.GetComponent<Renderer>().material = trophyMats[0];
        else if (num == 1)
            trophy.GetComponent<Renderer>().material = trophyMats[1];
        else if (num == 2)
            trophy.GetComponent<Renderer>().material = trophyMats[2];
        else
            trophy.SetActive(false);
    }

    /// <summary>
    /// Opens the pre-match popup for the level's mode and grows it to (2.5, 1.5, 1) over 0.5 s
    /// while hiding the menu bar.
    /// </summary>
    public void ShowPopup()
    {
        popup.gameObject.SetActive(true);
        menuBar.SetActive(false);
        iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", new Vector3(2.5f,1.5f,1f), "time", 0.5f, "easetype", iTween.EaseType.linear));

        if (levelController.currentLevelMode == LevelMode.BallsLimitMode
            || levelController.currentLevelMode == LevelMode.BallsAndTimeMode)
        {
            foreach (GameObject o in ballsOnly)
            {
                o.SetActive(true);
            }
            foreach (GameObject o in timeOnly)
            {
                o.SetActive(false);
            }
            popup.SetTitle("balls limit", levelController.LevelNumber);
            popup.HideBadges();
            
            // The score bands split (balls - shields + 1) into thirds. For example, 10 balls and 4
            // shields give a step of 7/3 ≈ 2.33, so the bands are 0–1, 2–3 and 4–6.
            float step = (levelController.BallsInLevel()-levelController.ShieldsInLevel()+1) / 3f;
            popup.SetBias(0, Mathf.FloorToInt(step-1), Mathf.FloorToInt(step), Mathf.FloorToInt(2*step-1), Mathf.FloorToInt(2*step), Mathf.FloorToInt(3*step-1));
        }
        else if (levelController.currentLevelMode == LevelMode.OnlyTimeMode)
        {
            popup.SetTitle("time limit", levelController.LevelNumber);
            popup.ShowBadges();
            // Time-only levels show the level's copper, silver and gold thresholds and badges,
            // with each bias object moved to a fixed local position.
            popup.SetBias(levelController.currentCopper, levelController.currentSilver, levelController.currentGold);
            timeIcon.SetActive(true);

            foreach (GameObject o in ballsOnly)
            {
                o.SetActive(false);
            }
            foreach (GameObject o in timeOnly)
            {
                o.SetActive(true);
            }
            foreach (GameObject b in biases)
            {
                b.transform.localPosition = new Vector3(0.032f, -0.034f, -0.045f);
            }
        }
    }

    /// <summary>
    /// Closing the popup cancels any pending tick, shrinks the popup to zero, brings the menu bar
    /// back and starts the match.
    /// </summary>
    public void HidePopup()
    {
        CancelInvoke("TimeCount");
        iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
        menuBar.SetActive(true);
        control.StartMatch();
    }

    public void ShowPowerupPopup(int purchaseType)
    {
        Debug.Log("[POWERUP] SHOW POPUP");
        menuBar.SetActive(false);
        
        powerupPopup.ShowPurchaseType(purchaseType);

        // Play pauses while the popup is up. "ignoretimescale" lets the scale tween run even
        // though Time.timeScale is 0.
        Time.timeScale = 0;

        iTween.ScaleTo(powerupPopup.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));

        // The keeper is reset only in levels that have one enabled.
        if (levelController.keeperEnabled)
        {
            control.keeper.Reset();
        }
    }
}
