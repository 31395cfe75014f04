using UnityEngine;

/// <summary>
/// Training mode: turns repeat without end and roles change only on request.
/// </summary>
public class GameControllerTraining : GameControllerPenalty {

	// Use this for initialization
	void Start () {
		AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty, "Work it out");
		StartMatch();
	}

	protected override void FinishTurn() {
		// No role swap here, so the same role plays again straight away.
		Reset();                    //resets ball & camera info
		StartTurn();
	}

	/// <summary>
	/// Additional feature included in Training Mode
	/// </summary>
	public override void SwapRolesAndRestart() {
		SwapRoles();

		//WARNING: These 3 lines are required to prevent the FinishTurnWithSlider(), FinishTurn() and LaunchRandomBall() actions
		//from being called twice right after swapping persons in the Training Mode.
		//That (in single shots) caused one inbetween reset, which in
		//consequence caused showing wrong (the opposite) role and the font+camera appeared wrong.
		CancelInvoke("LaunchRandomBall");
		CancelInvoke("FinishTurnWithSlider");
		CancelInvoke("FinishTurn");

		FinishTurn();				//FinishTurn() must be called here explicitly - using 'SwipeCancelled()'
										//to launch FinishTurn() does not work correctlt (FinishTurn() call fails)
	}
}
