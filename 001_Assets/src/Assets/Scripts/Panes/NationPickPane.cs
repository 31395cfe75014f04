/*
 * Runs the nation-picking screen in both single-player and multiplayer modes. Show resets bet and
 * selection state, sets up either the bets control or the uniform-variant picker, restores the
 * last played nation and animates the frame and tiles in; Hide reverses this. Picks arrive in
 * NationPicked. In multiplayer it hands the choice to control; in single player the first tap
 * selects a nation and a second tap on the same nation advances. DisplayNation applies the name
 * and uniform texture to the model material cached in Init.
 */
using UnityEngine;

public class NationPickPane : MMPane
{
	private NationPicker[] nationPicks;

	public bool isMP = false;
	
	// frame stuff
	public GameObject whiteFrame;
	public GameObject barUp;
	public GameObject wholeFrameBG;
	public GameObject barDown;
	
	public GameObject backCS;
	public GameObject nextButton;
	public GameObject chooseCountryLabel;
	public Material readyMat, notReadyMat;
	public GameObject pageIndicators;
	public GameObject poweredBy;
	
	// model
	public GameObject model;
	public Renderer uniformRenderer;
	private Material modelMat;
	
	// pages
	public NationPickPages nationPages;
	public GameObject pickingPagesArrowGroup;
	
	// single player team picking stuff
	public TextMesh nationName;
	public NationPickUniformVariantPicker uniformVariantPicker;
	private Nationality.Variant currentlySelectedUniformVariant;
	
	public BetsController betsController;
	
	public GameObject homeSign;
	
	public override void Init ()
	{
		base.Init ();
		nationPicks = nationPages.nationPicks;
		// Renderer.material gives this renderer its own material instance, so later texture swaps
		// on modelMat affect only the uniform model.
		modelMat = uniformRenderer.material;
	}

