/*
 * Drives the main menu as a chain of panes. A request only stores a pending pane and asks the
 * visible pane to hide. The pending pane is shown when that pane reports through
 * CurrentMenuHidingFinished that its hiding has finished. Each pane is handed the names of methods
 * on this component for its next, previous and cancel buttons, and calls them by name, so those
 * methods must keep their names even where nothing else calls them. The mode field, set as the
 * player moves through panes, decides in Game which kind of match is built before the screen fades
 * and the match loads. Multiplayer messages update both sides' nation picks, the stadium and the
 * multiplayer mode.
 */
using UnityEngine;
using System;

public class MMControl : MonoBehaviour
{
	public GameObject fader;
	public GameObject faderLoadingText;
	public Panes panes;
	
	/// <summary>
	/// Set by the action methods and some pane cases. Game reads it to choose the kind of match,
	/// and ConnectionCancelled and MPConnectionTerminated return to the main pane only when it is
	/// Multi.
	/// </summary>
	GameMode mode;
	/// <summary>
	/// -1 means no nation has been chosen. Opening the multiplayer nation pane resets it to -1.
	/// </summary>
	public int selectedNation = -1;
	public int selectedStadium;
	public int selectedChallenge;
	public WindowManager windowManager;
	public Nationality.Variant mpOpponentNationVariant;
	
	/// <summary>
	/// Null until the first pane is shown, which is how SwitchToPane knows there is nothing to hide
	/// at start-up.
	/// </summary>
	MMPane currentPane;
	/// <summary>
	/// Pane to show once the current one has hidden. It is reset to Main after each switch.
	/// </summary>
	Pane pendingPane;
	bool isArenaInstalled;

	public GameObject challengePopup;
	public TextMesh challengeNameMesh;
	
	public GameObject alreadyPickedOverlay;
	public GameObject connectionUnavailableOverlay;
	public GameObject opponentPausedOverlay;
	
	public int mpMode;
	/// <summary>
	/// -1 means none. The pending value holds a local pick awaiting a NationAvailable or
	/// NationUnavailable message, and both of those messages clear it.
	/// </summary>
	public int mpOpponentSelectedNation = -1;
	public int mpPendingPlayerNation = -1;
	
	
	bool mpShouldNotifyAboutMissed = false;
	
	
	/// <summary>
	/// Resets timing and chooses the opening pane. An accepted multiplayer invite goes straight to
	/// nation picking. A championship match that has just finished goes to the eliminated, winner,
	/// group or ladder pane. Anything else goes to the main pane.
	/// </summary>
	void Awake()
	{
		Global.Init();
		Application.targetFrameRate = 60;
		
		Time.timeScale = 1.0f;
		// A fixed step of 0.01 s gives 100 physics updates per second, and timeScale 1 makes the
		// menu run at normal speed whatever value it was left at.
		Time.fixedDeltaTime = .01f;
		
		
		// The full-screen fader is shown and faded to transparent over 0.3 s. Its collider is off
		// so it does not catch touches meanwhile, and FadeOutAndLoadMatch turns it back on.
		fader.SetActive(true);
		fader.GetComponent<Collider>().enabled = false;
		iTween.FadeTo(fader, 0, .3f);
		
		if (Global.hasAcceptedMultiplayer)
		{
			// Cleared so the invite is handled only once.
			Global.hasAcceptedMultiplayer = false;
			SwitchToPane(Pane.NationPickMP);
		}
		else
		{    
			if (Global.championship != null)
			{
				if (Global.championship.hasJustFinished )
				{
					mode = GameMode.Championship;
					if (Global.championship.eliminated)
						SwitchToPane(Pane.ChampEliminated);
					else
					if (Global.championship.IsPlayerChampion())
						SwitchToPane(Pane.ChampWon);
					else
					{
						if (Global.championship.ShouldShowGroupPane())
							SwitchToPane(Pane.ChampGroup);
						else
							SwitchToPane(Pane.ChampLadder);
					}
				}
				else
					SwitchToPane(Pane.Main);
				
				// Cleared so that a later return to the menu without a new match shows the main
				// pane instead of the results again.
				Global.championship.hasJustFinished = false;
			}
			else
				SwitchToPane(Pane.Main);
		}

		AchievementsController.LoadAchievements();
		RegisterForMultiEvents();
		
		
		if (MIVEFEN.MoPubLib.AdManagerBase<AdManager200>.Instance.wasInGame)
		{
			Debug.Log("MM - AdManager.wasInGame");
			InstantVideo.CanShowPromo(true); 
		}
		
	}
	
