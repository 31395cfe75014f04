/*
 * Runs a single-player challenge round on top of GameControllerBase: InitMatch wires the UI,
 * materials and trigger events, InitTurn resets the counters for the level mode and shows the
 * start popup, and StartMatch starts the timer. Each swipe goes through Swipe, CreateShotInfo and
 * ShotInfoReceived to fire the ball. GameTrigger results come back through BallHit, which counts
 * shields and schedules BallReset. BallReset re-arms swiping after a short delay or, once balls or
 * shields run out, offers a powerup or schedules FinishMatch, which awards trophies, coins,
 * unlocks and achievements. The isReadyForSwipe flag gates every shot.
 */
using UnityEngine;

public class GameControllerChallenge : GameControllerBase
{
	#region References
	public LevelController levelController; // Main level controller
	public SPUIControl ui; // Main script in UI instance
	public Material[] ballMats; // Available ball materials
    #endregion


    #pragma warning disable 0649 // disables 'is never used warning'

    public bool restartFromUI; // Flag to determine if match should be restarted
    public bool isPlayerReady; // MP: Flag if local player pressed Okay button

	#pragma warning restore 0649

	#region Internal variables
	// Info about match
	protected MatchInfo matchInfo;
	
	// Values of shield, balls and game points left
	protected int score = 0;
	protected int minionScore = 0;
	/// <summary>
	/// In the ball modes this holds the balls left and drops by one per shot; in OnlyTimeMode it
	/// starts at 0 and counts shots upward instead.
	/// </summary>
	protected int balls;
    /// <summary>
    /// Counted only by goals in OnlyTimeMode and reset only when a turn starts in that mode.
    /// </summary>
    protected int shieldsCompleted = 0;
    /// <summary>
    /// In the ball modes this counts down from ShieldsInLevel on each goal and ends the round at 0;
    /// OnlyTimeMode sets it to -1 and never decrements it, so it never reaches 0 there.
    /// </summary>
    protected int shields;

	// Info needed to reproduce gameplay
	protected ShotInfo lastShotInfo;

	// Performance-related things
	protected bool gateHit = false;

	// Flag to determine if match has ended
	protected bool turnEnded = false;

	#region MP Internal variables
	// MP Flags
	protected bool isMPReady = false;
	protected bool isMPOpponentReady = false; // Flag if both players are ready
	protected bool isMPSendingState = false; // Flag to determine if state is being sent to a remote guest
	protected bool isMPStateBeingRejected = false; // Flag to determine if state is being rejected

	/// <summary>
	/// Read only by StartMatch when IsMp returns true, so that the leader alone sets up the timer.
	/// </summary>
	protected bool isMPLeader = false;

	// Ball teleportation vars
	protected uint mpCurrentStateID = 0; // ID of the current state
	
	// MP Stuff
	protected GameRole mpNextRole;
	#endregion

	#endregion

	#region Public variables
	/// <summary>
	/// While true, BallHit treats every trigger, a goal included, like a miss: the ball resets
	/// after a second and no shield is counted.
	/// </summary>
	public static bool wasNotActive = false;
	public static bool isActive;
	#endregion

	#region MP variables
	protected MPGamePhase mpPhase = MPGamePhase.InvitationScreen;
	#endregion

	protected GameStateSender gameStateSender;
	/// <summary>
	/// Looked up in InitMatch, so ToggleKeeper depends on InitMatch having run.
	/// </summary>
	protected ShadowController shadowController;

	/// <summary>
	/// Order matters here: the base call sets the time scale and fixed step first, matchInfo is
	/// stored before ui.Init reads it, and BallHit is subscribed before InitTurn prepares the first
	/// round.
	/// </summary>
	public override void InitMatch(MatchInfo matchInfo)
	{
		Debug.Log("[GC] InitMatch: Subclass");
		base.InitMatch(matchInfo);
		this.matchInfo = matchInfo;
		ui.Init(this.matchInfo);
		shadowController = GetComponentInChildren<ShadowController>();		
		resultsMaterial.mainTexture = matchInfo.player.GetUniformTexture();
		ui.restartButton.SetActive(true);
		ball.GetComponent<Renderer>().material = ballMats[0];

		RegisterForChallengeEvents();

		
		InitTurn();
	}