	public void Show (string nextAction, string previousAction, string cancelAction, bool multi)
	{
		base.Show (nextAction, previousAction, cancelAction);
		Global.myBetValue = 0;
		Global.opponentBetValue = 0;
		Global.isBetAccepted = false;
		// Resetting to -1 before the restore below makes the remembered nation look new to
		// NationPicked. It is then selected rather than treated as a second tap, which would call
		// NextAction.
		control.selectedNation = -1;
		nationName.text = string.Empty;
		nationPages.PaintForCurrentPage ();
		
		// This must be set before the restore below, because NationPicked branches on it.
		isMP = multi;
		
		if (isMP) {
			iTween.FadeTo (poweredBy, iTween.Hash ("alpha", 1.0f, "time", 0.3f, "delay", 0.5f));
			uniformVariantPicker.Toggle (false);
			betsController.gameObject.SetActive (true);
			// Slides the bet button in along local x to -12 after a 2 s wait, keeping its current
			// y and z.
			iTween.MoveTo (betsController.button, iTween.Hash ("position", new Vector3 (-12, betsController.button.transform.localPosition.y, betsController.button.transform.localPosition.z), "time", 0.8f, "delay", 2.0f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
		} else {
			uniformVariantPicker.Toggle (true);
			betsController.gameObject.SetActive (false);
		}
		
		// -1 means no nation is remembered, so the model gets a fallback uniform texture loaded
		// from Resources.
		if (Global.lastPlayedNationNum != -1)
		{
			NationPicked(Global.lastPlayedNationNum);
		} else {
			modelMat.mainTexture = Resources.Load ("Textures/OtherUniforms/jibe_diffuse") as Texture2D;
		}
		
		iTween.ScaleTo(whiteFrame, iTween.Hash("scale",new Vector3(48.00f,48.00f,4.0f),"time",1.0f,"delay",0.2f,"easetype", "easeOutCirc"));
		
		iTween.FadeTo(pageIndicators, iTween.Hash("alpha", 1, "time", 0.3f, "delay", 1.2f));
		iTween.FadeTo(pickingPagesArrowGroup, iTween.Hash("alpha", 1, "time", 0.3f, "delay", 1.2f));
		
		for(int i = 0; i < nationPicks.Length; i++)
		{
			// Each tile is cleared, then scaled in 0.05 s after the previous one, so tile 6 starts
			// at 0.30 s. Its lock state is refreshed by name at 1.5 s.
			nationPicks[i].Depaint();
			
			iTween.ScaleTo(nationPicks[i].gameObject, 
				iTween.Hash (
					"scale", new Vector3(4.530000f,4.530000f,4.530000f),
					"time",1.00f,
					"delay",0.05f * i,
					"easetype","easeOutBack"));
			
			nationPicks[i].Invoke ("RefreshLockStatus", 1.5f);
		}
		
		
		iTween.MoveTo(barUp, iTween.Hash("position", new Vector3(-15.98917f,63.2833f,381.4921f), "time", 0.6f, "delay", 0.2f));
		iTween.FadeTo(barUp, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.7f));
		
		
		iTween.ScaleTo(wholeFrameBG, iTween.Hash("scale", new Vector3(41.90f,59.04487f,6.536619f), "time", 0.80f, "delay", 1.2f, "easetype", "easeOutBack"));

		iTween.FadeTo(barDown, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 1.2f));
		iTween.MoveTo(barDown, iTween.Hash("y", 2.02f, "time", 0.8f, "delay", 1.2f, "easetype", "easeOutBack"));
		iTween.FadeTo(nationName.gameObject, iTween.Hash("alpha", 1.0f, "time", 0.5f, "delay", 1.2f));
		iTween.FadeTo(model, iTween.Hash("alpha", 1.0f, "time", 0.5f, "delay", 1.2f));
		iTween.FadeTo(chooseCountryLabel, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 1.2f));
		iTween.FadeTo(backCS, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 1.2f));
		iTween.FadeTo(uniformVariantPicker.gameObject, iTween.Hash("alpha", 1.0f, "time", 0.5f, "delay", 1.2f));
		
		
		
		
		
		iTween.MoveTo(nextButton, iTween.Hash("position", new Vector3(-39.8f,11.3f,0), "time", 0.8f, "delay", 2.0f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));


		Invoke ("ShowingFinished", 1.8f);
	}
	
	public override void Hide ()
	{
		base.Hide ();
		betsController.Hide ();
		nationPages.Reset ();
		
		if (isMP)
			iTween.FadeTo (poweredBy, iTween.Hash ("alpha", 0, "time", 0.3f));
		
		iTween.FadeTo(backCS, iTween.Hash("alpha", 0, "time", 0.5f));
		iTween.FadeTo(chooseCountryLabel, iTween.Hash("alpha", 0, "time", 0.5f));
		iTween.FadeTo(model.gameObject, iTween.Hash("alpha",0,"time", 0.5f));
		iTween.FadeTo(nationName.gameObject, iTween.Hash("alpha", 0, "time", 0.5f));
		iTween.FadeTo(uniformVariantPicker.gameObject, iTween.Hash("alpha", 0, "time", 0.5f));
		

		iTween.FadeTo(barDown, iTween.Hash("alpha", 0, "time", 0.5f));		
		iTween.MoveTo(barDown, iTween.Hash("y", 63.34f, "time", 0.8f, "easetype", iTween.EaseType.easeInBack));
		iTween.ScaleTo(wholeFrameBG, iTween.Hash("scale",new Vector3(41.90f,0,6.536619f), "time", 0.8f, "easetype", iTween.EaseType.easeInBack));
		
		iTween.MoveTo(betsController.button, iTween.Hash("position", new Vector3(30, betsController.button.transform.localPosition.y, betsController.button.transform.localPosition.z), "time", 0.8f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
		
		
		iTween.MoveTo(nextButton, iTween.Hash("position", new Vector3(-39.8f,-23.5f,0), "time", 0.8f, "easetype", iTween.EaseType.easeInCubic, "islocal", true));
		
		iTween.MoveTo(barUp, iTween.Hash("position", new Vector3(-73.25362f,63.2833f,381.4921f), "time", 0.6f, "delay",1.0f));
		iTween.FadeTo(barUp, iTween.Hash("alpha", 0, "time", 0.5f, "delay",0.5f));
		
		
		int j = 0;
		// Walks the tiles backwards with a separate counter j, so the last tile shrinks first at
		// 0.3 s. With 12 tiles, tile 0 starts at 0.85 s.
		for(int i = nationPicks.Length-1; i >= 0; i--)
		{
			iTween.ScaleTo(nationPicks[i].gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "delay", 0.3f + 0.05f*(j++), "easetype", "easeInBack"));
		}
		iTween.FadeTo(pageIndicators, iTween.Hash("alpha", 0.0f, "time", 0.3f, "delay", 1.0f));
		
		iTween.FadeTo(pickingPagesArrowGroup, iTween.Hash("alpha", 0, "time", 0.3f, "delay", 1.0f));
		iTween.ScaleTo(whiteFrame, iTween.Hash("scale",new Vector3(0.00f,0.00f,0.00f), "time", 0.5f, "delay", 1.3f, "easetype", "easeOutCirc"));

		// 1.8 s matches the white frame's 1.3 s delay plus its 0.5 s shrink, the last tween here.
		Invoke ("HidingFinished", 1.8f);
	}

	public void NationPicked(int nationNum)
	{
		// In multiplayer the pick is only forwarded; nothing here changes selectedNation or the
		// display.
		if(isMP)
		{
		
			control.MPPickNation(nationNum);
		} else {
			// A second tap on the nation already selected confirms it and moves on through
			// NextAction.
			if (nationNum == control.selectedNation)
			{
				NextAction();
			} else {
				control.selectedNation = nationNum;
				nationPages.SetPlayerNation(nationNum);
				DisplayNation(nationNum);
				
				// save currently selected nation/team in global
				Global.lastPlayedNationNum = nationNum;
			}
			
		}
		
	}
	
	public void DisplayNation (int nationNum)
	{
		var nat = Global.nations[nationNum];
			
		// For nations with alternates, the picker's current variant is written into the nation
		// before GetUniformTexture, so the texture follows the picker. This can turn the picker
		// back on in multiplayer after Show hid it.
		if(nat.hasAlternateUniforms)
		{
			
			uniformVariantPicker.Toggle(true);
			nat.uniformVariant = uniformVariantPicker.currentVariant;

		} else {
			uniformVariantPicker.Toggle(false);
		}
		
		nationName.text = nat.name;
		modelMat.mainTexture = nat.GetUniformTexture();
	}
	
	/// <summary>
	/// -1 means nothing is selected yet, so there is nothing to redraw.
	/// </summary>
	public void RefreshNationDisplay()
	{
		if(control.selectedNation != -1)
		{
			DisplayNation(control.selectedNation);
		}
	}
	
	/// <summary>
	/// Applies the same display update as a single-player selection, but leaves
	/// control.selectedNation alone and skips the second-tap check.
	/// </summary>
	public void NationPickedByNum(int nationNum)
	{
		nationPages.SetPlayerNation(nationNum);
		DisplayNation(nationNum);
		Global.lastPlayedNationNum = nationNum;
	}
	
	public void OpponentNationPicked(int nationNum)
	{
		nationPages.SetOpponentNation(nationNum);
	}
	
	/// <summary>
	/// Redraws with the new variant, then in multiplayer calls control again with the same nation
	/// so the change goes out.
	/// </summary>
	public void UniformVariantSwitched ()
	{
		RefreshNationDisplay ();
		
		// call back in for MP games
		if (isMP)
		{
			control.MPPickNation(control.selectedNation);
		}
	}
	
	public void PageUp ()
	{
		nationPages.PageUp();
	}
	
	public void PageDown ()
	{
		nationPages.PageDown ();
	}
	
	
	
	void OnApplicationPause(bool paused)
	{
		Debug.Log ("[GC] Pausing");
	}
	
	/// <summary>
	/// Runs the stored cancel action by name on control, only once the pane is ready and only when
	/// a cancel action is set.
	/// </summary>
	public override void CancelAction ()
	{
		if(isReadyForAction)
			if(cancelAction != null)
				control.Invoke(cancelAction,0);
	}
}
