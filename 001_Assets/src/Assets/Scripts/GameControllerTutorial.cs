/*
 * Runs a scripted tutorial on the penalty controller, driven by a stage counter. In stage 0 the
 * player shoots, guided by an animated finger hint. In stage 1 the player keeps against an
 * automatically fired ball while time freezes until they swipe, and reaching stage 2 returns to
 * the menu. The ball-hit overrides judge each outcome locally, show a popup and schedule
 * FinishTurnWithSlider. FinishTurn then resets and asks SelectStage for the next step.
 */
using UnityEngine;

public class GameControllerTutorial : GameControllerPenalty {

	public Transform fingerPrefab;
	public GameObject fadePrefab;

	private Transform finger;
	private GameObject fade;
	/// <summary>
	/// 0 means shooting practice, 1 keeping practice, and 2 or more ends the tutorial.
	/// </summary>
	private int stage = 0;
	/// <summary>
	/// Set by a keeper swipe so that the pending freeze in SetZeroTimescale is skipped.
	/// </summary>
	private bool keeperLaunched = false;
	
	void Start() {
		StartMatch();
	}

	protected override void StartMatch() {
		Debug.Log ("[GC Tutorial: StartMatch");
		// Skips the coin flip and hides the UI, then forces the shooter role.
		coinFlipModels.Toggle(false);
		ui.Toggle(false);
		
		currentRole = GameRole.Shooter;
		shotResult = ShotResult.InProgress;
		SetRole(currentRole);
		Reset();
		StartTurnForShooter();
		ui.slider.SlideBack(0);
		ui.swipeCanvas.SetActive(true);
		Stage0();
	}
	
	protected override void FinishTurn() {
		// No roles are swapped. The next stage comes only from the counter.
		Reset();
		shotResult = ShotResult.InProgress;
		ui.slider.SlideBack(0);
		ui.swipeCanvas.SetActive(true);
		SelectStage();
	}

	public override void SwipeCancelled() {
		if(isReadyForSwipe) {
			if(currentRole == GameRole.Shooter) {
				ui.powerIndicator.Hide();
			}
		}
	}
	
