/*
 * Builds the challenge-mode prefabs in code: the UI prefab driven by SPUIControl, and the shield,
 * box, can and booster prefabs. Each builder makes a root with Layout.Prefab, adds children
 * through the Layout helpers and stores them in the component's fields, so the component starts
 * with its references set. Buttons name their handler as a string on SPUIControl, SPChallengePopup
 * or SPPowerupPopup, so renaming one of those methods breaks its button. Trophy tiers, path points
 * and the result pane are built by the private helpers below.
 */
using UnityEngine;

public static class ChallengeLayout
{
	/// <summary>
	/// Number of trophy tiers. It sizes the popup's badge and bias arrays and ui.biases, and it
	/// matches the three materials in trophyMats.
	/// </summary>
	const int Trophies = 3;

	public static GameObject UI()
	{
		GameObject prefab = Layout.Prefab("UIChallenge");
		Transform root = prefab.transform;
		SPUIControl ui = prefab.AddComponent<SPUIControl>();
		// Starts the timer at one minute and zero seconds.
		ui.minutes = 1;
		ui.seconds = 0;
		ui.powerIndicator = PenaltyUILayout.PowerIndicator(root);
		// The swipe canvas takes the power indicator, so the indicator must be built first.
		ui.swipeControl = PenaltyUILayout.SwipeCanvas(root, ui.powerIndicator);
		ui.swipeCanvas = ui.swipeControl.gameObject;
		ui.shotResultPopup = PenaltyUILayout.ShotResultPopup(root);
		ui.betsPopup = PenaltyUILayout.BetsPopup(root);

		// The chained assignment stores the status both in ui.matchStatus and in a local used for
		// wiring its children.
		SPMatchStatus status = ui.matchStatus = Layout.Add<SPMatchStatus>("MatchStatus", root);
		status.playerName = Layout.Label("PlayerName", status.transform);
		status.playerFlag = Layout.Quad("PlayerFlag", status.transform).GetComponent<Renderer>();
		// The opponent's name and flag are parented under "Right", so moving that object moves
		// both together.
		status.right = Layout.Obj("Right", status.transform);
		status.opponentName = Layout.Label("OpponentName", status.right.transform);
		status.opponentFlag = Layout.Quad("OpponentFlag", status.right.transform).GetComponent<Renderer>();

		ui.MPMatchStatus = Layout.Obj("MPMatchStatus", root);
		ui.scoreLeaderboard = Layout.Label("Score", ui.MPMatchStatus.transform, "0");
		ui.minionLeaderboard = Layout.Label("MinionScore", ui.MPMatchStatus.transform, "0");
		ui.timeControl = Layout.Label("Time", Layout.Obj("Timer", root).transform);
		ui.fontTime = new Material[] { Layout.Mat("TimeFont"), Layout.Mat("TimeFontLast") };
		ui.ballsLeftText = Layout.Label("BallsLeft", root);
		ui.ballsRightText = Layout.Label("BallsRight", root);

		// The result pane is built before the trophy because the trophy quad is parented under it.
		ui.resultsPane = ResultPane(root, ui);
		ui.trophy = Layout.Hidden(Layout.Quad("Trophy", ui.resultsPane.transform));
		ui.trophyMats = new Material[] { Layout.Mat("TrophyCopper"), Layout.Mat("TrophySilver"), Layout.Mat("TrophyGold") };

		ui.menuBar = Layout.Obj("MenuBar", root);
		ui.backToMenu = Layout.Act("Main", ui.menuBar.transform, ui, "QuitToMainAction");
		ui.restartButton = Layout.Act("Restart", ui.menuBar.transform, ui, "RestartMatchAction");
		ui.menu = Layout.Hidden(Layout.Obj("Menu", root));
		Layout.Act("Resume", ui.menu.transform, ui, "HideMenuAction");
		Layout.Act("Quit", ui.menu.transform, ui, "QuitToMainAction");

		ui.challengePrompt = Layout.Hidden(Layout.Obj("ChallengePrompt", root));
		ui.challengePromptName = Layout.Label("Name", ui.challengePrompt.transform);
		Layout.Act("Accept", ui.challengePrompt.transform, ui, "MPChallengeAccept");
		Layout.Act("Reject", ui.challengePrompt.transform, ui, "MPChallengeReject");

		ui.waitingForOpponentOverlay = PenaltyUILayout.Overlay("WaitingForOpponent", root, "Waiting for opponent...");
		ui.loadingOverlay = PenaltyUILayout.Overlay("Loading", root, "Loading...");
		ui.opponentForfeitedOverlay = PenaltyUILayout.Overlay("OpponentForfeited", root, "Your opponent left the match");
		Layout.Act("Leave", ui.opponentForfeitedOverlay.transform, ui, "LeaveGameAction");
		ui.youForfeitedOverlay = PenaltyUILayout.Overlay("YouForfeited", root, "You forfeited the match");
		Layout.Act("Leave", ui.youForfeitedOverlay.transform, ui, "LeaveGameAction");

		SPChallengePopup popup = ui.popup = Layout.Add<SPChallengePopup>("Popup", root);
		Transform p = popup.transform;
		popup.title = Layout.Label("Title", p);
		popup.number = Layout.Label("Number", p);
		popup.bias = new TextMesh[Trophies];
		popup.badges = new GameObject[Trophies];
		ui.biases = new GameObject[Trophies];
		// Each tier gets a badge quad and a bias label. ui.biases holds the same GameObjects as
		// popup.bias, not copies.
		for (int i = 0; i < Trophies; i++)
		{
			popup.badges[i] = Layout.Quad("Badge" + i, p);
			popup.bias[i] = Layout.Label("Bias" + i, p);
			ui.biases[i] = popup.bias[i].gameObject;
		}
		ui.ballsOnly = new GameObject[] { Layout.Text("BallsGoal", p, "Destroy all shields before you run out of balls") };
		ui.timeOnly = new GameObject[] { Layout.Text("TimeGoal", p, "Score as many points as you can before the time runs out") };
		ui.timeIcon = Layout.Hidden(Layout.Quad("TimeIcon", p));
		Layout.Act("Ok", p, popup, "OkAction");
		// The challenge popup is both scaled to zero and deactivated.
		popup.transform.localScale = Vector3.zero;
		Layout.Hidden(popup.gameObject);

		SPPowerupPopup powerup = ui.powerupPopup = Layout.Add<SPPowerupPopup>("PowerupPopup", root);
		powerup.ballsOffer = Layout.Text("BallsOffer", powerup.transform, "+3 balls for 100 coins");
		powerup.timeOffer = Layout.Text("TimeOffer", powerup.transform, "+15 seconds for 100 coins");
		Layout.Act("Buy", powerup.transform, powerup, "BuyAction");
		Layout.Act("Refuse", powerup.transform, powerup, "RefuseAction");
		// The powerup popup is scaled to zero but, unlike the challenge popup, is left active.
		powerup.transform.localScale = Vector3.zero;
		return prefab;
	}

