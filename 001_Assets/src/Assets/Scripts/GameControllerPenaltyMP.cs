/*
 * Runs a two-player networked penalty match on top of the single-device penalty controller. Each
 * side raises a ready flag. When both the local and the opponent flags are set, the shared phase
 * (Init, Shooting, MatchResults) decides whether to run the coin flip, start a turn or finish the
 * match. MPMessageReceived routes incoming messages by id to parsers that drop malformed text,
 * then apply flips, swipes, state, results or uniforms. Many of these feed back into the ready
 * handshake. State strings carry an increasing id so that older updates are ignored, and a
 * twenty-second countdown fires an automatic shot if the shooter never swipes.
 */
using UnityEngine;
using System;

public class GameControllerPenaltyMP : GameControllerPenalty {

	protected bool isMPReady;
	protected bool isMPOpponentReady;
	/// <summary>
	/// The leader alone draws the coin-flip number. It also gets the inverted texture assignment on
	/// the coin-flip materials.
	/// </summary>
	protected bool isMPLeader;					//player which accepted challange is the Leader

	/// <summary>
	/// Set when a turn finishes or the match restarts, and cleared only in MPSendSwipe, so state
	/// strings arriving between turns are dropped.
	/// </summary>
	protected bool isMPStateBeingRejected;		//stops player from overwritting his actions with older state updates
	/// <summary>
	/// Incoming ids are compared with &gt;=, so a repeated id is still applied. The id is reset to
	/// zero on restart.
	/// </summary>
	protected uint mpCurrentStateID;			//state update identifier (each state sent by any player has increasing id, so sender can ignore all states that are older that current)

	/// <summary>
	/// Seconds left for the shooter to swipe. It starts at 20 and MPTimeoutTick decrements it once
	/// per second.
	/// </summary>
	protected int mpTimerCountdown;
	/// <summary>
	/// Stays -1 until the leader draws a value. Its parity, not its size, decides the flip.
	/// </summary>
	protected int mpCoinFlipNumber;				//number used for determining the first player to shoot
	protected MPGamePhase mpPhase = MPGamePhase.Init;

	protected GameStateSender gameStateSender;

	bool uniformsRefreshed;
	bool isPlayerReady; //used to tell if level is loaded so it's not sent twice

	/// <summary>
	/// InitMultiplayer resets the handshake flags and adds the GameStateSender before the UI,
	/// uniforms and match are set up. Event registration comes last, after everything the message
	/// handlers touch is initialised.
	/// </summary>
	public override void Init(MatchInfo matchInfo) {
		this.matchInfo = matchInfo;
		AchievementsController.UnlockAchievement(TypeOfAchievement.Other, "I can win!");
		SetTimescale(1f);
		InitMultiplayer();
		ui.Init(matchInfo);
		InitUniforms();
		cams.Reset();
		InitTimescaleInterpolator();
		coinFlipModels.Init();
		InitMatch();
		RegisterForMultiEvents();
	}

	void OnDestroy() {
		Debug.Log ("[GC] UNREGISTERING FROM EVENTS");
		UnregisterFromMultiEvents();
	}

	void InitUniforms() {
		uniforms.Init(matchInfo);
		//Uniforms of players has to switch if player isn't the person who accepted challange
		if(isMPLeader) {
			// For the leader, the player material shows the opponent texture and the opponent
			// material shows the player texture, matching the role inversion in CoinFlipResult.
			coinFlipModels.coinFlipPlayerMat.mainTexture = uniforms.opponentTexture;
			coinFlipModels.coinFlipOpponentMat.mainTexture = uniforms.playerTexture;
		}
		else {
			coinFlipModels.coinFlipPlayerMat.mainTexture = uniforms.playerTexture;
			coinFlipModels.coinFlipOpponentMat.mainTexture = uniforms.opponentTexture;
		}

		uniforms.resultsMat.mainTexture = uniforms.playerTexture;
	}

	void InitMultiplayer() {
		isMPReady = false;
		isMPOpponentReady = false;
		mpCoinFlipNumber = -1;
		mpPhase = MPGamePhase.Init;
		// Each call adds a new GameStateSender to this GameObject. FinishTurn stops it and
		// MPShotInfoReceived runs it again.
		gameStateSender = gameObject.AddComponent<GameStateSender>();
		gameStateSender.Init();
	}

	void Start() {
		Debug.Log ("[GC.MP] Starting MP");
	}

