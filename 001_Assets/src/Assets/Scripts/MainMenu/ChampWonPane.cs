/*
 * Plays the championship win scene. Show spawns a copy of the unlocked trophy, raises it and spins
 * it, flashes the background white, and reveals the player, nation ball and texts at the flash.
 * The winner's flag and uniform come from Global.championship.playerNation, which must be set.
 * Hide slides everything out over 1 s and destroys the spawned cup when that move ends.
 */
using UnityEngine;

public class ChampWonPane : MMPane {

	public GameObject[]	cups;
	public GameObject bg;
	public Transform winnerNationBall;
	public GameObject player;
	public Material winnerUniform;
	public GameObject texts;
	public GameObject back;
	
	private GameObject cup;

	public override void Show(string nextAction, string previousAction, string cancelAction) {
		base.Show(nextAction, previousAction, cancelAction);		
		
		// Global.unlockedTrophy indexes cups, so it must be in range; a new copy is made on each
		// Show.
		cup = GameObject.Instantiate(cups[Global.unlockedTrophy]);
		cup.transform.parent = transform;
		cup.GetComponent<Cup>().sign.SetActive(false);
		cup.transform.localScale = Vector3.one;
		cup.transform.localPosition = new Vector3(0,-80,-4);
		cup.layer = LayerMask.NameToLayer("MenuModel");
		// A foreach over a Transform visits only direct children, so deeper descendants keep their
		// own layer.
		foreach ( Transform t in cup.transform ) t.gameObject.layer = LayerMask.NameToLayer("MenuModel");
		Nationality winner = Global.championship.playerNation;
		winnerNationBall.GetComponent<Renderer>().material.mainTexture = winner.GetFlagTexture();
		winnerNationBall.transform.SetEulerY( winner.displayRotation );
		winnerUniform.mainTexture = winner.GetUniformTexture();
		
		iTween.MoveTo(cup,iTween.Hash("y",-25f,"time",3f,"easetype",iTween.EaseType.easeOutQuad,"islocal",true));
		iTween.RotateBy(cup,iTween.Hash("amount",new Vector3(0,1,0),"time",4f,"looptype",iTween.LoopType.loop,"easetype",iTween.EaseType.linear));
		// Flash timing: bg turns white from 2.9 to 3.1 s, Flashed runs at 3.1 s, and bg fades out
		// from 3.15 s.
		iTween.ColorTo(bg,iTween.Hash("color",Color.white,"delay",2.9f,"time",0.2f));
		iTween.FadeTo(bg,iTween.Hash("alpha",0f,"delay",3.15f,"time",0.5f));
		iTween.FadeTo(back,iTween.Hash("alpha",1f,"delay",3.5f,"time",0.2f));
		
		Invoke("Flashed",3.1f);
		Invoke("ShowingFinished",3.7f);
		
	}
	
	private void Flashed () {
		player.SetActive(true);
		winnerNationBall.gameObject.SetActive(true);
		texts.SetActive(true);
	}
	
	public override void Hide () {
		base.Hide();
		
		iTween.MoveTo(cup,iTween.Hash("y",-80f,"time",1f,"islocal",true));
		iTween.MoveBy(player,iTween.Hash("x",100f,"time",1f,"islocal",true));
		iTween.MoveBy(texts,iTween.Hash("x",100f,"time",1f,"islocal",true));
		iTween.MoveBy(winnerNationBall.gameObject,iTween.Hash("z",80f,"time",1f,"islocal",true));
		iTween.FadeTo(back,0,0.5f);
		
		// The 1 s destroy delay matches the 1 s move down.
		Destroy(cup,1f);
		
		Invoke("HidingFinished",1.1f);
	}
	
}