	void OnDestroy()
	{
		UnregisterFromAllEvents();
	}
	
	void Start()
	{
		Resources.UnloadUnusedAssets();
	}
	

	/// <summary>
	/// Only records the request. The switch itself happens in CurrentMenuHidingFinished, called by
	/// the pane when its hide ends, or immediately here when no pane is visible. A second request
	/// before hiding ends replaces the first.
	/// </summary>
	void SwitchToPane(Pane pane)
	{ 
		pendingPane = pane;
		Debug.Log ("Switch request to: " + pane);
		if (currentPane)
			currentPane.Hide();
		else
			CurrentMenuHidingFinished();
	}

	/// <summary>
	/// Shows the pending pane and passes it the method names its buttons will call. For example,
	/// NationPickTraining passes ShowStadiums as next, so choosing a nation leads to stadium
	/// picking, whose next is Game. Transition and None have no case: they only log and leave
	/// currentPane as it was.
	/// </summary>
	public void CurrentMenuHidingFinished()
	{
		Debug.Log ("Hiding finished, loading: " + pendingPane);
		switch (pendingPane)
		{
		case Pane.ChampPane: currentPane = panes.champPane;
			panes.champPane.Show ("NationPickChamp", "ShowMain", "ShowMain");
			break;
		case Pane.Main: currentPane = panes.main;
			mode = GameMode.None;
			panes.main.Show ();
			break;
		case Pane.NationPickTraining: currentPane = panes.nationPick;
			panes.nationPick.Show ("ShowStadiums", "ShowMain", "ShowMain", false);
			break;
		case Pane.NationPickMP: 
			// Entering multiplayer nation picking clears every pick on both sides and keeps the
			// screen awake while the other player chooses.
			mode = GameMode.Multi;
			currentPane = panes.nationPick; 
			selectedNation = -1;
			mpPendingPlayerNation = -1;
			mpOpponentSelectedNation = -1;
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			panes.nationPick.Show ("Game", "ShowMainFromMP", "ShowMainFromMP", true);
			break;
		case Pane.NationPickChamp: currentPane = panes.nationPick;
			panes.nationPick.Show ("StartChamp", "ShowMain", "ShowMain", false);
			break;
		case Pane.StadiumPickTraining: currentPane = panes.stadiumPick;
			panes.stadiumPick.Show ("Game", "TrainingAction", "TrainingAction", false);
			break;
		case Pane.StadiumPickMP: 
			mode = GameMode.Multi;
			currentPane = panes.stadiumPick;
			panes.stadiumPick.Show ("MPOpenFriendlist", "ShowMPGameModePicker", "ShowMPGameModePicker", true);
			break; 
		case Pane.ChampGroup: currentPane = panes.champGroup;
			panes.champGroup.Show ("ExitFromGroupPane", "ShowMain", "ShowMain");
			break;
		case Pane.ChampLadder:
			currentPane = panes.champLadder;
			panes.champLadder.Show ("Game", "ShowMain", "ShowMain");
			break;
		case Pane.ChampLoad:
			currentPane = panes.champLoad;
			panes.champLoad.Show (null, "ShowMain", "ShowMain");
			break;
		case Pane.ChampWon:
			currentPane = panes.champWon;
			panes.champWon.Show (null, "ShowMain", "ShowMain");
			ChampionshipInfo.Clear();
			break; 
		case Pane.ChampEliminated:
			currentPane = panes.champEliminated;
			panes.champEliminated.Show(null, "ShowMain", "ShowMain");
			ChampionshipInfo.Clear();
			break; 
		case Pane.MPWaiting:
			currentPane = panes.mpWaiting;
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			panes.mpWaiting.Show();
			break;
		case Pane.MPArena:
			currentPane = panes.mpArena;
			panes.mpArena.Show(null, "ShowMain", "ShowMain");
			break;
		case Pane.Challenge:
			currentPane = panes.challengePane;
			panes.challengePane.Show("ChallengeNationPick","ShowMain", "ShowMain");
			break;
		case Pane.NationPickChallenge: currentPane = panes.nationPick;
			panes.nationPick.Show ("Game", "ChallengeAction", "ShowMain", false);
			break;
		case Pane.MPModePick:
			mode = GameMode.Multi;
			currentPane = panes.mpModePick;
			panes.mpModePick.Show(null, "ShowMainFromMP", "ShowMainFromMP");
			break;
		default: 
			Debug.Log("[MMC] Unindentified menu pending:"+pendingPane);
			break;
		}
		
		// Reset so that a later CurrentMenuHidingFinished without a new request shows the main
		// pane rather than repeating this one.
		pendingPane = Pane.Main;
	}
	
