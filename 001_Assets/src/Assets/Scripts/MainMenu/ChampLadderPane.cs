/*
 * Animates a championship bracket on the main menu. Show first paints flag balls from the current
 * championship, then grows the bracket lines through staggered tween delays. Hide runs the same
 * pieces back in reverse order. FillFlags reads Global.championship, creating one when none
 * exists, and uses the championship phase to decide which flag slots to paint and which to hide.
 * The timing is matched by hand: each Invoke delay for ShowingFinished and HidingFinished equals
 * the end of the last tween, so changing any delay or duration here means changing those Invoke
 * delays too.
 */
using UnityEngine;

public class ChampLadderPane : MMPane {

	public GameObject backLD;
	/// <summary>
	/// Faded in and out together with backLD; it is also deactivated when the championship is
	/// finished, and FillFlags reactivates it on every Show.
	/// </summary>
	public GameObject nextLD;
	public GameObject ladderBarUp;
	public GameObject ladderFinals;
	public GameObject ladderBG;
	public GameObject ladderBarDown;
	/// <summary>
	/// Bracket line segments, indexed 0 to 21 in the order they grow; Show and Hide index every one
	/// of them directly, so the array needs at least 22 entries.
	/// </summary>
	public GameObject[] ladders;
	/// <summary>
	/// Flag balls by bracket slot: 0 to 7 are quarter-finalists, 8 to 11 semi-finalists, 12 and 13
	/// finalists and 14 the winner, so at least 15 entries are needed.
	/// </summary>
	public Renderer[] flags;
	public NationPickIndicator indicator;
		
	/// <summary>
	/// The indicator starts disabled and inactive; only a quarter-phase Show brings it back,
	/// through a delayed Enable call.
	/// </summary>
	public override void Init() {		
		base.Init();

		indicator.Init();
		indicator.enabled = false;
		indicator.gameObject.SetActive(false);

	}
	