	public override bool SwipeStarted() {
		// Returns the readiness as it stood before the call. Only the shooter's timeout is paused
		// during a swipe, and SwipeCancelled resumes it.
		bool result = isReadyForSwipe;

		if(isReadyForSwipe && currentRole == GameRole.Shooter) {
			MPTimeoutStop();
		}

		return result;
	}

	public override void SwipeCancelled() {
		if(isReadyForSwipe && currentRole == GameRole.Shooter) {
			ui.powerIndicator.Hide();
			MPTimeoutResume();
		}
	}
	
	//This is called when swipe is finished
	public override void Swipe(Vector2 swipeVector, float swipeTime)
	{
		if(isReadyForSwipe) {
			// Cleared first so a second swipe in the same turn is ignored.
			isReadyForSwipe = false;
			if (currentRole == GameRole.Shooter) {
				MPSendSwipe(swipeVector, swipeTime);
			}
			else if(currentRole == GameRole.Keeper) {
				// The keeper launches locally at once and passes Time.time, not the swipe
				// duration, as the time value.
				LaunchKeeper(swipeVector, swipeTime);
				MPSendSwipe(swipeVector, Time.time);
			}
			else {
				Debug.LogWarning("[GC] No role defined");	
			}
		}
		else {
			Debug.Log("[GC] Not ready for swipe");
		}
	}

	#region GameStates

	protected override void CoinFlipResult(bool heads) {
		coinFlipModels.refereeAnim.SetQueuedAnim(heads ? 2 : 1);
		// Both devices see the same flip but must take opposite roles. Heads makes the leader the
		// shooter, and the non-leader below inverts it, so the two sides never both shoot.
		if(isMPLeader) {
			//even if coinflip shows that the OPPONENT of player which invites is the first
			//The method needs to set the leader first, because the mainTextures needs to be switched
			currentRole = initialRole = heads ? GameRole.Shooter : GameRole.Keeper;
		}
		else {
			currentRole = initialRole = !heads ? GameRole.Shooter : GameRole.Keeper;
		}
	}

	
	/// <summary>
	/// At turn start only the shooter may swipe and only the shooter's timeout runs.
	/// </summary>
	protected override void StartTurnForShooter() {
		isReadyForSwipe = true;
		MPTimeoutStart();
	}

	protected override void StartTurnForKeeper() {
		isReadyForSwipe = false;
	}

	/// <summary>
	/// A round does not start a turn directly. It waits on the ready handshake, and
	/// MPContinueWhenReady starts the turn in the Shooting phase.
	/// </summary>
	protected override void StartRound() {
		currentTurn = 0;
		MPReady();
	}

	/// <summary>
	/// Starts the match.
	/// </summary>
	protected override void StartMatch() {
		mpPhase = MPGamePhase.Shooting;
		base.StartMatch();
	}

	public override void RestartMatch() {

		// Clears bets and pending invokes, rejects leftover state and returns to Init, so the next
		// mutual ready repeats the coin flip.
		Global.myBetValue = 0;
		Global.opponentBetValue = 0;
		InitMatch();
		timescaleInterpolator.Stop();
		CancelInvoke("TurnTimeout");
		CancelInvoke("LaunchRandomBall");
		isMPStateBeingRejected = true;
		mpPhase = MPGamePhase.Init;			//MPPhase jumps back to init as this is starting from the beginning anyway
		mpCurrentStateID = 0;
		MPReady();
	}

	protected override void TurnResult() {
		base.TurnResult();
		// Stopping here means no automatic shot can fire once the turn's result is known.
		MPTimeoutStop();
	}

	protected override void FinishTurn() {
		// The state sender is stopped and state rejected before the roles swap. This keeps late
		// updates from the finished turn off the new turn's keeper, ball and cameras.
		gameStateSender.Stop();
		isMPStateBeingRejected = true;
		Debug.Log ("[GC] Finishing Turn");
		currentTurn++;
		SwapRoles();
		Reset();
		if(isLastTurn) {
			FinishRound();
		}
		else {
			MPReady();
		}
	}

	protected override void FinishRound() {
		matchInfo.round++;
		// In the last round the non-leader checks for a draw itself. The leader moves to the
		// MatchResults phase and finishes only after the next mutual ready.
		if(isLastRound) {
			if (isMPLeader) {
				MPSendResults();
			}
			else if(matchInfo.CheckForDraw()) {
				ExtraRound();
			}
			else {
				FinishMatch();
			}
		}
		else {
			StartRound();
		}
	}

