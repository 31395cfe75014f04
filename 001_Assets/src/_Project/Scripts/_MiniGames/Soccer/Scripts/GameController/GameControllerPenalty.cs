/*
 * Runs a single-player penalty shootout against a computer opponent. At Start a random coin flip
 * picks the player's first role, and StartMatch follows 7 seconds later. Each round has two turns
 * with the roles swapping between them. In each turn, swipes drive either the ball or the keeper,
 * and the opponent's action is random. Ball triggers set shotResult, TurnResult counts it in
 * matchInfo, and a chain of timed Invokes moves on to the next turn, round or match end, with
 * draws leading to extra rounds.
 */
using UnityEngine;

public class GameControllerPenalty : GameControllerBase {
	public Shooter shooter;
	public Uniforms uniforms;
	
	protected GameRole currentRole;
	protected GameRole initialRole;
	protected int currentTurn;
	protected ShotResult shotResult;
	protected ShotInfo lastShotInfo;
	protected MatchInfo matchInfo;
	protected bool turnEnded;
	protected bool isLastRound;
	protected bool isLastTurn;
	/// <summary>
	/// The number of regular rounds. A tied match keeps adding extra rounds after this.
	/// </summary>
	protected int roundNum = 5;
	protected bool playerTurnToShoot;

	public CoinFlipModels coinFlipModels;
	public VariableEnvElement envElement;
	public UIControl ui;

	/// <summary>
	/// Holds the time scale saved by Pause so that Resume can restore it.
	/// </summary>
	private float savedTimescale = 1.0f;
	protected TimescaleInterpolator timescaleInterpolator;

	public virtual void Init(MatchInfo matchInfo) {		// Switcher GC
		this.matchInfo = matchInfo;
		
		// Base setup must run before the UI and uniforms, which read matchInfo. Registering for
		// challenge events is the last step.
		base.InitMatch(matchInfo);
		ui.Init(this.matchInfo);
		InitUniforms();
		cams.Reset();
		InitTimescaleInterpolator();
		coinFlipModels.Init();
		InitMatch();

		RegisterForChallengeEvents();
	}

	void OnDestroy() {
		Debug.Log("[GC] UNREGISTERING FROM EVENTS");
		UnregisterFromMultiEvents();
	}

	void InitUniforms() {
		uniforms.Init(matchInfo);

		// Both coin-flip figures and the results material use the uniform textures just picked by
		// uniforms.Init.
		coinFlipModels.coinFlipPlayerMat.mainTexture = uniforms.playerTexture;
		coinFlipModels.coinFlipOpponentMat.mainTexture = uniforms.opponentTexture;
		uniforms.resultsMat.mainTexture = uniforms.playerTexture;
	}
	
	protected void InitTimescaleInterpolator() {
		timescaleInterpolator = TimescaleInterpolator.Create();
		timescaleInterpolator.transform.parent = transform;
	}
	
	protected void InitMatch() {
		Debug.Log("[GC] Init Match");
		matchInfo.Reset();
		ui.Reset();
		SetTimescale(1.0f);
		resultsModels.Disable();
		isReadyForSwipe = false;
		isLastTurn = isLastRound = false;
		InitRound();
		
		cams.Reset();
	}
	
	protected void InitRound() {
		Debug.Log("[GC] Init Round");
		// StartRound resets this to 0 before play, so this value applies only until the match
		// starts.
		currentTurn = 1;
		InitTurn();
	}
	
	protected void InitTurn() {
		Debug.Log("[GC] Init Turn");
		shotResult = ShotResult.InProgress;
	}

	void Start() {
		CoinFlipPlay();
	}
	
	public override bool SwipeStarted() {
		return isReadyForSwipe;
	}

	public override void SwipeCancelled() {
	}

	public override void Swipe(Vector2 swipeVector, float swipeTime) {
		if(isReadyForSwipe) {
			isReadyForSwipe = false;
			
			// The same swipe launches the ball when the player is Shooter and moves the keeper
			// when the player is Keeper.
			if(currentRole == GameRole.Shooter) {
				LaunchBall(swipeVector, swipeTime);
			}
			else if(currentRole == GameRole.Keeper) {
				LaunchKeeper(swipeVector, swipeTime);
			}
			else {
				Debug.LogWarning("[GC] No role defined");
			}
		}
		else {
			Debug.Log("[GC] Not ready for swipe");
		}
	}
	