	//This is called when swipe is finished
	public override void Swipe(Vector2 swipeVector, float swipeTime)
	{
		if(isReadyForSwipe) {
			isReadyForSwipe = false;
			// Removes the hint on the first swipe. Stage2 builds a new finger because this field
			// then tests as null.
			if(finger != null) {
				Destroy(finger.gameObject);
			}
			if (currentRole == GameRole.Shooter) {
				ui.powerIndicator.StopShot();
				LaunchBall(swipeVector, swipeTime);
			}
			else if(currentRole == GameRole.Keeper) {
				keeperLaunched = true;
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
	
	
	private void ShowShotResult() {
		// Every outcome path ends here, and FinishTurnWithSlider runs 0.7 s later.
		CancelInvoke("TurnTimeout");
		ui.shotResultPopup.Play(shotResult, currentRole == GameRole.Keeper);
		Invoke("FinishTurnWithSlider", 0.7f);
	}

	private void Stage0() {
		finger = Instantiate(fingerPrefab);
		finger.parent = ball.transform;
		finger.localPosition = new Vector3(-1, 1, 2);
		finger.localScale = Vector3.one * 4;
		finger.localEulerAngles = new Vector3(0, 180, 90);
		// Loops a 0.25-unit diagonal nudge each second in ball-local space as a swipe hint.
		iTween.MoveBy(finger.gameObject, iTween.Hash("amount", new Vector3(0.25f, 0.25f, 0), 
		                                             "islocal", true, "easetype", iTween.EaseType.linear, 
		                                             "time", 1f, "looptype", iTween.LoopType.loop));

		shotResult = ShotResult.InProgress;
		isReadyForSwipe = true;
	}

	private void Stage1() {
		fade = Instantiate(fadePrefab);
		fade.SetActive(true);
		Transform shadow = fade.transform.GetChild(0);
		iTween.MoveBy(shadow.gameObject, iTween.Hash("amount", new Vector3(-0.1f, 0, 0), 
		                                             "islocal", true, "easetype", iTween.EaseType.linear, 
		                                             "time", 0.5f, "looptype", iTween.LoopType.loop));
		Invoke("Stage1c", 2);
	}

	private void Stage1c() {
		shotResult = ShotResult.InProgress;
		isReadyForSwipe = true;
		fade.SetActive(false);
		currentRole = GameRole.Shooter;
		SetRole(currentRole);
		StartTurnForShooter();
		ui.powerIndicator.gameObject.SetActive(true);
	}

	private void Stage2() {
		shotResult = ShotResult.InProgress;
		keeperLaunched = false;
		currentRole = GameRole.Keeper;
		SetRole(currentRole);
		isReadyForSwipe = false;
		// The ball is fired automatically toward the player in goal.
		LaunchBall(new Vector2(50, 120), 0.2f);
		
		if(finger == null) {
			finger = Instantiate(fingerPrefab);
		
			finger.parent = keeper.transform;
			finger.localPosition = new Vector3(1.5f, 1.5f, -2);
			finger.localScale = Vector3.one * 4;
			finger.localEulerAngles = Vector3.zero;
		}
		// ignoretimescale keeps the finger moving after SetZeroTimescale freezes time.
		iTween.MoveBy(finger.gameObject, iTween.Hash("amount", new Vector3(-1.5f, 0, 0), "ignoretimescale", true,
		                                             "islocal", true, "easetype", iTween.EaseType.linear, 
		                                             "time", 1f, "looptype", iTween.LoopType.loop));
		// One second after the kick, time freezes unless the player has already swiped.
		Invoke("SetZeroTimescale", 1);
	}
	
	private void SetZeroTimescale() {
		if(!keeperLaunched) {
			SetTimescale(0);
		}
	}
	
	private void SelectStage() {
		if(stage == 0) {
			Stage0();
		}
		else if(stage == 1) {
			Stage2();
		}
		else {
			// If UnlockAchievement returns true the menu loads at once, otherwise after 2.5 s.
			if(AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty, "Freshman")) {
				BackToMenu();
			}
			else {
				Invoke("BackToMenu", 2.5f);
			}
		}
	}

	private void BackToMenu() {
		Application.LoadLevel("Menu");
	}

	/////////////////////////////////BALL EVENTS/////////////////////////////////////

	protected override void BallHitGoal() {
		// Gate and TryAgain are also accepted, so a post hit followed by a goal still counts. A
		// goal in stage 0 advances the stage. In later stages it becomes TryAgain and the stage
		// repeats.
		if(shotResult == ShotResult.InProgress
		   || shotResult == ShotResult.Gate || shotResult == ShotResult.TryAgain) {
			Debug.Log("[GC] BallHit:GOAL");
			if(stage < 1) {
				shotResult = ShotResult.Goal;	
				stage++;
			}
			else {
				shotResult = ShotResult.TryAgain;
			}
			ShowShotResult();
		}
	}
	
	protected override void BallHitGate() {
		if(shotResult == ShotResult.InProgress) {
			audioControl.PlayGateHit();
			Debug.Log("[GC] BallHit:GATE");
			shotResult = ShotResult.TryAgain;
			// A post hit does not end the turn at once. TurnTimeout shows the result a second
			// later unless a goal comes first.
			this.Reinvoke("TurnTimeout", 1f);
		}
	}
	
	protected override void BallHitMiss() {
		if(shotResult == ShotResult.InProgress) {
			Debug.Log("[GC] BallHit:MISS");
			shotResult = ShotResult.TryAgain;
			ShowShotResult();
		}
	}
	
	protected override void BallHitKeeper() {
		// A save advances the stage whichever role the player has.
		if(shotResult == ShotResult.InProgress || shotResult == ShotResult.Gate) {
		audioControl.PlaySave();
			Debug.Log("[GC] BallHit:SAVE");
			shotResult = ShotResult.Save;
			ShowShotResult();
			stage++;
		}
	}

	public override void BallStopped() {
		if(shotResult == ShotResult.InProgress) {
			shotResult = ShotResult.TryAgain;
			ShowShotResult();
		}
	}

	protected override void TurnTimeout() {
		Debug.Log("[GC] Ball timed out");
		// Only an in-progress result becomes TimedOut. A TryAgain from a post hit is kept and
		// shown as it is.
		if(shotResult == ShotResult.InProgress) {
			shotResult = ShotResult.TimedOut;
		}
		ShowShotResult();
	}
}