	protected override void FinishMatch() {
		// A draw returns the phase to Shooting and plays an extra round instead of showing
		// results.
		if(!matchInfo.CheckForDraw()) {
			Debug.Log("[GC] Match finished");
			CancelInvoke ("FinishTurn");
			mpPhase = MPGamePhase.Finished;
			if(matchInfo.HasPlayerWon()) {
				resultsModels.Enable(true);
				//WON_MATCH_COINS_AWARD: Modify won match coins award in the folowing lines, if required:
				Global.Currency += 15;
				ui.resultsPane.coinsAward.AwardPlayer(15);
				ui.betsPopup.BetWon();
			}
			else {
				resultsModels.Enable(false);
				ui.betsPopup.BetLost();
			}
			ui.ShowMatchResults(matchInfo, !matchInfo.isChampionship); //championship depended hide of Play Again button
			ui.slider.SlideBack(0f);
			cams.EnableMatchResultsCam();
			
			// Example: a 2-4 loss gives -2, which is clamped to 0. A 5-3 win with 4 saves gives
			// 2*3+4 = 10.
			int goalDifference = matchInfo.playerGoals - matchInfo.opponentGoals;
			if (goalDifference < 0) {
				goalDifference = 0;
			}
			int championshipScore = goalDifference * 3 + matchInfo.playerSaves;
		}
		else {
			Debug.Log("[GC] Not finishing after all");
			mpPhase = MPGamePhase.Shooting;
			ExtraRound();
		}
	}

	#endregion

	public override void Reset() {			//Reset is executed once per turn
		SetTimescale(1f);
		Time.fixedDeltaTime = baseFixedDeltaTime;
		ball.Reset();
		// The keeper side simulates ball physics. The shooter side keeps the ball kinematic, and
		// received state strings position it through SetNextPos.
		if(currentRole == GameRole.Keeper) {
			ball.SwitchToPhysicsMode();
		}
		else if(currentRole == GameRole.Shooter) {
			ball.SwitchToKinematicMode();
		}
		keeper.Reset();
		shooter.Reset();
		cams.ShooterCamPlay((int)ShooterCamera.Animation.Idle);
		// Cancels any pending ShootAfterDelay so a kick from the previous turn cannot fire into
		// this one.
		CancelInvoke("ShootAfterDelay");
	}

	public override void BallHit(GameTrigger.Type triggerType) {
		// Only the keeper's device judges ball hits. The shooter side ignores them and gets the
		// outcome as a TurnResult message.
		if(currentRole == GameRole.Keeper) {
			base.BallHit(triggerType);
		}
	}

	protected override void BallHitGate() { 
		base.BallHitGate();
	}

	public override void BallStopped() {
		// A ball that stops with no result counts as timed out. Only the keeper schedules
		// TurnTimeout, one second later.
		if(shotResult == ShotResult.InProgress) {
			shotResult = ShotResult.TimedOut;
			if(currentRole == GameRole.Keeper) {
				this.Reinvoke("TurnTimeout", 1f);
			}
		}
	}

	public override void LeaveMatch() {
		UnregisterFromMultiEvents();
		Application.LoadLevel("Menu");
	}

	#region MP
	/// <summary>
	/// Two-flag handshake: whichever of MPReady or MPOpponentReady completes the pair schedules
	/// MPContinueWhenReady, after 0.2 s or 0.1 s respectively.
	/// </summary>
	void MPReady() {
		isMPReady = true;
		if(isMPOpponentReady) {
			Invoke("MPContinueWhenReady", 0.2f);
		}
	}

	void MPOpponentReady() {
		isMPOpponentReady = true;
		ui.ToggleWaitingForOpponent(false);
		if(isMPReady) {
			Invoke("MPContinueWhenReady", 0.1f);
		}
	}

	void MPContinueWhenReady() {
		Debug.Log ("GC.MP MPContinueWhenReady");
		// Both flags are cleared before acting, so each later phase needs a fresh pair of ready
		// signals. The Finished phase has no case and does nothing.
		isMPReady = isMPOpponentReady = false;
		ui.ToggleWaitingForOpponent(false);
		switch(mpPhase) {
		case MPGamePhase.Init:
			MPCoinFlip();
			ui.ToggleLoading(false);
			break;
		case MPGamePhase.Shooting:
			StartTurn();
			break;
		case MPGamePhase.MatchResults:
			//end game and send results
			FinishMatch();
			break;
		}
	}