	protected ShotInfo CreateShotInfo(Vector2 launchVector, float launchTime) {
		return CreateShotInfo(launchVector.x, launchVector.y, launchTime);
	}

	protected ShotInfo CreateShotInfo(float launchVectorX, float launchVectorY, float launchTime) {
		// Only the swipe direction sets the sideways part, scaled to ±150, while lift is 0.6 times
		// the rise above 70, capped at 102. The unit vector is then scaled by (1.5 - t/2) * 220.
		// For example, (30,170) with t=0.5 gives about (26, 60, 300) normalised, times 275. Longer
		// swipes make slower shots, falling to zero at t=3.
		float magnitude = Mathf.Sqrt(launchVectorX * launchVectorX + launchVectorY * launchVectorY);
		float x = launchVectorX / magnitude * 150.0f;
		float y = 0.6f * Mathf.Clamp(launchVectorY - 70.0f, 0.0f, 170.0f);
		float z = 300.0f;
		Vector3 direction = new Vector3(x, y, z);
		direction /= direction.magnitude;
		direction *= ((2 - (launchTime / 2)) - 0.5f);
		direction *= 220;
		
		return new ShotInfo(direction);
	}

	public void LaunchBall(Vector2 launchVector, float launchTime) {
		lastShotInfo = CreateShotInfo(launchVector, launchTime);

		ShotInfoReceived(lastShotInfo);
	}

	public void LaunchRandomBall() {
		// The random shot has x in [-125,125], y in [144,216] and time in [0.2,0.5].
		ShotInfoReceived(CreateShotInfo(new Vector2(500.0f * Random.Range(-0.25f, 0.25f), 240.0f * Random.Range(0.6f, 0.9f)), Random.Range(0.2f, 0.5f)));
	}

	protected void LaunchKeeper(Vector2 launchVector, float launchTime) {
		LaunchKeeper(launchVector.x, launchVector.y, launchTime);
		// Stops any slowed-down time once the player commits to a dive.
		timescaleInterpolator.Stop();
		Time.timeScale = 1.0f;
	}

	public void LaunchKeeper(float launchVectorX, float launchVectorY, float launchTime) {
		isReadyForSwipe = false;
		// X is scaled by 1.5, clamped to ±250, negated and divided by 300, which gives ±0.83. Y is
		// scaled by 1.5, clamped to [-60,240] and divided by 250. For example, x=100 gives -0.5.
		keeper.MoveToShotPosition(-(Mathf.Clamp(launchVectorX * 1.5f, -250, 250)) / 300.0f, Mathf.Clamp(launchVectorY * 1.5f, -60, 240) / 250.0f);
	}

	public void LaunchRandomKeeper() {
		// Random dives cover the same range as the clamped swipe mapping above.
		keeper.MoveToShotPosition(-(Random.value * 500 - 250) / 300.0f, ((Random.value * 300 - 60) / 250.0f));
	}

	public void SwapRoles() {
		if(currentRole == GameRole.Keeper) {
			SetRole(GameRole.Shooter);
		}
		else if(currentRole == GameRole.Shooter) {
			SetRole(GameRole.Keeper);
		}
	}

	public virtual void SwapRolesAndRestart() {
		SwapRoles();
		// Pending turn callbacks are cancelled so that they cannot act on the new turn.
		CancelInvoke("LaunchRandomBall");
		CancelInvoke("FinishTurnWithSlider");
		CancelInvoke("FinishTurn");
		StartTurn();
		Reset();
	}

	protected void SetRole(GameRole role) {
		if(role == GameRole.Keeper) {
			currentRole = GameRole.Keeper;
			cams.EnableKeeperCam();
			envElement.EnvChangeForKeeper();
			uniforms.SwapForOpponentShooter();
		}
		else {
			currentRole = GameRole.Shooter;
			cams.EnableShooterCam();
			envElement.EnvChangeForShooter();
			uniforms.SwapForPlayerShooter();
		}
	}

	protected void CoinFlipPlay() {
		// The parity of a random integer picks heads, which makes the player shoot first.
		CoinFlipPlay((int)(Random.value * 100000000) % 2 == 0);
	}

	protected void CoinFlipPlay(bool heads) {
		coinFlipModels.Toggle(true);
		coinFlipModels.refereeAnim.SetAnim(0);
		cams.EnableCoinFlipCam();

		CoinFlipResult(heads);

		Invoke("CoinFlipFinished", 7);
	}

