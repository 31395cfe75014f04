/*
 * Init sets up each cup once, while every Show refreshes each cup's lock state, resets the swipe,
 * and turns the camera on before fading the back and next buttons in over 0.3 s.
 */
using UnityEngine;
public class ChampPane : MMPane {

	public GameObject back,next;
	public TrophySwipe trophySwipe;
	public Camera cam;
	public Cup[] cups;
	
	public override void Init() {		
		base.Init();
		for ( int i = 0; i < cups.Length; i++ ) {
			cups[i].Init();		
		}
	}
	
	public override void Show (string nextAction, string previousAction, string cancelAction) {
		base.Show(nextAction, previousAction, cancelAction);		
		
		for ( int i = 0; i < cups.Length; i++ ) {
			cups[i].SetLock();
		}
		trophySwipe.Init();
		cam.gameObject.SetActive(true);
				
		iTween.FadeTo(back,1,0.3f);
		iTween.FadeTo(next,1,0.3f);
		Invoke("ShowingFinished",0.5f);
		
	}
	
	public override void Hide () {
		base.Hide();
		
		iTween.FadeTo(back,0,0.3f);
		iTween.FadeTo(next,0,0.3f);
		// The camera is active only between Show and Hide.
		cam.gameObject.SetActive(false);
		Invoke("HidingFinished",0.5f);
	}
		
	
}