	void MPReceivedResults(string res) {
		// Results arrive as dot-separated integers, for example "3.2.1" becomes {3,2,1} for
		// LoadScores. Any non-integer part drops the whole message before the scores or phase
		// change.
		string[] parts = res.Split('.');
		int[] data = new int[parts.Length];
		for(int i = 0; i < parts.Length; i++) {
			if(!int.TryParse(parts[i], out data[i])) {
				Debug.LogWarning("[GC.MP] Malformed results message");
				return;
			}
		}
		matchInfo.LoadScores(data);
		mpPhase = MPGamePhase.MatchResults;
		MPReady();
	}

	void MPSendResults() {
		mpPhase = MPGamePhase.MatchResults;
		MPReady();
	}

	#endregion

	#region messages

	void MPCoinFlip() {
		// Only the leader draws a number here. On the other side this does nothing, and the flip
		// arrives as a CoinFlip message.
		if (isMPLeader) {
			//BETS ACCEPTED DIALOG - At the beginning of the match, Bets Popup appears with bet status (Win/Lost)
			if (Global.isBetAccepted) {
				// An accepted bet shows the smaller of the two stakes. A rejected bet is shown
				// only if this player had staked something.
				if (Global.myBetValue < Global.opponentBetValue) {
					ui.betsPopup.BetAccepted (Global.myBetValue);
				} else {
					ui.betsPopup.BetAccepted (Global.opponentBetValue);
				}
			} else {
				if (Global.myBetValue > 0) {
					ui.betsPopup.BetRejected ();
				}
			}

			// Random.value lies in [0,1], so the number ranges from 0 to 100000000.
			mpCoinFlipNumber = (int)(UnityEngine.Random.value * 100000000);
			Debug.Log ("[GC.MP] Leader flipped coin:" + mpCoinFlipNumber);
			// Example: 12345678 is even, so CoinFlipPlay gets true. MPReceivedCoinFlip derives the
			// same parity from the same number on the other side.
			CoinFlipPlay (mpCoinFlipNumber % 2 == 0);
		}
	}

	void MPReceivedCoinFlip(int number) {
		//BETS ACCEPTED DIALOG - At the beginning of the match, Bets Popup appears with bet status (Win/Lost)
		if (Global.isBetAccepted) {
			if (Global.myBetValue < Global.opponentBetValue) {
				ui.betsPopup.BetAccepted (Global.myBetValue);
			} else {
				ui.betsPopup.BetAccepted (Global.opponentBetValue);
			}
		}
		
		Debug.Log ("[GC.MP] Minion received coinflip:" + number);
		CoinFlipPlay(number % 2 == 0);
	}

	void MPSendSwipe(Vector2 v, float t){
		isReadyForSwipe = false;
		MessageID ID = (currentRole == GameRole.Shooter) ? MessageID.ShooterSwipe : MessageID.KeeperSwipe;
		// State updates are accepted again once this side has acted in the turn.
		isMPStateBeingRejected = false;
	}

	void MPReceiveStateString(string stateString){
		// The format is id:keeper:ball:shooter:cameras. A message with fewer than five fields or a
		// non-numeric id is dropped, and extra fields are ignored. Example: with a current id of
		// 7, a message with id 6 is skipped, while 7 or 9 is applied and stored.
		if(!isMPStateBeingRejected) {
			string[] states = stateString.Split(':');
			uint msgStateID;
			if(states.Length < 5 || !UInt32.TryParse(states[0], out msgStateID)) {
				Debug.LogWarning("[GC.MP] Malformed state message");
				return;
			}
			if(msgStateID >= mpCurrentStateID) {
				mpCurrentStateID = msgStateID;
				keeper.StringToState(states[1]);
				ball.SetNextPos(states[2]);
				shooter.StringToState(states[3]);
				cams.StringToState(states[4]);
			}
		}
	}

	/// <summary>
	/// Shot info is x.y.time in thousandths. Once it is applied, the state sender starts running.
	/// </summary>
	void MPShotInfoReceived(string s){
		Vector3 v;
		if(!TryStringToSwipeData(s, out v)) {
			Debug.LogWarning("[GC.MP] Malformed shot info message");
			return;
		}
		ShotInfoReceived(CreateShotInfo(v.x, v.y, v.z));
		gameStateSender.Run();
	}