	public static Transform Shield()
	{
		GameObject prefab = Layout.Prefab("Shield");
		prefab.AddComponent<BoxCollider>();
		SPShield shield = prefab.AddComponent<SPShield>();
		// The shield has a BoxCollider and a GameTrigger of type Goal on the same root.
		prefab.AddComponent<GameTrigger>().type = GameTrigger.Type.Goal;
		shield.shieldHit = prefab.AddComponent<AudioSource>();
		shield.shieldPrefab = Layout.Quad("Model", prefab.transform);
		shield.mr = shield.shieldPrefab.GetComponent<Renderer>();
		shield.shieldMat = Layout.Mat("ShieldHit");
		shield.points = Points();
		shield.pointsMat = Layout.Mat("Points");
		shield.opponentPointsMat = Layout.Mat("OpponentPoints");
		// The path points sit under the prefab root, so they move with the shield.
		shield.path = Path(prefab.transform);
		return prefab.transform;
	}

	public static Transform Box()
	{
		GameObject prefab = Layout.Prefab("Box");
		prefab.AddComponent<BoxCollider>();
		SPTrash box = prefab.AddComponent<SPTrash>();
		box.up = Layout.Quad("Up", prefab.transform);
		box.down = Layout.Quad("Down", prefab.transform);
		return prefab.transform;
	}