	/// <summary>
	/// Resets the per-round state and the level. The ball modes take their balls and shields from
	/// the level; OnlyTimeMode uses balls as a shot count and sets shields to -1. Swiping stays off
	/// until a BallReset schedules EnableReadyForSwipe.
	/// </summary>
	public virtual void InitTurn()
	{
		Debug.Log("[GC] Init Turn");
		// Must run before the level mode and the ball and shield counts are read below.
		levelController.Init();
		matchInfo.Reset();
		ui.restartButton.SetActive(true);
		ui.backToMenu.SetActive(true);
		resultsModels.Disable();
		ui.Reset();		
		isReadyForSwipe = false;
        Debug.Log("isReadyForSwipe = false 01");
        score = 0;
		minionScore = 0;
		restartFromUI = false;
		gateHit = false;
		turnEnded = false;

		cams.Reset();
		cams.EnableChallengeCam();


		if(levelController.currentLevelMode == LevelMode.BallsAndTimeMode || levelController.currentLevelMode == LevelMode.BallsLimitMode)
		{
			shields = levelController.ShieldsInLevel(); // Shields in current level
			balls = levelController.BallsInLevel(); // Balls in current level
			ui.SetBallsLeft(balls);
		}
		else if(levelController.currentLevelMode == LevelMode.OnlyTimeMode)
		{
			balls = 0;
			// The -1 keeps every "shields == 0" check from ever ending a time-only round.
			shields = -1;
			shieldsCompleted = 0;
			ui.HideBallsLeft();
		}
		
		ui.ShowPopup();
	}

	/// <summary>
	/// Shows the UI and starts the timer; in multiplayer only the leader starts it. The swipe
	/// canvas is enabled, but shots still wait for isReadyForSwipe.
	/// </summary>
	public virtual void StartMatch()
	{
		Debug.Log("[GC MP] StartMatch");
		ui.Toggle(true);
		if(IsMp() == false)
        {
            ui.SetupTimer();
        }
        else
        {
            if (isMPLeader == true)
                ui.SetupTimer();
        }

		if(levelController.keeperEnabled) keeper.Reset();

		ui.swipeCanvas.SetActive(true);
	}

	/// <summary>
	/// Re-initialises the turn and cancels the named coroutine and invoke before starting again, so
	/// nothing scheduled in the old round fires into the new one.
	/// </summary>
	public virtual void RestartMatch()
	{
		InitTurn();
		StopCoroutine("ChangeTimescaleToRealtime");
		CancelInvoke("LaunchRandomBall");
		StartMatch();
	}