	public void MultiAction()
	{
		SwitchToPane(Pane.MPArena);
	}
	
	/// <summary>
	/// ShowMain and the similar private methods below are reached by name through the panes' Invoke
	/// calls.
	/// </summary>
	void ShowMain(){
		SwitchToPane(Pane.Main);
	}
	
	void ShowStadiums(){
		SwitchToPane(Pane.StadiumPickTraining);
	}
	
	void ShowMPStadiums(){
		SwitchToPane(Pane.StadiumPickMP);
	}
	
	void ShowMPGameModePicker()
	{
		SwitchToPane(Pane.MPModePick);
	}
	
	public void TrainingAction()
	{
		mode = GameMode.Training;
		SwitchToPane(Pane.NationPickTraining);
	}
	
	public void ChallengeAction()
	{
		mode = GameMode.Challenge;
		SwitchToPane(Pane.Challenge);
	}
	
	public void ChallengeNationPick()
	{
		Debug.Log("[MMCONTROL] ChallengeNationPick" );
		mode = GameMode.Challenge;
		SwitchToPane(Pane.NationPickChallenge);
	}
	
	public void TrophyAction()
	{
		mode = GameMode.Championship;
		SwitchToPane(Pane.ChampPane);
	}
	
	/// <summary>
	/// Resumes a saved championship if one can be loaded, sending an eliminated or winning one to
	/// its result pane. Otherwise it opens nation picking for a new championship.
	/// </summary>
	public void ChampAction()
	{
		mode = GameMode.Championship;
		
		if (ChampionshipInfo.CanLoad())
		{
			Global.LoadChampionship();
			if (Global.championship.eliminated)
			{
				SwitchToPane(Pane.ChampEliminated);
			}
			else
			if (Global.championship.IsPlayerChampion())
			{

				SwitchToPane(Pane.ChampWon);
			}
			else
				SwitchToPane(Pane.ChampLoad); 
		}
		else 
		{
			SwitchToPane(Pane.NationPickChamp);
		}
	}
	
	/// <summary>
	/// During the group stage this button starts the next match; in later phases it opens the
	/// ladder pane. With no championship nothing happens.
	/// </summary>
	public void ExitFromGroupPane()
	{
		ChampionshipInfo c = Global.championship;
		if (c !=null){
			if (c.phase == ChampionshipInfo.ChampionshipPhase.GroupStage) {
				Game();
			} else {
				SwitchToPane(Pane.ChampLadder);
			}
		}
	}
	
	
	/// <summary>
	/// Next action of NationPickChamp, so selectedNation has already been set by the nation pane.
	/// </summary>
	public void StartChamp()
	{
		Global.NewChampionship(selectedNation);
		SwitchToPane(Pane.ChampGroup);
	}
	
	public void EraseChampAndShowMain()
	{
		ChampionshipInfo.Clear();
		SwitchToPane(Pane.Main);
	}
	
	public void LoadChampionship()
	{
		if (Global.championship.phase == ChampionshipInfo.ChampionshipPhase.GroupStage)
		{
			SwitchToPane(Pane.ChampGroup);
		}
		else
		{
			SwitchToPane(Pane.ChampLadder);
		}
	}
	
	public void StartNewChampionship()
	{
		ChampionshipInfo.Clear();
		SwitchToPane(Pane.NationPickChamp);
	}