	public static Transform Can()
	{
		GameObject prefab = Layout.Prefab("Can");
		prefab.AddComponent<BoxCollider>();
		SPTrashcan can = prefab.AddComponent<SPTrashcan>();
		can.points = Points();
		can.pointsMat = Layout.Mat("Points");
		can.opponentPointsMat = Layout.Mat("OpponentPoints");
		// The can's path hangs under its Body quad rather than the root, so it follows the body's
		// transform.
		can.path = Path(Layout.Quad("Body", prefab.transform).transform);
		can.materials = new Material[] { Layout.Mat("CanUrban"), Layout.Mat("CanStadium") };
		return prefab.transform;
	}

	public static Transform Booster()
	{
		// The booster is just a quad prefab carrying SPBooster.
		return Layout.PrefabQuad("Booster").gameObject.AddComponent<SPBooster>().transform;
	}

	/// <summary>
	/// Builds the results pane under parent and points its buttons at ui. The pane starts
	/// deactivated.
	/// </summary>
	static SPResultPane ResultPane(Transform parent, SPUIControl ui)
	{
		SPResultPane results = Layout.Add<SPResultPane>("ResultsPane", parent);
		Transform r = results.transform;
		results.outOfScreenX = 20f;
		results.bottomBarY = -1.5f;
		results.underlayScaleY = 1f;
		results.underlay = Layout.Quad("Underlay", r);
		results.topBar = Layout.Obj("TopBar", r);
		results.bottomBar = Layout.Obj("BottomBar", r);
		Transform top = results.topBar.transform;
		Transform bottom = results.bottomBar.transform;
		GameObject scoreLabel = Layout.Text("ScoreLabel", top, "Score");
		results.goalsPlayer = Layout.Label("GoalsPlayer", top);
		results.goalsOpponentLabel = Layout.Text("GoalsOpponentLabel", top, "Opponent");
		results.goalsOpponent = Layout.Label("GoalsOpponent", top);
		results.result = Layout.Quad("Result", top).GetComponent<Renderer>();
		results.resultWinMat = Layout.Mat("ResultWin");
		results.resultLoseMat = Layout.Mat("ResultLose");
		// Only the score caption and the player's goal count are listed for fade-in. The opponent
		// label and value are not in this list.
		results.labelsToFadeIn = new GameObject[] { scoreLabel, results.goalsPlayer.gameObject };
		results.nextChallenge = Layout.Act("NextChallenge", bottom, ui, "NextMatchAction");
		Layout.Quad("Highlight", results.nextChallenge.transform);
		// PlayAgain and MPPlayAgain both call RestartMatchAction on ui.
		results.playAgain = Layout.Act("PlayAgain", bottom, ui, "RestartMatchAction");
		results.MPPlayAgain = Layout.Act("MPPlayAgain", bottom, ui, "RestartMatchAction");
		results.coinsAward = PenaltyUILayout.CoinsAward(r);
		Layout.Hidden(results.gameObject);
		return results;
	}

	static Transform Points()
	{
		// Each call makes a new parentless text object and turns it into an asset, so the shield
		// and the can get separate point prefabs.
		return Engine.MakeAsset(Layout.Text("Points", null)).transform;
	}

	static Transform[] Path(Transform parent)
	{
		// Builds three child points stacked upward at local (0, 0.5 + i*0.5, -0.5). For example,
		// i=0 gives y=0.5 and i=2 gives 0.5+1.0=1.5.
		Transform[] path = new Transform[3];
		for (int i = 0; i < path.Length; i++)
		{
			path[i] = Layout.Obj("Path" + i, parent).transform;
			path[i].localPosition = new Vector3(0f, 0.5f + i * 0.5f, -0.5f);
		}
		return path;
	}
}