	/// <summary>
	/// Grades the round by mode: OnlyTimeMode compares the score with the copper, silver and gold
	/// thresholds, while the ball modes need every shield destroyed and then grade by the balls
	/// left.
	/// </summary>
	public virtual void FinishMatch()
	{			
		// FinishMatch is scheduled from several places, BallHit and BallReset among them, so this
		// guard makes it run once per turn; turnEnded is cleared only by InitTurn.
		if(turnEnded || restartFromUI)
			return;

		Debug.Log("[GC] Match finished");
        
		// Next ball reset cancelled to avoid match after match
		turnEnded = true;
		ui.powerIndicator.Hide();
		isReadyForSwipe = false;
        Debug.Log("isReadyForSwipe = false 02");

		ui.ShowMatchResults(matchInfo, score);

		if(levelController.currentLevelMode == LevelMode.OnlyTimeMode)
		{
            // If player has passed the copper score, then unlock Achievement "That was easy"
            if (score >= levelController.currentCopper)
            {
                AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "That was easy");
                // Stored trophy for this challenge, -1 if none. Each branch writes only a higher
                // tier, so replaying never downgrades it.
                int trophyscore = PlayerPrefs.GetInt("trophy" + Global.matchInfo.challengeNum, -1);
                if (score >= levelController.currentCopper && score < levelController.currentSilver)
                {
                    ui.ShowTrophy(0);
                    
                    ui.resultsPane.coinsAward.AwardPlayer(5);
                    Global.Currency += 5;
                    if (trophyscore == -1)
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 0);
                }
                else if (score >= levelController.currentSilver && score < levelController.currentGold)
                {
                    ui.ShowTrophy(1);
                    
                    ui.resultsPane.coinsAward.AwardPlayer(10);
                    Global.Currency += 10;
                    if (trophyscore < 1)
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 1);
                }
                else if (score >= levelController.currentGold)
                {
                    ui.ShowTrophy(2);
                    // Gold pays in proportion to the score: pointsPerCoin = gold / 15, so a score
                    // exactly at gold earns 15 coins; with gold 3000 that is 200 points per coin,
                    // and a score of 4100 earns floor(20.5) = 20.
                    float pointsPerCoin = levelController.currentGold / 15f;
                    int coins = Mathf.FloorToInt(score / pointsPerCoin);
                    
                    Global.Currency += coins;
                    ui.resultsPane.coinsAward.AwardPlayer(coins);
                    if (trophyscore < 2)
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 2);
                }
                // Advances the unlock pointer only when the level just beaten is the highest one
                // unlocked, capped by MaxLevel and 32, and saves it.
                if (levelController.CurrentLevel == Global.unlockedChallenge && levelController.CurrentLevel < levelController.MaxLevel && levelController.CurrentLevel < 32)
                { Global.unlockedChallenge++; PlayerPrefs.SetInt("unlockedChallenge", Global.unlockedChallenge); }

                // These checks are independent, so one high score unlocks every lower milestone as
                // well.
                if (score > 1000)
                {
                    AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "This is only warmup");
                }

                if (score > 2000)
                {
                    AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "I can do it better");
                }

                if (score > 5000)
                {
                    AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Impressive skill");
                }

                if (score > 10000)
                {
                    AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Master level");
                }

                ui.ShowNextButton();
                resultsModels.Enable(true);
                ui.resultsPane.result.material = ui.resultsPane.resultWinMat;
            }
            else
            {
                // Add achievement for failing many times
                AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "So many shields");
                ui.ShowTrophy(-1);
                ui.HideNextButton();
                resultsModels.Enable(false);
                ui.resultsPane.result.material = ui.resultsPane.resultLoseMat;
                ui.resultsPane.MPPlayAgain.SetActive(true);
                ui.menuBar.SetActive(false);
            }
		}
        else if (levelController.currentLevelMode == LevelMode.BallsAndTimeMode || levelController.currentLevelMode == LevelMode.BallsLimitMode)
		{
            ui.ShowTrophy(-1);
			
			// If all shields are destroyed, then unlock Achievement "That was easy"
            if (shields == 0)
            {
                AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "That was easy");
                // Spare balls are split into thirds. With 10 balls and 4 shields, step = 7/3 ≈
                // 2.33, so 0–1 balls left gives tier 0, 2–3 tier 1 (floor of 4.67 is 4) and 4 or
                // more tier 2.
                float trophyStep = (levelController.BallsInLevel() - levelController.ShieldsInLevel() + 1) / 3f;
                int trophyscore = PlayerPrefs.GetInt("trophy" + Global.matchInfo.challengeNum, -1);
                if (balls >= 0 && balls < Mathf.FloorToInt(trophyStep))
                {
                    ui.ShowTrophy(0);
                    
                    ui.resultsPane.coinsAward.AwardPlayer(5);
                    Global.Currency += 5;
                    if (trophyscore == -1)
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 0);
                }
                else if (balls >= Mathf.FloorToInt(trophyStep) && balls < Mathf.FloorToInt(2f * trophyStep))
                {
                    ui.ShowTrophy(1);
                    
                    ui.resultsPane.coinsAward.AwardPlayer(10);
                    Global.Currency += 10;
                    if (trophyscore < 1)
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 1);
                }
                else if (balls >= Mathf.FloorToInt(2f * trophyStep))
                {
                    ui.ShowTrophy(2);
                    
                    ui.resultsPane.coinsAward.AwardPlayer(15);
                    Global.Currency += 15;

                    if (trophyscore < 2)
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 2);
                }
                if (levelController.CurrentLevel == Global.unlockedChallenge && levelController.CurrentLevel < levelController.MaxLevel && levelController.CurrentLevel < 32)
                { Global.unlockedChallenge++; PlayerPrefs.SetInt("unlockedChallenge", Global.unlockedChallenge); }

                ui.ShowNextButton();
                resultsModels.Enable(true);
                ui.resultsPane.result.material = ui.resultsPane.resultWinMat;

                // All challenges are unlocked
                if (Global.unlockedChallenge == 32 && levelController.CurrentLevel == 32)
                {
                    AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Great success!");
                }
            }
            else
            {
                // Add achievement for failing many times
                AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "So many shields");
                ui.HideNextButton();
                resultsModels.Enable(false);
                ui.resultsPane.result.material = ui.resultsPane.resultLoseMat;
                ui.resultsPane.MPPlayAgain.SetActive(true);
                ui.menuBar.SetActive(false);
            }			
        }
		
		// Checked on every finish, win or lose, against the total count of unlocked challenges.
		if (Global.unlockedChallenge == Global.challengesInMode)
		{
			AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Balls of fury");
		}
		else if (Global.unlockedChallenge == 2 * Global.challengesInMode)
		{
			AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Hurry up!");
		}
		else if (Global.unlockedChallenge == 3 * Global.challengesInMode)
		{
			AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Great success!");
		}

		Debug.Log("Global.unlockedChallenge = " + Global.unlockedChallenge);
		cams.EnableMatchResultsCam();
	}

	/// <summary>
	/// Schedules BallReset through Invoke instead of calling it inline.
	/// </summary>
	public void Reset()
	{
		Invoke("BallReset", 0f);
			
		if(levelController.keeperEnabled) 
			keeper.Reset();
	}
    
	/// <summary>
	/// Subscribed to GameTrigger.TriggerFiredEvent in InitMatch. Keeper saves, misses and gate hits
	/// reset the ball after a second. A goal resets it at once; in the ball modes it also removes a
	/// shield and schedules FinishMatch when the last one falls, and in OnlyTimeMode it only counts
	/// the shield.
	/// </summary>
	public override void BallHit(GameTrigger.Type type)
	{
		if(type == GameTrigger.Type.Keeper || type == GameTrigger.Type.Miss || wasNotActive == true)
		{
			// BallReset cancels every pending BallReset, so several triggers inside this second
			// collapse into one reset.
			Invoke("BallReset", 1f); // Reset ball after 1 second
			
			if(levelController.keeperEnabled) 
				keeper.Reset();
		}
		else if(type == GameTrigger.Type.Goal)
		{
            if ((levelController.currentLevelMode == LevelMode.BallsAndTimeMode) || (levelController.currentLevelMode == LevelMode.BallsLimitMode))
            {
                if(wasNotActive == false)
                {
                    shields--;
                    // With shields at 0, BallReset leaves swiping disabled, so no shot can be
                    // taken before FinishMatch runs. If balls are also 0, BallReset schedules
                    // FinishMatch too, and the turnEnded guard drops the second call.
                    BallReset();

                    if(shields == 0 && !restartFromUI) Invoke("FinishMatch", 1f); // If no shields remain matches ends in a second
                }
            }

			if(levelController.currentLevelMode == LevelMode.OnlyTimeMode) 
			{
				shieldsCompleted++;
                BallReset();
			}
		}
		else if(type == GameTrigger.Type.Gate)
		{
			// Read through GateHit and cleared by the next BallReset.
			gateHit = true;
			Invoke("BallReset", 1f);
			
			if(levelController.keeperEnabled) 
				keeper.Reset();
		}
	}

	/// <summary>
	/// Decides what follows a shot. With no balls left in a ball mode it parks the ball and either
	/// offers the powerup popup while shields remain or schedules FinishMatch. Otherwise it resets
	/// the keeper and ball and, unless all shields are gone, re-enables swiping 0.15 s later.
	/// </summary>
	protected virtual void BallReset()
	{
		Debug.Log("Ball Reset Called !");
		ui.powerIndicator.Hide();
		// Drops any other scheduled BallReset so it does not reset the ball a second time.
		CancelInvoke("BallReset");

		if(balls == 0)
		{
			if(levelController.currentLevelMode == LevelMode.BallsAndTimeMode || levelController.currentLevelMode == LevelMode.BallsLimitMode)
			{
                ball.Reset();
                gateHit = false;
                isReadyForSwipe = false;
                Debug.Log("isReadyForSwipe = false 03");
                if (Global.Currency >= 0 && shields != 0 && !restartFromUI)
				{
					ui.ShowPowerupPopup(0);
				}
                else if (!restartFromUI)
                {
                    Invoke("FinishMatch", 1f); // If no balls remain matches ends in a second
                }

				return;
			}
		}
		
		if(levelController.keeperEnabled) keeper.Reset();
		ball.Reset();
		gateHit = false;
		Debug.Log("shields = " + shields + ", levelController.currentLevelMode = " + levelController.currentLevelMode);

		if(shields == 0)
		{
			if(levelController.currentLevelMode == LevelMode.BallsAndTimeMode || levelController.currentLevelMode == LevelMode.BallsLimitMode)
			{
				isReadyForSwipe = false; 
                Debug.Log("isReadyForSwipe = false 04");
                return;
			}
		}
		
		// A swipe during this 0.15 s window finds isReadyForSwipe false and is rejected by Swipe.
		Invoke("EnableReadyForSwipe", 0.15f);
	}

    void EnableReadyForSwipe ()
    {
        isReadyForSwipe = true;
        Debug.Log("isReadyForSwipe = true 01");
    }
		
	public virtual void LeaveMatch()
	{
		// Returns to the menu scene.
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Polled by the swipe input to decide whether a swipe may begin.
	/// </summary>
	public override bool SwipeStarted()
	{
		return isReadyForSwipe;
	}

	/// <summary>
	/// Clears the ready flag before firing, so a second swipe can't launch until BallReset re-arms
	/// it. The ball modes spend a ball and update the counter; OnlyTimeMode counts the shot upward.
	/// </summary>
	public override void Swipe(Vector2 swipeVector, float swipeTime)
	{
		if(isReadyForSwipe)
		{
			isReadyForSwipe = false;
            Debug.Log("isReadyForSwipe = false 05");
            if(levelController.currentLevelMode == LevelMode.BallsAndTimeMode || levelController.currentLevelMode == LevelMode.BallsLimitMode)
			{
				balls--;
				ui.SetBallsLeft(balls);
			}
			else if(levelController.currentLevelMode == LevelMode.OnlyTimeMode)
			{
				balls++;
			}

            LaunchBall(swipeVector, swipeTime);
		}		
		else // Not ready for swipe
		{
            // isReadyForSwipe is false here, so SwipeCancelled does nothing, and the indicator has
            // to be hidden explicitly on the next line.
            SwipeCancelled();
            ui.powerIndicator.Hide();
            Debug.Log("[GC] Not ready for swipe");
		}						
	}

	public override void SwipeCancelled()
	{			
		if(isReadyForSwipe)
		{	
			ui.powerIndicator.Hide();
		}
	}

	// External user swipe vector
    public void LaunchBall(Vector2 launchVector, float launchTime)
    {
		// Kept in lastShotInfo, which ShootAfterDelay reads when it fires the ball.
		lastShotInfo = CreateShotInfo(launchVector, launchTime);
		ShotInfoReceived(lastShotInfo);
    }

	#region MP and LAN only
	protected ShotInfo CreateShotInfo(Vector2 launchVector, float launchTime)
	{
		return CreateShotInfo(launchVector.x, launchVector.y, launchTime);
	}

    /// <summary>
    /// Maps a screen swipe to a shot. x is the swipe's horizontal unit component times 150; y grows
    /// with the vertical length above 70, clamped to 0–170 and times 0.6, so at most 102; z is
    /// fixed at 300. The vector is normalised and scaled by (1.5 − time/2.4)·220, so quicker swipes
    /// shoot harder. Example: swipe (0, 240) in 0.6 s gives (0, 102, 300), normalised, then times
    /// 1.25·220 = 275.
    /// </summary>
    protected ShotInfo CreateShotInfo(float launchVectorX, float launchVectorY, float launchTime)
    {
    	float magnitude = Mathf.Sqrt(launchVectorX * launchVectorX + launchVectorY * launchVectorY);
		
        float x = launchVectorX / magnitude * 150f;
		float y = 0.6f * Mathf.Clamp(launchVectorY - 70f, 0f, 170f);
		float z = 300f;
        Vector3 direction = new Vector3(x, y, z);
		direction /= direction.magnitude;
		direction *= 1.5f - (launchTime / 2.4f);
		direction *= 220f;

		return new ShotInfo(direction);
    }
	#endregion

    /// <summary>
    /// Stores the shot, fires it and clears the ready flag, which also holds for callers that reach
    /// here without going through Swipe.
    /// </summary>
    public virtual void ShotInfoReceived(ShotInfo si)
    {
        lastShotInfo = si;
		
		ShootAfterDelay();
        
		isReadyForSwipe = false;
        Debug.Log("isReadyForSwipe = false 06");
    }

	/// <summary>
	/// Fires the ball, plays the kick sound and, if the level has a keeper, sends it to a random
	/// dive spot in the same step.
	/// </summary>
	protected virtual void ShootAfterDelay()
	{
		ball.Fire(lastShotInfo);

		// Play sounds
		audioControl.PlayKick();

		if(levelController.keeperEnabled) 
			LaunchRandomKeeper();
	}


    public void LaunchRandomKeeper()
    {
		// Two independent random draws: the first argument spans about −0.83 to 0.83, the second
		// −0.24 to 0.96.
		keeper.MoveToShotPosition(-(Random.value * 500f - 250f) / 300f, (Random.value * 300f - 60f) / 250f);
    }
	
	/// <summary>
	/// Each counter change is pushed to the UI straight away.
	/// </summary>
	public void IncreaseScore(int amount)
	{
		score += amount;
		ui.SetScore(score);
	}

	public void IncreaseMinionScore(int amount)
	{
		minionScore += amount;
		ui.SetMinionScore(minionScore);
	}

	public void AddBalls(int amount)
	{
		balls += amount;
		ui.SetBallsLeft(balls);
	}
    
    // Resets the TimeAttack timer to 15 seconds upon completion of shield
	public void AddTime(int seconds)
	{
        ui.minutes = 0;
        ui.seconds = 15;

        ui.SetupTimer();
	}
	#region External methods
	public int Score
	{
		get { return score; }
	}
	
	public int MinionScore
	{
		get { return minionScore; }
	}
	
	/// <summary>
	/// True from a gate trigger until the next BallReset.
	/// </summary>
	public bool GateHit
	{
		get { return gateHit; }
	}
	#endregion
	/// <summary>
	/// Uses shadowController, so InitMatch must have run first.
	/// </summary>
	public virtual void ToggleKeeper(bool enable)
	{
		// Enables or disables Keeper
		keeper.gameObject.SetActive(enable);
		shadowController.ToggleShadowFor(keeper.hips,enable);
	}

    #region Multiplayer Game Data Related
    /// <summary>
    /// Removes the BallHit subscription added in InitMatch; otherwise the static event would keep
    /// calling this destroyed object.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("[GC] UNREGISTERING FROM EVENTS");
        
		UnregisterFromMultiEvents();
    }

    #region Listeners
    protected override void MPChallengeReceived(string challengeString)
	{
		base.MPChallengeReceived(challengeString);
	}
	
	protected override void MPChallengeTerminated()
	{
		base.MPChallengeTerminated();
        ui.challengePrompt.SetActive(false);
	}

	/// <summary>
	/// Sets the global flag before loading the menu scene.
	/// </summary>
	public void MPChallengeAccepted()
	{
		Global.hasAcceptedMultiplayer = true;
		Application.LoadLevel("Menu");
	}
	
	public void MPChallengeRejected()
	{
	}

    #endregion

    /// <summary>
    /// Returns false in this class, so StartMatch always starts the timer locally.
    /// </summary>
    public virtual bool IsMp()
    {
        return false;
    }

    #endregion

	/// <summary>
	/// The Escape key opens the in-game menu.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ui.ShowMenuAction();
		}
	}
}