	protected virtual void CoinFlipResult(bool heads) {
		coinFlipModels.refereeAnim.SetQueuedAnim(heads ? 1 : 2);
		initialRole = currentRole = heads ? GameRole.Shooter : GameRole.Keeper;
	}

	protected void CoinFlipFinished() {
		StartMatch();
	}

	protected virtual void StartTurn() {
		Debug.Log("[GC] Starting Turn " + currentTurn + " | Round " + (matchInfo.round));
		
		shotResult = ShotResult.InProgress;

		turnEnded = false;

		// Both branches reduce to the current role being Shooter.
		bool isPlayerTurnToShoot = (currentRole == initialRole && currentRole != GameRole.Keeper) ||
			(currentRole != initialRole && currentRole == GameRole.Shooter);
		ui.matchStatus.HighlightNextBall(isPlayerTurnToShoot, matchInfo.round);

		if(currentRole == GameRole.Shooter) {
			StartTurnForShooter();
		}
		else {
			StartTurnForKeeper();
		}
		
		CancelInvoke("TurnTimeout");
		ui.slider.SlideBack(0.0f);
		ui.swipeCanvas.SetActive(true);
	}
	
	protected virtual void StartTurnForShooter() {
		isReadyForSwipe = true;
	}
	
	protected virtual void StartTurnForKeeper() {
		isReadyForSwipe = false;
		// When the player is keeper, the computer shoots 1 second into the turn.
		this.Reinvoke("LaunchRandomBall", 1.0f);
	}
	
	protected virtual void StartRound() {
		currentTurn = 0;
		StartTurn();
	}
	
	protected virtual void StartMatch() {
		coinFlipModels.Toggle(false);
		ui.Toggle(true);
		SetRole(currentRole);
		Reset();
		StartRound();
	}
	
	public virtual void RestartMatch() {
		// Every pending timed step is cancelled before the coin flip replays, so that no callback
		// from the old match fires in the new one.
		InitMatch();
		timescaleInterpolator.Stop();
		CancelInvoke("TurnTimeout");
		CancelInvoke("LaunchRandomBall");
		CancelInvoke("CoinFlipFinished");
		CancelInvoke("FinishTurnWithSlider");
		CancelInvoke("FinishTurn");
		CoinFlipPlay();
	}
	
	protected virtual void TurnTimeout() {
		Debug.Log("[GC] Ball timed out");
		// A result already set, such as Gate, is kept. Only a result still in progress becomes
		// TimedOut.
		if(shotResult == ShotResult.InProgress) {
			shotResult = ShotResult.TimedOut;
		}
		TurnResult();
	}

	protected virtual void TurnResult() {
		Debug.Log("[GC] Turn Result");
		CancelInvoke("TurnTimeout");
		CancelInvoke("FinishTurn");

		turnEnded = true;

		bool playerShot = currentRole == initialRole;
		
		bool isPlayerTurnToShoot = (playerShot && currentRole != GameRole.Keeper) ||
									(!playerShot && currentRole == GameRole.Shooter);
		
		// In-progress, miss, gate and timeout all count as misses for whichever side was shooting.
		if(shotResult == ShotResult.InProgress ||
			shotResult == ShotResult.Miss ||
				shotResult == ShotResult.Gate ||
					shotResult == ShotResult.TimedOut) {

			ui.TurnResult(isPlayerTurnToShoot, matchInfo.round, false);

			if(isPlayerTurnToShoot) {
				matchInfo.playerMisses++;
			}
			else {
				matchInfo.opponentMisses++;
			}
		}
		else if(shotResult == ShotResult.Save) {
			ui.TurnResult(isPlayerTurnToShoot, matchInfo.round, false);

			if(isPlayerTurnToShoot) {
				matchInfo.playerSaves++;
			}
			else {
				matchInfo.opponentSaves++;	
			}
		}
		else if(shotResult == ShotResult.Goal) {
			ui.TurnResult(isPlayerTurnToShoot, matchInfo.round, true);

			if(isPlayerTurnToShoot) {
				matchInfo.playerGoals++;
			}
			else {
				matchInfo.opponentGoals++;	
			}
		}
		
		// Turns run 0 then 1 in each round, so the turn is last when currentTurn is 1. The round
		// is last from round index 4 with roundNum 5, and training matches never reach a last
		// round.
		isLastTurn = (currentTurn + 1 == 2);
		isLastRound = (matchInfo.round + 1 >= roundNum) && (!matchInfo.isTraining);

		ui.shotResultPopup.Play(shotResult, currentRole == GameRole.Keeper);
		// The popup shows for 0.7 s, then the slider runs, and FinishTurn comes 0.5 s later.
		Invoke("FinishTurnWithSlider", 0.7f);
	}