	/// <summary>
	/// Builds the match for the current mode and then fades and loads it. Multi goes through
	/// MPReady instead, which builds the match from both picks and mpMode. With mode None nothing
	/// happens.
	/// </summary>
	public void Game()
	{
		switch (mode)
		{
		case GameMode.Training: 
			
			MatchInfo.NewTrainingMatch(selectedNation, selectedStadium);
			
			FadeOutAndLoadMatch();
			break;
		case GameMode.Championship:
			
			Global.championship.InitNextMatch();
			
			FadeOutAndLoadMatch();
			break;
		case GameMode.Multi:
			
			MPReady ();
			break;
		case GameMode.Challenge:
			
			MatchInfo.NewChallengeMatch(selectedNation, selectedStadium, selectedChallenge);
			
			FadeOutAndLoadMatch();
			break;
		}
	}
	
	/// <summary>
	/// The fader's collider is enabled to block touches and the screen fades to opaque over 0.5 s.
	/// LoadMatch runs at 0.6 s so the fade has finished before the match starts.
	/// </summary>
	public void FadeOutAndLoadMatch()
	{
		fader.GetComponent<Collider>().enabled = true;
		faderLoadingText.SetActive(true);
		iTween.FadeTo(fader, 1, .5f);
		Invoke ("LoadMatch", .6f);
	}
	
	/// <summary>
	/// Starts the match stored in Global.matchInfo.
	/// </summary>
	void LoadMatch()
	{
		InstantVideo.CanShowPromo(false);
		Global.matchInfo.StartMatch();
	}
	
