/*
 * Runs a two-player online version of the challenge mini-game, where both players shoot at once
 * and a leader/follower split decides who simulates. The leader fires its own ball with physics,
 * drives the opponent's ball from received swipes, and runs a GameStateSender; the follower keeps
 * both balls kinematic and positions them from colon-separated state strings. Incoming network
 * messages all enter through MPMessageReceived and are routed to the handlers below. InitMatch
 * must run first: it sets up the leader or follower roles and registers for events before InitTurn
 * resets scores. The match ends through FinishMatch, which is guarded to run once.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public class GameControllerChallengeMP : GameControllerChallenge {
	/// <summary>
	/// The opponent's ball, fired from received swipe data and given the second ball material.
	/// </summary>
	public Ball ballMinion;

	/// <summary>
	/// Kept between ShotInfoReceivedOpponent and the queued ShootAfterDelayOpponent call.
	/// </summary>
	private ShotInfo lastShotInfoOpponent;
	private bool uniformsRefreshed;
	/// <summary>
	/// Once set, FinishMatch shows a win for the local side instead of comparing scores.
	/// </summary>
	private bool opponentForfeited;

	public override void InitMatch(MatchInfo matchInfo) {
		Debug.Log("[GC.MP.CHALLENGE] InitMatch: Subclass");
		this.matchInfo = matchInfo;
		
		AchievementsController.UnlockAchievement (TypeOfAchievement.Other, "Try to catch me!");
		ui.Init(this.matchInfo);
		shadowController = GetComponentInChildren<ShadowController>();

		resultsMaterial.mainTexture = matchInfo.player.GetUniformTexture();

		InitMultiplayer();
		RegisterForMultiEvents();

		ball.GetComponent<Renderer>().material = ballMats[0];
		ballMinion.GetComponent<Renderer>().material = ballMats[1];
		ui.restartButton.SetActive(false);
		
		InitTurn();
	}

	public override void InitTurn()
	{
		Debug.Log("[GC.MP.CHALLENGE] Init Turn");
		
		levelController.Init();
		matchInfo.Reset();
		ui.restartButton.SetActive(false);
		ui.backToMenu.SetActive(true);
		resultsModels.Disable();
		ui.Toggle(false);
		ui.Reset();
		isReadyForSwipe = true;
		score = 0;
		minionScore = 0;
		ui.SetScore(0);
		ui.SetMinionScore(0);
		// -1 is the value the turn starts with, before any shield state arrives.
		shields = -1;
		restartFromUI = false;
		gateHit = false;
		turnEnded = false;
		
		cams.Reset();
		cams.EnableChallengeCam();
		
		ui.HideBallsLeft();
	}

	void InitMultiplayer() {
		// The leader does all physics for both balls; the follower only shows interpolated
		// positions, so both of its balls stay kinematic.
		isMPReady = false;
		isMPOpponentReady = false;
		mpPhase = MPGamePhase.Init;

		if (isMPLeader) {
			ballMinion.Hide();
			shadowController.ToggleShadowFor(ballMinion.transform, false);
			gameStateSender = gameObject.AddComponent<GameStateSender>();
			gameStateSender.Init();
			ball.SwitchToPhysicsMode();
			ballMinion.SwitchToPhysicsMode();
		}
		else {
			ball.Hide();
			shadowController.ToggleShadowFor(ball.transform, false);
			ball.SwitchToKinematicMode();
			ballMinion.SwitchToKinematicMode();
		}
	}

	void Start() {
		Debug.Log("[GC.MP.CHALLENGE] Starting MP");
	}

	public override void StartMatch() {
		Debug.Log("[GC.MP.CHALLENGE] StartMatch");

		// When both bets are accepted, the popup shows the smaller of the two bets, e.g. 20
		// against 50 shows 20.
		if(Global.isBetAccepted) {
			if(Global.myBetValue < Global.opponentBetValue) {
				ui.betsPopup.BetAccepted(Global.myBetValue);
			}
			else {
				ui.betsPopup.BetAccepted(Global.opponentBetValue);
			}
		}
		else if(Global.myBetValue > 0) {
			ui.betsPopup.BetRejected();
		}

		ui.Toggle(true);

		// Only the leader broadcasts state and owns the match timer; the follower's timer is set
		// from received state strings.
		if(isMPLeader) {
			gameStateSender.Run();
			ui.SetupTimer();
		}

		if(levelController.keeperEnabled) {
			keeper.Reset();
		}

		// Clears any TurnTimeout left over from a previous match.
		CancelInvoke("TurnTimeout");

		ui.swipeCanvas.SetActive(true);
	}

	public override bool SwipeStarted() {
		return isReadyForSwipe;
	}

	public override void Swipe(Vector2 swipeVector, float swipeTime) {
		Debug.Log("isReadyForSwipe = " + isReadyForSwipe);

		if(isReadyForSwipe) {
			isReadyForSwipe = false;

			// The leader launches locally; the follower's swipe goes through MPSendSwipe.
			if(isMPLeader) {
				LaunchBall(swipeVector, swipeTime);
			}
			else {
				MPSendSwipe(swipeVector, swipeTime);
			}
		}
		else {
			SwipeCancelled();
			ui.powerIndicator.Hide();
			Debug.Log("[GC.MP.CHALLENGE] Not ready for swipe");
		}
	}
	
	public override void BallHit(GameTrigger.Type type) {
		// Keeper, miss and gate results give the ball a 1 second delay before it resets, while a
		// goal resets at once. BallReset cancels any pending reset, so a second trigger does not
		// reset twice.
		if(type == GameTrigger.Type.Keeper || type == GameTrigger.Type.Miss) {
			Invoke("BallReset", 1.0f);
			if(levelController.keeperEnabled) {
				keeper.Reset();
			}
		}
		else if(type == GameTrigger.Type.Goal) {
			BallReset();
		}
		else if(type == GameTrigger.Type.Gate) {
			gateHit = true;
			Invoke("BallReset", 1.0f);
			if(levelController.keeperEnabled) {
				keeper.Reset();
			}
		}
	}

	public void BallMinionReset() {
		CancelInvoke("BallMinionReset");
		ballMinion.Reset();

		// On the leader the minion ball is hidden until the next opponent shot shows it; on the
		// follower it goes back to kinematic so state strings can move it.
		if(isMPLeader) {
			ballMinion.Hide();
			shadowController.ToggleShadowFor(ballMinion.transform, false);
		}
		else {
			ballMinion.SwitchToKinematicMode();
		}
	}
	
	protected override void BallReset() {
		ui.powerIndicator.Hide();
		CancelInvoke("BallReset");
		ball.Reset();
		// After a reset the ball is hidden and kinematic, and swiping is allowed again.
		ball.SwitchToKinematicMode();
		ball.Hide();
		shadowController.ToggleShadowFor(ball.transform, false);
		gateHit = false;
		isReadyForSwipe = true;
	}

	void OnDestroy() {
		Debug.Log("[GC] UNREGISTERING FROM EVENTS");
		UnregisterFromMultiEvents();
	}

	void ShotInfoReceivedOpponent(ShotInfo si) {
		lastShotInfoOpponent = si;
		// Fires through Invoke with zero delay instead of calling ShootAfterDelayOpponent
		// directly.
		Invoke("ShootAfterDelayOpponent", 0.0f);
	}

	protected void ShootAfterDelayOpponent() {
		ballMinion.Fire(lastShotInfoOpponent);
		audioControl.PlayKick();
	}

	public override void ShotInfoReceived(ShotInfo si) {
		lastShotInfo = si;
		Invoke("ShootAfterDelay", 0.0f);
	}
	
	void MPReady() {
		ui.ToggleLoading(false);
	}

	public override void FinishMatch() {
		Debug.Log("[GC.MP.CHALLENGE] Match finished");

		// Both a Results message and a forfeit can reach here, so turnEnded makes the body run
		// only once per match.
		if(turnEnded || restartFromUI)
			return;
		else
			turnEnded = true;
		
		ui.powerIndicator.Hide();
		isReadyForSwipe = false;

		if(isMPLeader) {		
			gameStateSender.Stop();
		}
		
		// Normal end: a higher local score wins and adds 15 coins. Equal scores count as a loss.
		if(!opponentForfeited) {
				if(score > minionScore) {
					resultsModels.Enable(true);
					ui.betsPopup.BetWon();
					Global.Currency += 15;
					ui.resultsPane.coinsAward.AwardPlayer(15);
				}
				else {
					resultsModels.Enable(false);
					ui.betsPopup.BetLost();
				}

				ui.ShowMPMatchResult(matchInfo, score, minionScore, true);
		}
		else {
			// The opponent left, so the match counts as won. Each side reports its own score and
			// puts zero on the other side.
			resultsModels.Enable(true);
			ui.betsPopup.BetWon();
			
			if(isMPLeader) {
				ui.ShowMPMatchResult(matchInfo, score, 0, true);
			}
			else {
				ui.ShowMPMatchResult(matchInfo, 0, minionScore, false);
			}
		}

		mpPhase = MPGamePhase.Finished;
		ui.restartButton.SetActive(false);
		ui.backToMenu.SetActive(false);
		isPlayerReady = false;
		cams.EnableMatchResultsCam();
	}
	
	public override void RestartMatch() {
		// MP
		if(isPlayerReady) {
			ui.ToggleWaitingForOpponent(false);
			StartMatch();
		}
	}

	public override void MPSendStateString() {
		// The fields are state ID, ball state, minion state, score, minion score, timer text, and
		// then two fire-flag characters. Afterwards the state ID goes up by one.
		string str = 	
			mpCurrentStateID + ":" + 
			ball.StateToString() + ":" +
			ballMinion.StateToString() + ":" +
			score + ":" + 
			minionScore + ":" +
			ui.timeControl.text + ":" +
			ball.isFired.ToBitString() + ballMinion.isFired.ToBitString();

		mpCurrentStateID++;
	}
	
	void MPSendSwipe(Vector2 v, float t) {
		isMPStateBeingRejected = false;
	}

	void MPReceiveStateString(string stateString) {
		// Field 0 is the state ID. A string older than the last applied ID is ignored; an equal or
		// newer one is applied.
		if(isMPStateBeingRejected == false) {
			string[] values = stateString.Split(':');
			uint stateID = uint.Parse(values[0]);
			
			if(stateID >= mpCurrentStateID) {
				mpCurrentStateID = stateID;
				ball.SetNextPos(values[1]);
				ballMinion.SetNextPos(values[2]);
				// Field 3 is read into minionScore and field 4 into score, the reverse of the
				// order in which the sender writes them.
				minionScore = int.Parse(values[3]);
				ui.SetMinionScore(minionScore);
				score = int.Parse(values[4]);
				ui.SetScore(score);
				
				// Minutes and seconds are read from fields 5 and 6, so the timer text is expected
				// to carry a colon between them. That also moves the fire flags to field 7.
				int minutes = int.Parse(values[5]);
				int seconds = int.Parse(values[6]);
				
				if(minutes == 0) {
					if(seconds < 10) {
						// In the last ten seconds the timer pulses. A new pulse starts only when
						// no iTween is already running on it, so one pulse does not stack on
						// another.
						if(iTween.Count(ui.timeControl.transform.parent.gameObject) == 0) {
							iTween.ScaleFrom(ui.timeControl.transform.parent.gameObject, iTween.Hash("scale", (Vector3.one * 1.1f), "time", 0.9f, "easetype", iTween.EaseType.linear));
						}
					}
				}
				
				ui.SetTimer(minutes, seconds);  // MPUI: Timer
				
				// The first flag character is '0' when the ball is not fired: it is then hidden
				// along with its shadow.
				if(values[7][0] == '0') {
					ball.Hide();
					shadowController.ToggleShadowFor(ball.transform, false);
				}
				else {
					ball.Show();
					shadowController.ToggleShadowFor(ball.transform, true);
				}
				
				// The second flag character controls swiping: '0' lets the local player swipe
				// again.
				if(values[7][1] == '0') {
					isReadyForSwipe = true;
				}
				else {
					isReadyForSwipe = false;
				}
			}
		}
	}

	void MPShotInfoReceived(string s) {
		// The minion ball is shown before it is fired, because resets on the leader hide it.
		ballMinion.Show();
		shadowController.ToggleShadowFor(ballMinion.transform, true);
		Vector3 xyt = StringToSwipeData(s);
		// The x and y of the decoded vector are the swipe vector and z is the swipe time, which
		// CreateShotInfo turns into a shot.
		ShotInfoReceivedOpponent(CreateShotInfo(xyt.x, xyt.y, xyt.z));
	}
	
	protected override void MPMessageReceived(Message message) {
		switch(message.id) {
		case MessageID.Ready:
			MPReady();
			break;
		case MessageID.Results:
			FinishMatch();
			break;
		case MessageID.GameState:
			MPReceiveStateString(message.data);
			break;
		case MessageID.ShooterSwipe:
			MPShotInfoReceived(message.data);
			break;
		case MessageID.Forfeit:
			MPOpponentForfeited();
			break;
		case MessageID.BallFinished:
			MPShieldHit(message.data);
			break;
		case MessageID.MatchStartRequest:
			RestartMatch();
			break;
		case MessageID.TurnResult:
			MPShowTieBreaker();
			break;
		case MessageID.RefreshUniforms:
			RefreshUniforms(message.data);
			break;
		case MessageID.NationPicked:
			NationPicked(message.data);
			break;
		case MessageID.BetChallenge:
			// Stores the opponent's bet for the comparison that StartMatch makes.
			Global.opponentBetValue = int.Parse(message.data);
			break;
		case MessageID.BallHostReset:
			BallReset();
			break;
		case MessageID.BallMinionReset:
			BallMinionReset();
			break;
		default:
			Debug.LogWarning("[GC.MP] Unknown message");
			break;
		}
	}

	void NationPicked(string data) {
		string[] opponentString = data.Split('.');
		int opponentID = int.Parse(opponentString[0]);
	}

	void RefreshUniforms(string data) {
		if(!uniformsRefreshed) {
			uniformsRefreshed = true;
		}

		// The message data is an index into Global.nations.
		matchInfo.opponent = Global.nations[int.Parse(data)];

		ui.matchStatus.SetNations(matchInfo.player, matchInfo.opponent);
	}
	
	void MPShowTieBreaker() {
		ui.shotResultPopup.Play(ShotResult.TieBreaker, false);
	}
	
	void MPRestartBall(string str) {
		float delay = float.Parse(str);
		Invoke("BallMinionReset", delay);
	}

	void MPShieldHit(string str) {
		// The data is "shieldID:hitter". A negative ID is skipped, and any hitter other than
		// "Ball" counts as the minion.
		string[] values = str.Split(':');
		int shieldID = int.Parse(values[0]);

		if(shieldID < 0) return;

		GameObject shield = levelController.list[shieldID];
		SPShield s = shield.GetComponent<SPShield>();

		if(values[1] == "Ball") {
			s.CollisionWithBall();
		}
		else {
			s.CollisionWithMinion();
		}
	}

	string SwipeDataToString(Vector2 v, float time) {
		// Each value is stored as thousandths rounded up, joined by '.', e.g. v=(0.1234, 2.5),
		// t=0.5 gives "124.2500.500". Negative values round toward zero, so -0.1234 gives -123.
		return (Mathf.CeilToInt(v.x * 1000)).ToString() + "." + (Mathf.CeilToInt(v.y * 1000)).ToString() + "." + (Mathf.CeilToInt(time * 1000)).ToString();
	}

	Vector3 StringToSwipeData(string s) {
		string[] values = s.Split('.');
		// Does the reverse of SwipeDataToString: "124.2500.500" gives (0.124, 2.5, 0.5).
		return new Vector3(int.Parse(values[0]) / 1000.0f, int.Parse(values[1]) / 1000.0f, int.Parse(values[2]) / 1000.0f);
	}

	void MPForfeit() {
		// Shows the forfeit notice only while the match has not finished.
		if(mpPhase != MPGamePhase.Finished) {
			Debug.Log("[GC.MP] Forfeiting");
			ui.ShowYouForfeited();
		}
	}

	void MPOpponentForfeited() {
		Debug.Log("[GC.MP] Opponent forfeited");
		// Set before FinishMatch so that it takes the forfeit branch.
		opponentForfeited = true;

		if(!turnEnded) {
			FinishMatch();
		}
	
		ui.waitingForOpponentOverlay.SetActive(false);
		resultsModels.ShowOpponentLeftNotice();
		// The menu leaves only the Main action and removes Restart and Play Again, since no
		// rematch is possible.
		ui.menuBar.transform.FindChild("Main").gameObject.SetActive(true);
		ui.menuBar.transform.FindChild("Restart").gameObject.SetActive(false);
		ui.menuBar.SetActive(true);
		ui.resultsPane.MPPlayAgain.SetActive(false);
	}

	protected override void MPConnectionTerminated() {
		MPOpponentForfeited();
	}

	public override void LeaveMatch() {	// MP - Exit
			UnregisterFromMultiEvents();
			Application.LoadLevel("Menu");
	}

	public override bool IsMp() {
		return true;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ui.ShowMenuAction();
		}
	}

	protected override void opponentLoadedLevel() {
		// The ready flag keeps a repeated notification from starting the match twice.
		if(isPlayerReady == false) {		
			Debug.Log("[GC.MP.CHALLENGE] Opponent Loaded Level");
			isPlayerReady = true;
			ui.ToggleWaitingForOpponent(false);
			StartMatch();
		}
	}

	void OnApplicationPause(bool paused) {
		// Sending the app to the background counts as forfeiting.
		if(paused)
			MPForfeit();
	}
}
