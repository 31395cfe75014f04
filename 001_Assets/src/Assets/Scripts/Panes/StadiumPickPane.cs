/*
 * Runs the stadium-picking screen. Show makes the preview materials transparent and animates the
 * frame, bars, label and stadium balls in; Hide shrinks them away in reverse order. StadiumPicked
 * keeps one ball selected and swaps the preview pane to that stadium's material. A repeat tap on
 * the selected ball advances through NextAction. Init restores any stadium already stored on
 * control, so the preview and the spinning ball match it before the first show.
 */
using UnityEngine;

public class StadiumPickPane : MMPane
{
	public StadiumPickBall[] stadiums;
	private StadiumPickBall currentlySelectedStadium;
	/// <summary>
	/// Show and Hide loop over this fixed count instead of stadiums.Length, so the array needs at
	/// least four entries.
	/// </summary>
	private int stadiumCount = 4;
	
	public GameObject backSS;
	public GameObject nextSS; 
	public GameObject stadiumLabel;
	public GameObject stadiumBGFrame;
	public GameObject barsSS;
	public GameObject whiteFrameSS;
	
	public GameObject previewPane;
	public Material[] previewMats;
	public GameObject poweredBy;
	
	private bool isMP = false;
	
	public override void Init ()
	{
		base.Init ();
				
		// -1 means no stadium is chosen. Any other value must be a valid index into both
		// previewMats and stadiums.
		if(control.selectedStadium != -1)
		{
			previewPane.GetComponent<Renderer>().material = previewMats[control.selectedStadium];
			currentlySelectedStadium = stadiums[control.selectedStadium];
			currentlySelectedStadium.ToggleSelected(true);			
		}
	}
	
	public void Show (string nextAction, string previousAction, string cancelAction, bool multi)
	{
		base.Show (nextAction, previousAction, cancelAction);
		
		isMP = multi;
		
		if (isMP)
			iTween.FadeTo (poweredBy, iTween.Hash ("alpha", 1, "time", 0.5f, "delay", 0.6f));
		
		// Every preview material starts transparent, which is why StadiumPicked sets alpha back to
		// 1 when it swaps one in.
		foreach (Material m in previewMats)
		{
			m.SetAlpha(0.0f);
		}
		
		iTween.ScaleTo(whiteFrameSS, iTween.Hash("scale",new Vector3(48.00f,48.00f,4.0f),"time",0.7f,"delay",0.2f,"easetype", "easeOutCirc"));
		
		
		for(int i = 0; i < stadiumCount; i++)
		{
			
			stadiums[i].Depaint();
			// Balls scale in 0.10 s apart, so ball 3 starts at 0.30 s. Their lock state is
			// refreshed by name at 1.5 s.
			iTween.ScaleTo(stadiums[i].gameObject, 
				iTween.Hash (
					"scale", new Vector3(10.66682f,10.66682f,10.66682f),
					"time",1.00f,
					"delay",0.10f * i,
					"easetype","easeOutBack"));
			
			stadiums[i].Invoke ("RefreshLockStatus", 1.5f);
		}
	
		
		iTween.FadeTo (barsSS, iTween.Hash ("alpha", 1, "time", 0.5f, "delay", 0.6f));
		iTween.ScaleTo(barsSS, iTween.Hash("scale",new Vector3(45.85310f,103.1437f,0.03922422f), 
			"time", 0.8f, "delay", 0.7f, "easetype", "easeOutBack"));
		iTween.ScaleTo (stadiumBGFrame, iTween.Hash ("scale", new Vector3 (39.37669f, 65.58862f, 0.03922422f), 
			"time", 0.8f, "delay", 0.7f, "easetype", "easeOutBack"));
		
		iTween.MoveTo(stadiumLabel, iTween.Hash("position", new Vector3(17.51310f,55.57212f,358.0037f), "delay", 0.5f, 
			"time", 0.8f, "easetype", "easeOutBack"));
		iTween.FadeTo (stadiumLabel, iTween.Hash ("alpha", 1, "time", 0.5f, "delay", 0.5f));
		iTween.FadeTo(backSS, iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f));
		