	void FinishTurnWithSlider() {
		Debug.Log("SPRAWDZAMY CZY SIE ZGADZA");
		ui.slider.SlideAndPause(0.8f);
		Invoke("FinishTurn", 0.5f);
		ui.swipeCanvas.SetActive(false);
	}
	
	protected virtual void FinishTurn() {
		Debug.Log("[GC] Finishing Turn");
		currentTurn++;
		// Roles swap after every turn, including the last one of a round.
		SwapRoles();
		Reset();
		
		if(isLastTurn) {
			FinishRound();
		}
		else {
			StartTurn();
		}
	}

	protected virtual void FinishRound() {
		matchInfo.round++;
		
		if(isLastRound) {
			// A tie after the last round adds an extra round. Before the last round, the match
			// stops early once either side can no longer be caught.
			if(matchInfo.CheckForDraw()) {
				ExtraRound();
			}
			else {
				FinishMatch();
			}
		}
		else if(matchInfo.HasPlayerWonBetweenRounds() || matchInfo.HasOpponentWonBetweenRounds()) {

			FinishMatch();
		}
		else {
			StartRound();
		}
	}

	protected void ExtraRound() {
		AchievementsController.UnlockAchievement (TypeOfAchievement.Penalty, "Tie breaker!");
		ui.shotResultPopup.Play(ShotResult.TieBreaker, false);
		ui.StartExtraRound();
		StartRound();
	}

	protected virtual void FinishMatch() {
		// FinishMatch rechecks for a draw and turns it into an extra round rather than a result.
		if(!matchInfo.CheckForDraw()) {
			Debug.Log("[GC] Match finished");
			CancelInvoke("FinishTurn");
			
			resultsModels.Enable(matchInfo.HasPlayerWon());
			ui.ShowMatchResults(matchInfo, !matchInfo.isChampionship);
			ui.slider.SlideBack(0.0f);
			
			if(matchInfo.HasPlayerWon()) {
				AchievementsController.UnlockAchievement (TypeOfAchievement.Penalty, "Did I win?");
				
				// A round count above roundNum means that extra rounds were played.
				if(matchInfo.round > roundNum) {
					AchievementsController.UnlockAchievement (TypeOfAchievement.Penalty, "Hope smasher");
				}
				if(matchInfo.opponentGoals == 0) {
					AchievementsController.UnlockAchievement (TypeOfAchievement.Penalty, "Piece of cake");
				}
			}
			else {
				AchievementsController.UnlockAchievement (TypeOfAchievement.Penalty, "It's judge's fault!");
			}
	
			cams.EnableMatchResultsCam();

			if(matchInfo.isChampionship) {
				if(Global.championship != null) {
					int goalDifference = matchInfo.playerGoals - matchInfo.opponentGoals;
					// A negative goal difference counts as zero.
					if(goalDifference < 0) goalDifference = 0;
					int championshipScore = goalDifference * 3 + matchInfo.playerSaves;

					bool hasWonChampionship = Global.championship.AdvancePhase(matchInfo.playerGoals, matchInfo.opponentGoals);

					// Winning the whole championship gives 30 coins, while a match win that does
					// not complete it gives 5.
					if(hasWonChampionship && matchInfo.HasPlayerWon()) {
						AchievementsController.UnlockAchievement (TypeOfAchievement.Penalty, "I'm number one!");

						Global.Currency += 30;
						ui.resultsPane.coinsAward.AwardPlayer(30);
					}
					else if(!hasWonChampionship && matchInfo.HasPlayerWon()) {
						Global.Currency += 5;
						ui.resultsPane.coinsAward.AwardPlayer(5);
					}
				}
			}
		}
		else {
			Debug.Log("[GC] Not finishing after all");
			ExtraRound();
		}
	}

	public void Pause() {
		savedTimescale = Time.timeScale;
		Time.timeScale = 0;
	}

	public void Resume() {
		Time.timeScale = savedTimescale;
	}

	public virtual void Reset() {
		SetTimescale(1.0f);
		// Undoes any slow motion and cancels a pending ShootAfterDelay so that a queued shot
		// cannot fire after the reset.
		Time.fixedDeltaTime = baseFixedDeltaTime;
		ball.Reset();
		keeper.Reset();
		shooter.Reset();
		cams.ShooterCamPlay((int)ShooterCamera.Animation.Idle);
		CancelInvoke("ShootAfterDelay");
	}