	public override void Show (string nextAction, string previousAction, string cancelAction) {
		base.Show(nextAction, previousAction, cancelAction);

		// Runs after base.Show, so in the finished phase its previousAction assignment is the last
		// one made during Show; the balls are also textured before they scale up.
		FillFlags();

		iTween.FadeTo(nextLD, iTween.Hash("alpha",1,"time",0.5f));
		iTween.FadeTo(backLD, iTween.Hash("alpha",1,"time",0.5f));
		// Bars and background come in first; ladderBarDown slides down from the upper bar's height
		// with an instant fade-in at the same 0.3 s delay.
		iTween.MoveTo(ladderBarUp, iTween.Hash("position",new Vector3(-23.95049f,60.90917f,371.3769f),"time",0.5f));
		iTween.FadeTo(ladderFinals, iTween.Hash("alpha",1,"time",0.5f,"delay",0.5f));
		iTween.ScaleTo(ladderBG, iTween.Hash("scale",new Vector3(250,41.99871f,0.06391574f),"time",0.8f,"delay",0.3f,"easetype","easeOutBack"));
		iTween.MoveTo(ladderBarDown, iTween.Hash("position",new Vector3(-23.95049f,6.024204f,371.3769f),"time",0.8f,"delay",0.3f,"easetype","easeOutBack"));
		iTween.FadeTo(ladderBarDown, iTween.Hash("alpha",1,"time",0.01f,"delay",0.3f));
		// Segments grow in waves by delay (0.5, 0.6, 0.9, 1.1, 1.3, 1.5, then 1.7 s), each for 0.2
		// s, up to the full length of its long axis.
		iTween.ScaleTo(ladders[0], iTween.Hash("scale",new Vector3(1.198188f,6.932374f,0.04279244f),"time",0.2f,"delay",0.5f,"easetype","linear"));
		iTween.ScaleTo(ladders[1], iTween.Hash("scale",new Vector3(50.28677f,1.446489f,0.04254377f),"time",0.2f,"delay",0.6f,"easetype","linear"));
		iTween.ScaleTo(ladders[2], iTween.Hash("scale",new Vector3(1.370155f,7.927321f,0.04893409f),"time",0.2f,"delay",0.9f,"easetype","linear"));
		iTween.ScaleTo(ladders[3], iTween.Hash("scale",new Vector3(1.370155f,7.927321f,0.04893409f),"time",0.2f,"delay",0.9f,"easetype","linear"));
		iTween.ScaleTo(ladders[4], iTween.Hash("scale",new Vector3(25.03954f,1.367346f,0.04272957f),"time",0.2f,"delay",1.1f,"easetype","linear"));
		iTween.ScaleTo(ladders[5], iTween.Hash("scale",new Vector3(25.03954f,1.367346f,0.04272957f),"time",0.2f,"delay",1.1f,"easetype","linear"));
		iTween.ScaleTo(ladders[6], iTween.Hash("scale",new Vector3(1.345528f,8.157261f,0.04272957f),"time",0.2f,"delay",1.3f,"easetype","linear"));
		iTween.ScaleTo(ladders[7], iTween.Hash("scale",new Vector3(1.182749f,8.110277f,0.04272957f),"time",0.2f,"delay",1.3f,"easetype","linear"));
		iTween.ScaleTo(ladders[8], iTween.Hash("scale",new Vector3(1.368941f,8.299197f,0.04272957f),"time",0.2f,"delay",1.3f,"easetype","linear"));
		iTween.ScaleTo(ladders[9], iTween.Hash("scale",new Vector3(1.192893f,8.179844f,0.04272957f),"time",0.2f,"delay",1.3f,"easetype","linear"));
		iTween.ScaleTo(ladders[10], iTween.Hash("scale",new Vector3(14.50612f,1.219356f,0.04272957f),"time",0.2f,"delay",1.5f,"easetype","linear"));
		iTween.ScaleTo(ladders[11], iTween.Hash("scale",new Vector3(14.50612f,1.219356f,0.04272957f),"time",0.2f,"delay",1.5f,"easetype","linear"));
		iTween.ScaleTo(ladders[12], iTween.Hash("scale",new Vector3(14.50612f,1.219356f,0.04272957f),"time",0.2f,"delay",1.5f,"easetype","linear"));
		iTween.ScaleTo(ladders[13], iTween.Hash("scale",new Vector3(14.50612f,1.219356f,0.04272957f),"time",0.2f,"delay",1.5f,"easetype","linear"));
		iTween.ScaleTo(ladders[14], iTween.Hash("scale",new Vector3(1.051011f,7.609324f,0.04272957f),"time",0.2f,"delay",1.7f,"easetype","linear"));
		iTween.ScaleTo(ladders[15], iTween.Hash("scale",new Vector3(1.180939f,7.5074f,0.04272957f),"time",0.2f,"delay",1.7f,"easetype","linear"));
		iTween.ScaleTo(ladders[16], iTween.Hash("scale",new Vector3(1.051011f,7.609324f,0.04272957f),"time",0.2f,"delay",1.7f,"easetype","linear"));
		iTween.ScaleTo(ladders[17], iTween.Hash("scale",new Vector3(1.180939f,7.5074f,0.04272957f),"time",0.2f,"delay",1.7f,"easetype","linear"));
		iTween.ScaleTo(ladders[18], iTween.Hash("scale",new Vector3(1.051011f,7.609324f,0.04272957f),"time",0.2f,"delay",1.7f,"easetype","linear"));
		iTween.ScaleTo(ladders[19], iTween.Hash("scale",new Vector3(1.180939f,7.5074f,0.04272957f),"time",0.2f,"delay",1.7f,"easetype","linear"));
		iTween.ScaleTo(ladders[20], iTween.Hash("scale",new Vector3(1.051011f,7.609324f,0.04272957f),"time",0.2f,"delay",1.7f,"easetype","linear"));
		iTween.ScaleTo(ladders[21], iTween.Hash("scale",new Vector3(1.180939f,7.5074f,0.04272957f),"time",0.2f,"delay",1.7f,"easetype","linear"));

		// Flags pop in with the last ladder wave at 1.7 s; that wave ends at 1.7 + 0.2 = 1.9 s,
		// which is when ShowingFinished is invoked.
		Vector3 scale = new Vector3(3.22f,3.22f,3.22f);
		foreach ( Renderer rend in flags ) {
			iTween.ScaleTo(rend.gameObject, iTween.Hash("scale",scale, "time",0.2f,"delay",1.7f, "easetype",iTween.EaseType.easeOutBack));
		}      
		
		Invoke("ShowingFinished",1.9f);
		
	}
	
