/*
 * Drives the main menu's enter and exit animations with iTween and routes its buttons to the
 * shared control object. Show can spawn the newly unlocked trophy under the trophy anchor, slides
 * the two stripes in and fades the buttons in a stagger. Hide reverses this, removes that trophy
 * and closes the single-player submenu. Each path ends by scheduling the inherited ShowingFinished
 * or HidingFinished by name with Unity's Invoke, so those strings must match the method names.
 */
using UnityEngine;

public class MainPane : MMPane
{
	public GameObject title;
	public GameObject blueStripe;
	public GameObject blackStripe;
	public GameObject singleButton;
	public GameObject multiButton;
	public GameObject leaderboardButton;
	public GameObject shopButton;
	
	public GameObject singleSubmenu;
	public GameObject mainModel;
	public GameObject cornerButtons;
	
	public GameObject trophy;
	public GameObject[] trophies;
	
	public GameObject challenges;
	public GameObject championship;
	public GameObject shop;
	public GameObject training;
	
	public override void Show()
	{
		base.Show ();
		
		// A negative or too large Global.unlockedTrophy skips the trophy. For example, -1 shows
		// nothing, while 2 with five prefabs spawns the third one.
		if(Global.unlockedTrophy >= 0 && Global.unlockedTrophy < trophies.Length)
		{
			var newTrophy = Instantiate(trophies[Global.unlockedTrophy]);
    		
			newTrophy.transform.parent = trophy.transform;
			newTrophy.transform.localPosition = Vector3.zero;
			newTrophy.GetComponent<Cup>().DisableSign();
			
		    // Iterating a Transform visits only its direct children, so only the first level of
		    // the cup's hierarchy moves to the MenuModel layer.
		    foreach(Transform t in newTrophy.transform){
		        t.gameObject.layer = LayerMask.NameToLayer("MenuModel");
			}
			
			newTrophy.transform.localScale = Vector3.one*0.65f;
			
			// ScaleFrom animates from zero up to the 0.65 scale set above, so the cup grows in
			// over 0.5 s after a 0.3 s wait.
			iTween.ScaleFrom(newTrophy, iTween.Hash("scale",Vector3.zero,"time",0.5f,"delay",0.3f));
		}

		iTween.MoveTo (blueStripe, iTween.Hash ("y", 29.36976f, "time", 0.6f));
		iTween.MoveTo (blackStripe, iTween.Hash ("y", 15.51342f, "time", 0.6f));

		iTween.FadeTo(title, iTween.Hash("alpha",1.0f,"delay",0.6f,"time",0.3f));
		// Fades start 0.05 s apart, from 0.35 s to 0.50 s, and the right-hand group below reuses
		// the same offsets.
		iTween.FadeTo(singleButton,iTween.Hash("alpha",1.0f,"time",0.3f,"delay",0.35f));
		iTween.FadeTo(multiButton,iTween.Hash("alpha",1.0f,"time",0.3f,"delay",0.40f));
		iTween.FadeTo(leaderboardButton,iTween.Hash("alpha",1.0f,"time",0.3f,"delay",0.45f));
		iTween.FadeTo(shopButton,iTween.Hash("alpha",1.0f,"time",0.3f,"delay",0.50f));
		
		iTween.FadeTo(challenges,iTween.Hash("alpha",1.0f,"time",0.3f,"delay",0.35f));
		iTween.FadeTo(championship,iTween.Hash("alpha",1.0f,"time",0.3f,"delay",0.40f));
		iTween.FadeTo(shop,iTween.Hash("alpha",1.0f,"time",0.3f,"delay",0.45f));
		iTween.FadeTo(training,iTween.Hash("alpha",1.0f,"time",0.3f,"delay",0.50f));

		iTween.FadeTo(mainModel,iTween.Hash("alpha",1.0f,"time",0.5f,"delay",0.3f));
		iTween.FadeTo(cornerButtons,iTween.Hash("alpha",1.0f,"delay",0.6f,"time",0.3f));
		Invoke ("ShowingFinished", 0.8f);

		Debug.Log ("Showing MainPane Finished");

	}
	
