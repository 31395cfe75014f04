/*
 * Slides a label and two mode panes into place on Show and back out on Hide, while the back button
 * fades over the same 0.4 s.
 */
using UnityEngine;
public class MPModePickPane : MMPane {

	public GameObject penaltyPane, timeAttackPane, label, back;
	
	public override void Show (string nextAction, string previousAction, string cancelAction) {
		base.Show(nextAction, previousAction, cancelAction);		
				
		iTween.FadeTo(back,1,0.4f);
		iTween.MoveTo(label,iTween.Hash("y",50f,"islocal",true,"time",0.4f));
		iTween.MoveTo(penaltyPane,iTween.Hash("x",-60f,"islocal",true,"time",0.4f));
		iTween.MoveTo(timeAttackPane,iTween.Hash("x",-20f,"islocal",true,"time",0.4f));
		Invoke("ShowingFinished",0.45f);
	}
	
	
	public override void Hide () {
		base.Hide();

		iTween.FadeTo(back,0,0.4f);
		iTween.MoveTo(label,iTween.Hash("y",80f,"islocal",true,"time",0.4f));
		iTween.MoveTo(penaltyPane,iTween.Hash("x",-150f,"islocal",true,"time",0.4f));
		iTween.MoveTo(timeAttackPane,iTween.Hash("x",70f,"islocal",true,"time",0.4f));
		Invoke("HidingFinished",0.45f);
	}
	
	/// <summary>
	/// Each action writes nextAction and control.mpMode before calling NextAction: penalty is mode
	/// 0 and routes to ShowMPStadiums, and challenge is mode 1 and routes to MPOpenFriendlist.
	/// </summary>
	private void PenaltyAction () {
		nextAction = "ShowMPStadiums";
		control.mpMode = 0;
		NextAction();
	}
	
	private void ChallengeAction () {
		nextAction = "MPOpenFriendlist";
		control.mpMode = 1;
		NextAction();
	}

	
}