	void MPBallFinished(string finishedString) {
		// "1" counts as a keeper hit and "2" only vibrates. The timescale is reset to 1 for every
		// value.
		switch (finishedString) {
		case "1":
			BallHit (GameTrigger.Type.Keeper);
			break;

		case "2":
			if(Options.vibrationsEnabled) {
				Handheld.Vibrate();
			}
			break;
		}
		SetTimescale(1f);
	}

	void MPBallHitGate() {
		audioControl.PlayGateHit();
		if(Options.vibrationsEnabled) {
			Handheld.Vibrate();
		}
	}

	/// <summary>
	/// The integer is cast straight to ShotResult. Pending TurnTimeout is cancelled so the local
	/// timeout does not also fire.
	/// </summary>
	void MPReceivedTurnResult(string resultString) {
		int result;
		if(!Int32.TryParse(resultString, out result)) {
			Debug.LogWarning("[GC.MP] Malformed turn result message");
			return;
		}
		shotResult = (ShotResult)result;
		CancelInvoke("TurnTimeout");
		TurnResult();
	}

	protected override void MPMessageReceived(Message message) {
		// Each id goes to exactly one handler. CoinFlip and BetChallenge messages with non-integer
		// data are ignored without a warning.
		switch(message.id) {
			case MessageID.Ready:
				MPOpponentReady();
				break;
			case MessageID.CoinFlip:
				int coinFlipNumber;
				if(Int32.TryParse(message.data, out coinFlipNumber)) {
					MPReceivedCoinFlip(coinFlipNumber);
				}
				break;
			case MessageID.GateHit:
				MPBallHitGate();
				break;
			case MessageID.GameState:
				MPReceiveStateString(message.data);
				break;
			case MessageID.TurnResult:
				MPReceivedTurnResult(message.data);
				break;
			case MessageID.ShooterSwipe:
				MPShotInfoReceived(message.data);
				break;
			case MessageID.Results:
				MPReceivedResults(message.data);
				break;
			case MessageID.Forfeit:
				MPOpponentForfeited();
				break;
			case MessageID.RefreshUniforms:
				RefreshUniforms(message.data);
				break;
			case MessageID.NationPicked:
				NationPicked(message.data);
				break;
			case MessageID.BetChallenge:
				int betValue;
				if(int.TryParse (message.data, out betValue)) {
					Global.opponentBetValue = betValue;
				}
				break;
			default:
				Debug.LogWarning("[GC.MP] Unknown message");
				break;
		}
	}

	void NationPicked(string data) {
		string[] info = data.Split (new char[]{'.'});
		int index;
		int.TryParse (info [0], out index);
	}

	void RefreshUniforms(string data){
		int nationIndex;
		// Negative or non-integer data is logged and ignored. An index past the end of
		// Global.nations is caught as either exception type and ignored too.
		if(!int.TryParse(data, out nationIndex) || nationIndex < 0) {
			Debug.LogWarning("[GC.MP] Malformed uniforms message");
			return;
		}
		try {
			matchInfo.opponent = Global.nations[nationIndex];
		}
		catch(IndexOutOfRangeException) {
			Debug.LogWarning("[GC.MP] Unknown nation index");
			return;
		}
		catch(ArgumentOutOfRangeException) {
			Debug.LogWarning("[GC.MP] Unknown nation index");
			return;
		}
		uniformsRefreshed = true;
		// Rebuilds the uniform materials with the new opponent, which applies the leader texture
		// swap again.
		InitUniforms();
		ui.matchStatus.SetNations(matchInfo.player, matchInfo.opponent);
	}

	public override void MPSendStateString() {
		// Builds the five colon-separated fields that MPReceiveStateString parses. The id is
		// incremented afterwards, so each string carries a higher id than the one before.
		string ss = mpCurrentStateID + ":" + keeper.StateToString() + ":" + ball.StateToString() + ":" + shooter.StateToString() + ":" + cams.StateToString();
		mpCurrentStateID ++;
	}

	void ShootAfterDelay() {
		ball.Fire(lastShotInfo);
		audioControl.PlayKick();
		cams.ShooterCamPlay( (int)ShooterCamera.Animation.Shoot);
		if(currentRole == GameRole.Keeper && !keeper.moved) {
			timescaleInterpolator.BringTimescaleToNormal();
		}
	}