	public override void Hide()
	{
		base.Hide ();
		if(trophy.transform.childCount > 0)
		{
			// Show parents at most one trophy each time, so the first child is the one to remove.
			// Destroy at 0.8 s lets the 0.3 s delay plus the 0.5 s shrink finish first.
			var thisTrophy = trophy.transform.GetChild(0).gameObject;
			iTween.ScaleTo(thisTrophy, iTween.Hash("scale",Vector3.zero,"time",0.5f,"delay",0.3f));
			Destroy(thisTrophy, 0.8f);
		}
		singleSubmenu.SetActive(false);
		iTween.MoveTo (blueStripe, iTween.Hash ("y", -66.84587f, "time", 0.5f, "delay", 0.5f));
		iTween.MoveTo (blackStripe, iTween.Hash ("y", 186.4109f, "time", 0.5f, "delay", 0.5f));
		
		iTween.FadeTo(title, iTween.Hash("alpha", 0.0f, "time", 0.3f));
		// The delays run backwards here, from 0.25 s down to 0.1 s, so the shop button fades first
		// and the single button last, mirroring the show order.
		iTween.FadeTo(singleButton, iTween.Hash("alpha", 0.0f, "time", 0.2f, "delay", 0.25f));
		iTween.FadeTo(multiButton, iTween.Hash("alpha", 0.0f, "time", 0.2f, "delay", 0.20f));
		iTween.FadeTo(leaderboardButton, iTween.Hash("alpha", 0.0f, "time", 0.2f, "delay", 0.15f));
		iTween.FadeTo(shopButton, iTween.Hash("alpha", 0.0f, "time", 0.2f, "delay", 0.1f));
		
		iTween.FadeTo(challenges, iTween.Hash("alpha", 0.0f, "time", 0.2f, "delay", 0.25f));
		iTween.FadeTo(championship, iTween.Hash("alpha", 0.0f, "time", 0.2f, "delay", 0.2f));
		iTween.FadeTo(shop, iTween.Hash("alpha", 0.0f, "time", 0.2f, "delay", 0.15f));
		iTween.FadeTo(training, iTween.Hash("alpha", 0.0f, "time", 0.2f, "delay", 0.1f));
		
		iTween.FadeTo(mainModel, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0.3f));
		iTween.FadeTo(cornerButtons, iTween.Hash("alpha", 0.0f, "delay", 0.3f, "time", 0.5f));
		// One second covers the stripes' 0.5 s delay plus their 0.5 s move, the longest tween in
		// this exit.
		Invoke ("HidingFinished", 1.0f);
	}
	
	public void QuitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// Because it is private, other objects can reach it only through name-based calls. It flips
	/// the submenu rather than always opening it, so a second press closes it.
	/// </summary>
	private void SingleAction ()
	{
		singleSubmenu.SetActive (!singleSubmenu.activeSelf);
	}

	private void MultiAction ()
	{
		control.MultiAction ();
	}

	private void LeaderboardAction ()
	{
		control.windowManager.ShowLeaderboard ();
	}

	private void BackFromSingleAction ()
	{
		singleSubmenu.SetActive (false);
	}

	private void ChampAction ()
	{
		control.ChampAction ();
	}
	
	private void TrophyAction ()
	{
		control.TrophyAction ();
	}

	private void TrainingAction ()
	{
		control.TrainingAction ();
	}
	
	private void ChallengeAction ()
	{
		control.ChallengeAction ();
	}
	
	private void ShopAction ()
	{
		control.windowManager.ShowShop ();
	}
	
	public override void CancelAction ()
	{
		// While isReadyForAction is false, back input does nothing. Otherwise it asks the window
		// manager for the quit prompt instead of quitting directly.
		if(isReadyForAction)
			control.windowManager.ShowQuitPrompt ();
	}
}
