/*
 * Shows the player's championship nation (flag texture, ball rotation and name) only when
 * Global.championship exists, and fades the prompt and back button in or out; the finished
 * callbacks come 0.05 s after the 0.5 s fades end.
 */
using UnityEngine;
public class ChampLoadPane : MMPane {

	public Renderer nationFlagRenderer;
	public TextMesh nationName;
	public GameObject prompt, backButton;

	public override void Init() {		
		base.Init();
	}
	
	public override void Show (string nextAction, string previousAction, string cancelAction) {
		base.Show(nextAction, previousAction, cancelAction);	

		if ( Global.championship != null ) {
			Nationality playerNation = Global.championship.playerNation;
			nationFlagRenderer.material.mainTexture = playerNation.GetFlagTexture();
			nationFlagRenderer.transform.SetEulerY( playerNation.displayRotation );
			nationName.text = playerNation.name;
		}

		iTween.FadeTo(prompt,1,0.5f);
		iTween.FadeTo(backButton,1,0.5f);
		Invoke("ShowingFinished",0.55f);
				
	}
	
	public override void Hide () {
		base.Hide();
			
		iTween.FadeTo(prompt,0,0.5f);
		iTween.FadeTo(backButton,0,0.5f);
		Invoke("HidingFinished",0.55f);
	}
	
	/// <summary>
	/// LoadAction and NewAction pass the choice to control: load the stored championship or start a
	/// new one.
	/// </summary>
	public void LoadAction () {
		control.LoadChampionship();
	}
	
	public void NewAction () {
		control.StartNewChampionship();
	}
	
}