		iTween.MoveTo(nextSS, iTween.Hash("position", new Vector3(-26.00f,-50.54f,0), "time", 0.8f, "delay", 2.0f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));

		previewPane.GetComponent<Renderer>().material.SetAlpha(0.0f);
		iTween.FadeTo(previewPane, iTween.Hash("alpha", 1, "time", 0.2f, "delay", 0.7f));
		Invoke ("ShowingFinished", 1.3f);

	}
	
	public override void Hide ()
	{
		base.Hide ();
		if (isMP)
			iTween.FadeTo (poweredBy, iTween.Hash ("alpha", 0, "time", 0.5f, "delay", 0.3f));
		
		iTween.FadeTo(backSS, iTween.Hash("alpha", 0, "time", 0.5f));		
		
		iTween.MoveTo(nextSS, iTween.Hash("position", new Vector3(-25.98751f,-101.1768f,0), "time", 0.8f, "easetype", iTween.EaseType.easeInCubic, "islocal", true));
		
		iTween.MoveTo(stadiumLabel, iTween.Hash("position", new Vector3(-63.52722f,55.57212f,358.0037f), 
			"time", 0.8f, "easetype", "easeOutBack"));
		iTween.FadeTo(stadiumLabel, iTween.Hash("alpha", 0, "time", 0.5f));
		
		iTween.ScaleTo (stadiumBGFrame, iTween.Hash ("scale", new Vector3 (39.37669f, 0, 0.03922422f), 
			"time", 0.8f, "delay", 0.5f, "easetype", "easeOutBack"));
		
		iTween.FadeTo (barsSS, iTween.Hash ("alpha", 0, "time", 0.3f, "delay", 0.5f));
		iTween.ScaleTo(barsSS, iTween.Hash("scale",new Vector3(45.85310f,0,0.03922422f), 
			"time", 0.8f, "delay", 0.6f, "easetype", "easeOutBack"));
		
		int j = 0;
		// Reverse order with counter j: ball 3 shrinks at 0.5 s and ball 0 at 0.65 s. Padlocks are
		// cleared at once, not after the tween.
		for(int i = stadiumCount-1; i >= 0; i--)
		{
			iTween.ScaleTo(stadiums[i].gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), 
				"time", 0.5f, "delay", 0.5f + 0.05f*(j++), "easetype", "easeInBack"));
			stadiums[i].Depaint();
		}

		iTween.ScaleTo(whiteFrameSS, iTween.Hash("scale",new Vector3(0.00f,0.00f,0.00f), "time", 0.7f, "delay", 1.5f, "easetype", "easeOutCirc"));
		
		iTween.FadeTo(previewPane, iTween.Hash("alpha", 0, "time", 0.2f, "delay", 0.5f));
		Invoke ("HidingFinished", 2.0f);
	}
	
	public void StadiumPicked(StadiumPickBall stadiumPick)
	{
		// Picking a different ball moves the selection, preview and spin to it. Tapping the ball
		// already selected confirms it and calls NextAction.
		if (stadiumPick != currentlySelectedStadium)
		{
			control.selectedStadium = stadiumPick.stadiumNum;
			previewPane.GetComponent<Renderer>().material = previewMats[stadiumPick.stadiumNum];
			previewPane.GetComponent<Renderer>().material.SetAlpha(1.0f);
			// This is null before the first pick when Init found no stored stadium.
			if (currentlySelectedStadium != null)
				currentlySelectedStadium.ToggleSelected(false);
			currentlySelectedStadium = stadiumPick;
			currentlySelectedStadium.ToggleSelected(true);
		} else {
			NextAction();
		}
	}
		
	public override void CancelAction ()
	{
		if(isReadyForAction)
			if(cancelAction != null)
				control.Invoke(cancelAction, 0);
	}
}