	public override void BallHit(GameTrigger.Type triggerType) {
		// Triggers are ignored once the turn's result has been counted.
		if(!turnEnded) {
			switch(triggerType) {
				case GameTrigger.Type.Goal: 	BallHitGoal(); break;
				case GameTrigger.Type.Gate:	 	BallHitGate(); break;
				case GameTrigger.Type.Keeper: 	BallHitKeeper(); break;
				case GameTrigger.Type.Miss:		BallHitMiss(); break;
			}
		}
	}
	
	protected virtual void BallHitGoal() {
		// A goal replaces an earlier save or gate result, because the ball can still go in after
		// touching the keeper or the post.
		if(shotResult == ShotResult.InProgress ||
				shotResult == ShotResult.Save ||
					shotResult == ShotResult.Gate) {
			
			Debug.Log("[GC] BallHit:GOAL");
				
			shotResult = ShotResult.Goal;
			TurnResult();
		}
	}

	protected virtual void BallHitGate() {
		if(shotResult == ShotResult.InProgress) {
			audioControl.PlayGateHit();
			if(Options.vibrationsEnabled) {
				Handheld.Vibrate();
			}
			
			Debug.Log("[GC] BallHit:GATE");
			shotResult = ShotResult.Gate;
			// A gate hit only marks the result and gives the ball 1 second to end up in the goal
			// or the keeper before the timeout settles it.
			this.Reinvoke("TurnTimeout", 1.0f);
		}
	}

	protected virtual void BallHitMiss() {
		if(shotResult == ShotResult.InProgress) {
			Debug.Log("[GC] BallHit:MISS");
			shotResult = ShotResult.Miss;
			TurnResult();
		}
	}

	protected virtual void BallHitKeeper() {
		if(shotResult == ShotResult.InProgress ||
				shotResult == ShotResult.Gate) {

			audioControl.PlaySave();
			
			Debug.Log("[GC] BallHit:SAVE");
			shotResult = ShotResult.Save;
			TurnResult();
		}
	}

	public virtual void BallStopped() {
		// A ball that stops with nothing decided times out 1 second later.
		if(shotResult == ShotResult.InProgress) {
			shotResult = ShotResult.TimedOut;
			this.Reinvoke("TurnTimeout", 1.0f);
		}
	}

	// Switcher GC
	public virtual void LeaveMatch() {
		Application.LoadLevel("Menu");
	}

	protected void SetTimescale(float newTimescale) {
		Time.timeScale = newTimescale;
	}

	public virtual void ShotInfoReceived(ShotInfo shotInfo) {
		audioControl.PlayWhistle();
		cams.ShooterCamPlay(1);
		
		lastShotInfo = shotInfo;
		
		bool isShotTypeCurve = false;
		
		// The ball is fired 1.1133333 s later, while the kick animation plays. In that time a
		// player who is keeper may already swipe.
		Invoke("ShootAfterDelay", 1.1133333f);
		shooter.PlayKick(isShotTypeCurve);
		isReadyForSwipe = (currentRole == GameRole.Keeper);
	}
	
	void ShootAfterDelay() {
		ball.Fire(lastShotInfo);
		audioControl.PlayKick();
		cams.ShooterCamPlay((int)ShooterCamera.Animation.Shoot);

		if(currentRole == GameRole.Keeper) {
			// If the player has not dived yet, normal speed comes back as the ball leaves; a
			// player who is shooter gets a random keeper dive instead.
			if (!keeper.moved) {
				timescaleInterpolator.BringTimescaleToNormal();
			}
		}
		else {
			LaunchRandomKeeper();
		}
	}

	protected override void MPChallengeReceived(string challengeString) {
		base.MPChallengeReceived(challengeString);
	}

	public void MPChallengeAccepted() {
		Global.hasAcceptedMultiplayer = true;
		Application.LoadLevel("Menu");
	}
	
	public void MPChallengeRejected() {
	}

	protected override void MPChallengeTerminated() {
		ui.challengePrompt.SetActive(false);
	}

	void OnApplicationPause(bool paused) {
		Debug.Log("[GC] Pausing");
	}

	void Update() {
		// Show the menu on Escape (Back on Android)
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ui.ShowMenuAction();
		}
	}	
}