	/// MP SHOT INFO
	string SwipeDataToString(Vector2 v, float time) {
		// Each value is stored as thousandths rounded up: (0.1234, -0.5, 0.25) becomes
		// "124.-500.250".
		return Mathf.CeilToInt(v.x * 1000f) + "." + Mathf.CeilToInt(v.y * 1000f) + "." + Mathf.CeilToInt(time * 1000f);
	}

	Vector3 StringToSwipeData(string s) {
		string[] ss = s.Split('.');
		return new Vector3(Int32.Parse(ss[0]) / 1000f, Int32.Parse(ss[1]) / 1000f, Int32.Parse(ss[2]) / 1000f);
	}

	/// <summary>
	/// A non-throwing form of StringToSwipeData. Fewer than three parts or any non-integer returns
	/// false with v left at zero, and extra parts are ignored. "124.-500.250" gives (0.124, -0.5,
	/// 0.25).
	/// </summary>
	bool TryStringToSwipeData(string s, out Vector3 v) {
		v = Vector3.zero;
		string[] ss = s.Split('.');
		int x, y, t;
		if(ss.Length < 3 || !Int32.TryParse(ss[0], out x) || !Int32.TryParse(ss[1], out y) || !Int32.TryParse(ss[2], out t)) {
			return false;
		}
		v = new Vector3(x / 1000f, y / 1000f, t / 1000f);
		return true;
	}

	#endregion

	#region forfeiting

	void MPForfeit() {
		// Pausing the app leads here. It has no effect once the match is finished.
		if(mpPhase != MPGamePhase.Finished) {
			Debug.Log ("[GC.MP] Forfeiting");
			ui.ShowYouForfeited();
		}
	}

	void MPOpponentForfeited() {

		Debug.Log ("[GC.MP] Opponent forfeited");
		MPTimeoutStop();
	
		// After the match, results stay on screen but play again is disabled. Otherwise the
		// forfeit overlay replaces the waiting indicator.
		if(mpPhase == MPGamePhase.Finished) {
			resultsModels.ShowOpponentLeftNotice();
			ui.resultsPane.TogglePlayAgain(false);
		}
		else {
			ui.ToggleWaitingForOpponent(false);
			ui.opponentForfeitedOverlay.SetActive(true);
		}
	}

	/// <summary>
	/// A lost connection is handled exactly like an opponent forfeit.
	/// </summary>
	protected override void MPConnectionTerminated() {
		MPOpponentForfeited();
	}

	#endregion

	void MPTimeoutStart() {
		// The first tick comes after one second, so the auto-shot fires 20 s after start.
		// Cancelling first keeps two repeating invokes from stacking.
		mpTimerCountdown = 20;
		CancelInvoke("MPTimeoutTick");
		InvokeRepeating("MPTimeoutTick", 1, 1);
	}

	void MPTimeoutTick() {
		mpTimerCountdown--;
		if(mpTimerCountdown <= 0) {
			MPTimeoutStop();
			// The auto-shot uses x in [-125,125], y in [240,270] and a time of 0.1 to 0.2 s.
			MPSendSwipe(new Vector2(500f * UnityEngine.Random.Range(-0.25f, 0.25f),
				300f* UnityEngine.Random.Range(0.8f, 0.9f)), UnityEngine.Random.Range(0.1f, 0.2f));
		}
		else if(mpTimerCountdown <= 20) {
			ui.TimeoutTick(mpTimerCountdown);
		}
	}

	void MPTimeoutResume() {
		// There is no initial delay, so each resume decrements the countdown at once.
		InvokeRepeating("MPTimeoutTick", 0, 1);
	}

	void MPTimeoutStop() {
		CancelInvoke("MPTimeoutTick");
		ui.TimeoutHide();
	}

	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			ui.ShowMenuAction();
		}
	}
	
	protected override void opponentLoadedLevel() {
		// Only the first opponent level-load notice counts toward the handshake.
		if(!isPlayerReady) {
			Debug.Log ("[GC.MP] Opponent Loaded Level");
			isPlayerReady = true;
			MPReady();
			ui.ToggleWaitingForOpponent(false);
		}
	}

	void OnApplicationPause(bool paused) {
		if(paused) {
			MPForfeit();
		}
	}
}