	/// <summary>
	/// Escape is ignored until Loader reports done. If the video award popup is open, it closes
	/// that. Otherwise it passes to the window manager's cancel handling.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!Loader.loaderDone){
				return;
			}
			
			if (VideoAwardPopup.instance.gameObject.activeSelf){
				VideoAwardPopup.instance.gameObject.SetActive(false);
				return;
			}
			
			windowManager.CancelAction();
		}

		
	}
	
	/// <summary>
	/// Forwards to the visible pane, which runs its cancel method only after it has finished
	/// showing.
	/// </summary>
	public void CancelAction()
	{
		if (currentPane != null)
		{
			currentPane.CancelAction();
		}
	}
	
	/// <summary>
	/// Advances the championship and reloads the Menu scene so that Awake shows the new state.
	/// </summary>
	void DebugAdvanceChamp(){
		if (Global.championship != null)
		{
			Global.championship.AdvancePhase(5, 3);
			Application.LoadLevel("Menu");
		}
	}
	void HideConnectionUnavailable(){
		connectionUnavailableOverlay.SetActive(false);
	}
	
	void AcceptGree(){
		windowManager.HideGreePrompt();
		windowManager.HideLeaderboard();
	}
	
	void RejectGree(){
		windowManager.HideGreePrompt();
	}
	
	void AcceptTutorialPrompt(){
		MatchInfo.NewTutorial();
		windowManager.HideTutorialPrompt();
		FadeOutAndLoadMatch();
	}
	
	void RejectTutorialPrompt(){
		windowManager.HideTutorialPrompt();
	}
	
	public void QuitGame()
	{
		Application.Quit();
	}
	
	public void UnregisterFlurry(string obj)
	{
		Debug.Log("FLURRY: "+obj);
	}
	
	//---------------------- MULTIJUGADOR
	public void ShowMainFromMP()
	{
		SwitchToPane(Pane.Main);
	}
	
	/// <summary>
	/// Next action of the multiplayer stadium pane; it only shows the connection unavailable
	/// overlay.
	/// </summary>
	void MPOpenFriendlist()
	{
		connectionUnavailableOverlay.SetActive(true);
	}
	
	/// <summary>
	/// Dispatches multiplayer messages by id. The text in data has a layout that depends on the id.
	/// </summary>
	void MPMessageReceived(Message message)
	{
		
		switch (message.id)
		{
		case MessageID.ChallengeReceived: ChallengeReceived(message.data);
			break; 
		case MessageID.ChallengeAccepted: ChallengeAccepted(message.data);
			break;
		case MessageID.ChallengeRejected: ChallengeRejected();
			break;
		case MessageID.NationPicked:  
			// Data is "nation.variant". If the opponent picked the nation we hold or are waiting
			// on, the opponent is placed on nation 0, or on 1 when ours is 0. For example, both
			// sides picking 5 puts the opponent on 0.
			string[] nationAndVariant = message.data.Split('.');
			int nationNumPicked = int.Parse(nationAndVariant[0]);
			if (selectedNation == nationNumPicked || mpPendingPlayerNation == nationNumPicked)
			{
				if (selectedNation == 0 || mpPendingPlayerNation == 0)
					mpOpponentSelectedNation = 1;
				else
					mpOpponentSelectedNation = 0;
				panes.nationPick.OpponentNationPicked(mpOpponentSelectedNation);
			}
			else
				MPOpponentPickedNation(nationNumPicked, int.Parse(nationAndVariant[1]));
			break;
		// Our pending pick was refused, so ShowAlreadyPicked moves our highlight and the pending
		// pick is cleared.
		case MessageID.NationUnavailable: ShowAlreadyPicked();
			mpPendingPlayerNation = -1;
			break;
		// Our pending pick was confirmed, so it becomes selectedNation.
		case MessageID.NationAvailable: mpPendingPlayerNation = -1;
			MPPlayerPickedNation(int.Parse(message.data));
			break;
		case MessageID.MatchStartRequest:
			// The first character chooses a normal match ('0') or a challenge match (any other
			// character), and the rest of the text is passed to MatchInfo.
			if (message.data[0]=='0'){
				MatchInfo.NewMPMatch(message.data.Substring(1));
			} else {
				MatchInfo.NewMpChallengeMatch(message.data.Substring(1));
			}
			
			UnregisterFromAllEvents();
			break;
		case MessageID.Paused:
			opponentPausedOverlay.SetActive(true);
			break;
		case MessageID.Unpaused:
			opponentPausedOverlay.SetActive(false);
			break;
		case MessageID.BetChallenge:
			// Data is the opponent's bet as a decimal integer.
			Global.opponentBetValue=int.Parse(message.data);
			panes.nationPick.betsController.ShowChallenge();
			break;
		case MessageID.GameState:
			// Data is "mode:stadium". For example, "1:3" sets mpMode 1 and stadium 3. mpMode 0
			// later builds a normal match and any other value a challenge match.
			string[] gmstate = (message.data).Split(':');
			mpMode=int.Parse(gmstate[0]);
			selectedStadium=int.Parse(gmstate[1]);
			break;
		default:
			Debug.LogWarning("[MM.MP] Unsupported message: "+message.id);
			break;
		}
	}
	
	
	/// <summary>
	/// MPReady, MPPlayerReady and MPOpponentReady all lead straight to MPContinueWhenReady.
	/// </summary>
	public void MPReady()
	{
		MPPlayerReady();
	}
	
	void MPOpponentReady()
	{
		MPContinueWhenReady();
	}
	
	void MPPlayerReady()
	{
		MPContinueWhenReady();
	}
	
	/// <summary>
	/// mpMode 0 builds a match between both nations in selectedStadium. Any other value builds a
	/// challenge match that takes no stadium.
	/// </summary>
	void MPContinueWhenReady()
	{
		MatchInfo mi;
		if (mpMode==0)
			mi = MatchInfo.NewMPMatch(selectedNation, mpOpponentSelectedNation, selectedStadium);
		else
			mi = MatchInfo.NewMpChallengeMatch(selectedNation, mpOpponentSelectedNation);
		
		MPStartMatch(mi);
	}
	
	/// <summary>
	/// Accepts a new pick only while none is pending, so taps made before the answer arrives are
	/// ignored.
	/// </summary>
	public void MPPickNation(int num)
	{
		if (mpPendingPlayerNation == -1)
			mpPendingPlayerNation = num;
	}
	
	void MPPlayerPickedNation(int nationNum)
	{
		selectedNation = nationNum;
		panes.nationPick.NationPickedByNum(nationNum);
	}
	
	/// <summary>
	/// Also writes the opponent's uniform variant into the shared nation table, so that nation
	/// appears in the opponent's kit.
	/// </summary>
	void MPOpponentPickedNation(int nationNum, int variantNum)
	{
		mpOpponentSelectedNation = nationNum;
		mpOpponentNationVariant = (Nationality.Variant)variantNum;
		Global.nations[nationNum].uniformVariant = mpOpponentNationVariant;
		panes.nationPick.OpponentNationPicked(nationNum);
	}
	
	/// <summary>
	/// Moves our highlight to nation 0, or to 1 if the opponent holds 0, and shows the overlay for
	/// one second. Cancelling the earlier hide restarts that second on repeated refusals.
	/// </summary>
	void ShowAlreadyPicked()
	{
		if (mpOpponentSelectedNation == 0)
			panes.nationPick.NationPickedByNum(1);
		else
			panes.nationPick.NationPickedByNum(0);
		
		alreadyPickedOverlay.SetActive(true);
		CancelInvoke("HideAlreadyPicked");
		Invoke("HideAlreadyPicked", 1f);
	}
	
	void HideAlreadyPicked()
	{
		alreadyPickedOverlay.SetActive(false);
	}
	
	/// <summary>
	/// Closes the multiplayer popups and returns to the main pane only when the menu is in
	/// multiplayer mode.
	/// </summary>
	void MPConnectionTerminated()
	{
		challengePopup.SetActive(false);
		opponentPausedOverlay.SetActive(false);
		
		if (mode == MMControl.GameMode.Multi)
			SwitchToPane(Pane.Main);
		
		CancelInvoke("SendChallenge");
	}
	
	void MPConnectionRequested()
	{
	}
	
	void MPConnectionStarted()
	{
		mpShouldNotifyAboutMissed = true;
	}
	
	void SendChallenge()
	{
	}
	
	void ChallengeReceived(string challengeString)
	{
		challengeNameMesh.text = challengeString;
		challengePopup.SetActive(true);
	}
	
	
	/// <summary>
	/// The opponent accepted our challenge, so the waiting pane is told and nation picking opens.
	/// </summary>
	void ChallengeAccepted(string challengeResponseString)
	{
		CancelInvoke("SendChallenge");
		panes.mpWaiting.OpponentAccepted();
		SwitchToPane(Pane.NationPickMP);
	}
	
	/// <summary>
	/// Accepting a received challenge here closes the popup and every window before nation picking
	/// opens.
	/// </summary>
	void MPChallengeAccept()
	{
		mpShouldNotifyAboutMissed = false;
		challengePopup.SetActive(false);
		windowManager.HideAllWindows();
		SwitchToPane(MMControl.Pane.NationPickMP);
	}
	
	/// <summary>
	/// The opponent rejected our challenge, so the waiting pane is told and the main pane opens.
	/// </summary>
	void ChallengeRejected()
	{
		CancelInvoke("SendChallenge");
		panes.mpWaiting.OpponentRejected();
		SwitchToPane(MMControl.Pane.Main);
	}
	
	public void MPChallengeReject()
	{
		mpShouldNotifyAboutMissed = false;
		challengePopup.SetActive(false);
	}
	
	/// <summary>
	/// Unregisters from events, then fades and loads the match the same way as the single-player
	/// modes.
	/// </summary>
	public void MPStartMatch(MatchInfo mi)
	{
		UnregisterFromAllEvents();
		FadeOutAndLoadMatch();
	}
	
	
	
	
	public void HidePopups()
	{
		challengePopup.SetActive(false);
	}
	
	
	public void RegisterForMultiEvents()
	{
	}
	

	public void UnregisterFromAllEvents()
	{
	}
	
	public void ConnectionCancelled()
	{
		if (mode == MMControl.GameMode.Multi)
			SwitchToPane(Pane.Main);
	}
	
	enum GameMode
	{
		None, Training, Multi, Championship, Challenge,
	}
	
	/// <summary>
	/// Transition and None have no case in CurrentMenuHidingFinished and only produce a log
	/// message.
	/// </summary>
	enum Pane
	{
		Main, 
		NationPickTraining, NationPickMP, NationPickChamp, NationPickChallenge,
		StadiumPickTraining, StadiumPickMP,
		ChampGroup, ChampLadder, ChampLoad, ChampEliminated, ChampWon,
		Transition, None, MPWaiting, MPArena, MPModePick, Challenge, ChampPane,
	}
}
