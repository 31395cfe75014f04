/*
 * Runs a challenge-selection screen in two stages: first a swipeable set of challenge cards, then
 * a row of picker buttons for the chosen card. Show hides the pickers at once, shows the cards and
 * enables the back button. GoToPick maps the card's name to control.selectedStadium and animates
 * the cards away. ShowChallenges then numbers and reveals the pickers from that stadium value, and
 * BackToPanes reverses that second stage. Delays use Invoke with method names as strings, so
 * renaming those methods breaks the timed calls.
 */
using UnityEngine;

public class ChallengePane : MMPane {

	public GameObject cam;
	public Transform frame;
	public Transform pickChallenge;
	public ChallengeSwipe challengeSwipe;
	public Collider backButton;
	public Collider backToPanes;


	public override void Init()
	{
		base.Init();
	}

	public override void Show(string nextAction, string previousAction, string cancelAction)
    {
        base.Show(nextAction, previousAction, cancelAction);

		// Re-initialised on every show, so the swipe state starts fresh each time.
		challengeSwipe.Init();

		cam.SetActive(true);
		backButton.gameObject.SetActive(true);
		backButton.enabled=true;
		
		// Only one of the two back colliders is active in each stage; ShowChallenges and
		// BackToPanes swap them.
		backToPanes.gameObject.SetActive(false);
		backToPanes.enabled=false;
		
		foreach(Transform child in pickChallenge)
		{
			GameObject chld=child.gameObject;
			
			iTween.FadeTo(chld,iTween.Hash("alpha",0.0f,"time",0.0f)); //escondemos los botones de los challenges
			iTween.ScaleTo(chld,iTween.Hash("scale",Vector3.zero ,"time",0.0f));		
		}
		
        foreach(ChallengeCard cC in challengeSwipe.challengeCards)
			cC.ShowCard();
	
		iTween.FadeTo(backButton.gameObject,iTween.Hash("alpha",1.0f,"time",0.5f,"easetype", iTween.EaseType.linear)); 

		// Matches the 0.5 s fade of the back button.
		Invoke("ShowingFinished", 0.5f);
    }
	
	public override void Hide()
	{
		base.Hide();

		cam.SetActive(false);

		// Each picker starts 0.1 s after the previous one. With n pickers, the last ends at 0.5 +
		// 0.1(n-1) s, which stays within the 1.6 s HidingFinished delay for up to 12 pickers.
		for(int i=0; i<pickChallenge.childCount;i++)
		{
			GameObject child=pickChallenge.GetChild(i).gameObject;
			
			iTween.FadeTo(child,iTween.Hash("alpha",0.0f,"time",0.5f,"easetype", iTween.EaseType.linear,"delay",0.0f+i*0.1f)); //escondemos los botones de los challenges
			iTween.ScaleTo(child,iTween.Hash("scale",Vector3.zero ,"time",0.5f,"easetype", iTween.EaseType.linear,"delay",0.0f+i*0.1f));		
		}
		
        foreach(ChallengeCard cC in challengeSwipe.challengeCards)
            cC.HideCard();
		//escondo el boton de back to panes
		iTween.FadeTo(backButton.gameObject,iTween.Hash("alpha",0.0f,"time",0.5f,"easetype", iTween.EaseType.linear));
        Invoke("HidingFinished", 1.6f);
	}

	/// <summary>
	/// Stores the chosen challenge index in the shared control. ShowChallenges also calls it to
	/// preselect the first picker.
	/// </summary>
	public void ChallengePicked(int num)
    {
        control.selectedChallenge = num;
    }

	/// <summary>
	/// The pane argument indexes challengeCards. A card name other than the three listed leaves
	/// selectedStadium unchanged.
	/// </summary>
	public void GoToPick(int pane)
    {
        GameObject card = challengeSwipe.challengeCards[pane].gameObject;
        if (card.name == "ShootingTargetsB")
            control.selectedStadium = 2;
        else if (card.name == "ShootingTargetsT")
            control.selectedStadium = 0;
        else if (card.name == "ShootingTargetsTB")
            control.selectedStadium = 1;
        

        foreach (ChallengeCard chs in challengeSwipe.challengeCards)
        {
            GameObject child = chs.gameObject;
            iTween.FadeTo(child, iTween.Hash("alpha", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(child, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }

        // Waits for the 0.5 s card fade before the pickers appear.
        Invoke("ShowChallenges", 0.5f);

        
    }

    void ShowChallenges()
    {
        backButton.gameObject.SetActive(false);
        backButton.enabled = false;

        backToPanes.gameObject.SetActive(true);
        backToPanes.enabled = true;

        // The offset selects the stadium's block of challenge numbers. For example, with
        // challengesInMode = 5 and stadium 1 the offset is 10, so the pickers get 10, 11, 12 and
        // so on. Any other stadium value keeps 0.
        int desplazador = 0;

        if (control.selectedStadium == 2)
            desplazador = 0;
        else if (control.selectedStadium == 0)
            desplazador = Global.challengesInMode;
        else if (control.selectedStadium == 1)
            desplazador = 2 * Global.challengesInMode;
        

        for (int i = 0; i < pickChallenge.childCount; i++)
        {
            SPChallengePicker child = pickChallenge.GetChild(i).GetComponent<SPChallengePicker>();
            // Set before Init so that Init sees the new number.
            child.challengeNum = desplazador + i;
            child.Init();

            iTween.FadeTo(child.gameObject, iTween.Hash("alpha", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "delay", 0.0f + i * 0.1f)); 
            iTween.ScaleTo(child.gameObject, iTween.Hash("scale", Vector3.one * 17, "time", 0.5f, "easetype", iTween.EaseType.linear, "delay", 0.0f + i * 0.1f));

            // The first challenge of the block is preselected only when the offset is at most
            // unlockedChallenge. Otherwise selectedChallenge keeps its earlier value.
            if (i == 0 && (desplazador <= Global.unlockedChallenge))
                ChallengePicked(child.challengeNum);
        }
    }

    void BackToPanes()
    {
        for (int i = 0; i < pickChallenge.childCount; i++)
        {
            GameObject child = pickChallenge.GetChild(i).gameObject;

            iTween.FadeTo(child, iTween.Hash("alpha", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "delay", 0.0f + i * 0.1f)); //escondemos los botones de los challenges
            iTween.ScaleTo(child, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear, "delay", 0.0f + i * 0.1f));
        }

        backButton.gameObject.SetActive(true);
        backButton.enabled = true;

        backToPanes.gameObject.SetActive(false);
        backToPanes.enabled = false;

        // The last staggered picker animation starts at (n-1)·0.1 s and lasts 0.5 s, so the swipe
        // is re-armed only after every picker has shrunk.
        Invoke("EnableSwipeScript", 0.5f + pickChallenge.childCount * 0.1f);
    }

    void EnableSwipeScript()
    {
        challengeSwipe.Init();
    }
}