	public override void Hide () {
		base.Hide();
		
		
		// Flags shrink to zero at once; then the ladders collapse from 21 back down to 0, each by
		// zeroing its long axis while the other two axes stay set.
		Vector3 scale = Vector3.zero;
		foreach ( Renderer rend in flags ) {
			iTween.ScaleTo(rend.gameObject, iTween.Hash("scale",scale, "time",0.2f, "easetype",iTween.EaseType.easeInBack));
		}      

		iTween.ScaleTo(ladders[21], iTween.Hash("scale",new Vector3(1.051011f,0       ,0.04272957f),"time",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[20], iTween.Hash("scale",new Vector3(1.180939f,0       ,0.04272957f),"time",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[19], iTween.Hash("scale",new Vector3(1.051011f,0       ,0.04272957f),"time",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[18], iTween.Hash("scale",new Vector3(1.180939f,0       ,0.04272957f),"time",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[17], iTween.Hash("scale",new Vector3(1.051011f,0       ,0.04272957f),"time",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[16], iTween.Hash("scale",new Vector3(1.180939f,0       ,0.04272957f),"time",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[15], iTween.Hash("scale",new Vector3(1.051011f,0       ,0.04272957f),"time",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[14], iTween.Hash("scale",new Vector3(1.180939f,0       ,0.04272957f),"time",0.2f,"easetype","linear"));
		// Further collapse waves are 0.2 s apart (0.2, 0.4, 0.6, 0.8, 1.0 and 1.2 s), so the last
		// segment finishes at 1.4 s, exactly when the bars and background start.
		iTween.ScaleTo(ladders[13], iTween.Hash("scale",new Vector3(0       ,1.219356f,0.04272957f),"time",0.2f,"delay",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[12], iTween.Hash("scale",new Vector3(0       ,1.219356f,0.04272957f),"time",0.2f,"delay",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[11], iTween.Hash("scale",new Vector3(0       ,1.219356f,0.04272957f),"time",0.2f,"delay",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[10], iTween.Hash("scale",new Vector3(0       ,1.219356f,0.04272957f),"time",0.2f,"delay",0.2f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 9], iTween.Hash("scale",new Vector3(1.345528f,0       ,0.04272957f),"time",0.2f,"delay",0.4f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 8], iTween.Hash("scale",new Vector3(1.182749f,0       ,0.04272957f),"time",0.2f,"delay",0.4f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 7], iTween.Hash("scale",new Vector3(1.368941f,0       ,0.04272957f),"time",0.2f,"delay",0.4f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 6], iTween.Hash("scale",new Vector3(1.192893f,0       ,0.04272957f),"time",0.2f,"delay",0.4f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 5], iTween.Hash("scale",new Vector3(0       ,1.367346f,0.04272957f),"time",0.2f,"delay",0.6f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 4], iTween.Hash("scale",new Vector3(0       ,1.367346f,0.04272957f),"time",0.2f,"delay",0.6f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 3], iTween.Hash("scale",new Vector3(1.370155f,0       ,0.04893409f),"time",0.2f,"delay",0.8f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 2], iTween.Hash("scale",new Vector3(1.370155f,0       ,0.04893409f),"time",0.2f,"delay",0.8f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 1], iTween.Hash("scale",new Vector3(0       ,1.446489f,0.04254377f),"time",0.2f,"delay",1f,"easetype","linear"));
		iTween.ScaleTo(ladders[ 0], iTween.Hash("scale",new Vector3(1.198188f,0       ,0.04279244f),"time",0.2f,"delay",1.2f,"easetype","linear"));

		// ladderBarDown returns to the upper bar's height, and ladderBarUp later moves to x
		// -178.4; the last tweens start at 2.1 s and last 0.5 s, so HidingFinished at 2.6 s
		// matches their end.
		iTween.MoveTo(ladderBarDown, iTween.Hash("position",new Vector3(-23.95049f,60.90917f,371.3769f),"time",0.8f,"delay",1.4f,"easetype","easeOutBack"));
		iTween.FadeTo(ladderBarDown, iTween.Hash("alpha",0,"time",0.01f,"delay",1.4f));
		iTween.ScaleTo(ladderBG, iTween.Hash("scale",new Vector3(250,0,0.06391574f),"time",0.4f, "delay",1.4f, "easetype","easeInBack"));
		iTween.FadeTo(ladderFinals, iTween.Hash("alpha",0,"time",0.5f,"delay",1.6f));
		iTween.MoveTo(ladderBarUp, iTween.Hash("position",new Vector3(-178.4023f,60.90917f,371.3769f),"time",0.5f,"delay",2.1f));
		iTween.FadeTo(backLD, iTween.Hash("alpha",0,"time",0.5f,"delay",2.1f));
		iTween.FadeTo(nextLD, iTween.Hash("alpha",0,"time",0.5f,"delay",2.1f));
		
		Invoke("HidingFinished",2.6f);

	}

	/// <summary>
	/// Picks the flag slots to paint from the championship phase. Each later phase repaints all
	/// earlier rounds, and the slots of rounds not yet played are hidden by disabling their
	/// renderers. A phase with no case leaves the flags as they were.
	/// </summary>
	private void FillFlags () {

		ChampionshipInfo champ;
		// Without a stored championship, one is created with NewChampionship(0), so the ladder
		// always has data to show.
		if ( Global.championship == null ) champ = Global.NewChampionship(0);
		else							   champ = Global.championship;

		// Reset on every fill because the finished phase deactivates it.
		nextLD.SetActive(true);		
		
		switch ( champ.phase ) {
		case ChampionshipInfo.ChampionshipPhase.Quarter:
			Nationality[] quarter = champ.quarter;
			for ( int i = 0; i < 8; i++ ) {
				PaintFlagball(i,quarter[i]);
				// The indicator is placed only in the quarter phase, on the flag whose nation
				// matches the player's; Invoke calls the indicator's Enable after 2 s, and with no
				// match it stays hidden.
				if ( quarter[i] == champ.playerNation ) {
					indicator.SetPosition(flags[i].transform.position);
					indicator.Invoke("Enable",2);
				}
			}
			// With 15 flags, this hides slots 8 to 14.
			for ( int i = 8; i < flags.Length; i++ ) flags[i].enabled = false;
			break;
		
		case ChampionshipInfo.ChampionshipPhase.Semi:
			quarter = champ.quarter;
			for ( int i = 0; i < 8; i++ ) {
				PaintFlagball(i,quarter[i]);
			}
			Nationality[] semi = champ.semi;
			for ( int i = 8; i < 12; i++ ) 
				PaintFlagball(i,semi[i-8]);							
			for ( int i = 12; i < flags.Length; i++ ) flags[i].enabled = false;
			break;
		
		case ChampionshipInfo.ChampionshipPhase.Final:
			quarter = champ.quarter;
			for ( int i = 0; i < 8; i++ ) {
				PaintFlagball(i,quarter[i]);
			}
			semi = champ.semi;
			for ( int i = 8; i < 12; i++ ) PaintFlagball(i,semi[i-8]);
			Nationality[] final = champ.final;
			for ( int i = 12; i < 14; i++ ) 
				PaintFlagball(i,final[i-12]);
			// In the final phase only the winner slot stays hidden.
			flags[14].enabled = false;
			break;
		
		case ChampionshipInfo.ChampionshipPhase.Finished:
			//finished, but not liquidated
			quarter = champ.quarter;
			for ( int i = 0; i < 8; i++ ) {
				PaintFlagball(i,quarter[i]);
			}
			semi = champ.semi;
			for ( int i = 8; i < 12; i++ ) 
				PaintFlagball(i,semi[i-8]);
			final = champ.final;
			for ( int i = 12; i < 14; i++ ) 
				PaintFlagball(i,final[i-12]);
			PaintFlagball(14,champ.champWinner);
			// The finished phase offers no forward button: the back route becomes
			// EraseChampAndShowMain, and any pending NextAction invoke on this component is
			// cancelled.
			nextLD.SetActive(false);
			previousAction = "EraseChampAndShowMain";
			CancelInvoke("NextAction");			
			break;
		}
	}

	/// <summary>
	/// Textures one ball with the nation's flag, turns it by displayRotation, and re-enables a
	/// renderer that an earlier fill may have disabled; Renderer.material gives this renderer its
	/// own material instance, so the other balls are left unchanged.
	/// </summary>
	private void PaintFlagball ( int flagNum, Nationality nation ) {
		Renderer ball = flags[flagNum];
		ball.material.mainTexture = nation.GetFlagTexture();
		ball.transform.SetEulerY( nation.displayRotation );
		ball.enabled = true;
	}


}
