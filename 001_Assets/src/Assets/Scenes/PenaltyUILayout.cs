/*
 * Builds the penalty-match UI prefab in code. Build creates the root with Layout.Prefab, adds a
 * UIControl and fills its fields with child objects made by the helper methods below. The power
 * indicator is built before the swipe canvas because SwipeCanvas stores a reference to it. Each
 * button is made with Layout.MenuAct and names its UIControl action only as a string, so nothing
 * checks at compile time that the named method exists. The results pane, menu, challenge prompt,
 * overlays and timeout label are each passed through Layout.Hidden as they are made.
 */
using UnityEngine;

public static class PenaltyUILayout
{
	/// <summary>
	/// Rounds per side in the status bar; it sizes both ball arrays in MatchStatus and sets how far
	/// the balls spread along x.
	/// </summary>
	const int Rounds = 5;

	public static GameObject Build()
	{
		GameObject prefab = Layout.Prefab("UIPenalty");
		Transform root = prefab.transform;
		UIControl ui = prefab.AddComponent<UIControl>();
		// The indicator must exist before the next line, because SwipeCanvas takes it as an
		// argument.
		ui.powerIndicator = PowerIndicator(root);
		ui.swipeControl = SwipeCanvas(root, ui.powerIndicator);
		// swipeCanvas is the GameObject of that same controller, not a separate object.
		ui.swipeCanvas = ui.swipeControl.gameObject;
		ui.matchStatus = MatchStatus(root);
		ui.shotResultPopup = ShotResultPopup(root);
		ui.betsPopup = BetsPopup(root);

		ui.slider = Layout.Add<Slider>("Slider", root);
		// The slider starts at its hidden position 10 units up; shownPosition keeps its default of
		// Vector3.zero.
		ui.slider.hiddenPosition = new Vector3(0f, 10f, 0f);
		ui.slider.transform.localPosition = ui.slider.hiddenPosition;
		// The curtain is a child of the slider, so it moves with the slider.
		Layout.Quad("Curtain", ui.slider.transform);

		// The chained assignment stores the pane in ui.resultsPane and also keeps a local for
		// wiring its children.
		ResultPane results = ui.resultsPane = Layout.Add<ResultPane>("ResultsPane", root);
		Transform r = results.transform;
		results.goalsPlayer = Layout.Label("GoalsPlayer", r);
		results.goalsOpponent = Layout.Label("GoalsOpponent", r);
		results.playerName = Layout.Label("PlayerName", r);
		results.opponentName = Layout.Label("OpponentName", r);
		results.result = Layout.Label("Result", r);
		// Play again and the menu's Restart both name RestartMatchAction; only this button is kept
		// on ResultPane, which can toggle it.
		results.playAgain = Layout.MenuAct("PlayAgain", r, ui, "RestartMatchAction");
		Layout.MenuAct("Quit", r, ui, "QuitToMainAction");
		// The coins award is a child of the results pane, and ResultPane.Hide deactivates it along
		// with the pane.
		results.coinsAward = CoinsAward(r);
		Layout.Hidden(results.gameObject);

		// The pause button sits on the root, outside the Menu object.
		Layout.MenuAct("Pause", root, ui, "ShowMenuAction");
		ui.menu = Layout.Hidden(Layout.Obj("Menu", root));
		Transform menu = ui.menu.transform;
		Layout.MenuAct("Resume", menu, ui, "HideMenuAction");
		ui.restartButton = Layout.MenuAct("Restart", menu, ui, "RestartMatchAction");
		ui.swapRolesButton = Layout.MenuAct("SwapRoles", menu, ui, "SwapRolesAction");
		Layout.MenuAct("Quit", menu, ui, "QuitToMainAction");

		// Accept and Reject are children of the prompt, so they are active only while the prompt
		// is active.
		ui.challengePrompt = Layout.Hidden(Layout.Text("ChallengePrompt", root, "You are challenged!"));
		Layout.MenuAct("Accept", ui.challengePrompt.transform, ui, "MPChallengeAccept");
		Layout.MenuAct("Reject", ui.challengePrompt.transform, ui, "MPChallengeReject");

		ui.waitingForOpponentOverlay = Overlay("WaitingForOpponent", root, "Waiting for opponent...");
		ui.loadingOverlay = Overlay("Loading", root, "Loading...");
		ui.opponentForfeitedOverlay = Overlay("OpponentForfeited", root, "Your opponent left the match");
		// Both forfeit overlays end with the same LeaveGameAction.
		Layout.MenuAct("Leave", ui.opponentForfeitedOverlay.transform, ui, "LeaveGameAction");
		ui.youForfeitedOverlay = Overlay("YouForfeited", root, "You forfeited the match");
		Layout.MenuAct("Leave", ui.youForfeitedOverlay.transform, ui, "LeaveGameAction");
		ui.timeoutText = Layout.Label("Timeout", root);
		// Label returns the TextMesh, so its GameObject is passed to Hidden separately.
		Layout.Hidden(ui.timeoutText.gameObject);
		return prefab;
	}

	/// <summary>
	/// Builds the status bar with names, flags, three round materials and one ball quad per round
	/// and side. Ball i sits at x = i * 0.5, with the player row at y = 0.5 and the opponent row at
	/// y = -0.5. With five rounds the last ball is at x = 2. The highlight quad is made last, and
	/// MatchStatus.HighlightNextBall moves it onto a ball.
	/// </summary>
	static MatchStatus MatchStatus(Transform parent)
	{
		MatchStatus status = Layout.Add<MatchStatus>("MatchStatus", parent);
		Transform t = status.transform;
		status.playerName = Layout.Label("PlayerName", t);
		status.opponentName = Layout.Label("OpponentName", t);
		status.playerFlag = Layout.Quad("PlayerFlag", t).GetComponent<Renderer>();
		status.opponentFlag = Layout.Quad("OpponentFlag", t).GetComponent<Renderer>();
		status.ballMat = Layout.Mat("RoundBall");
		status.goalMat = Layout.Mat("RoundGoal");
		status.missMat = Layout.Mat("RoundMiss");
		status.playerBalls = new Renderer[Rounds];
		status.opponentBalls = new Renderer[Rounds];
		for (int i = 0; i < Rounds; i++)
		{
			status.playerBalls[i] = Layout.Quad("PlayerBall" + i, t).GetComponent<Renderer>();
			status.opponentBalls[i] = Layout.Quad("OpponentBall" + i, t).GetComponent<Renderer>();
			status.playerBalls[i].transform.localPosition = new Vector3(i * 0.5f, 0.5f, 0f);
			status.opponentBalls[i].transform.localPosition = new Vector3(i * 0.5f, -0.5f, 0f);
		}
		status.highlight = Layout.Quad("Highlight", t).transform;
		return status;
	}

	/// <summary>
	/// Makes a text object with the given caption and returns the GameObject that Layout.Hidden
	/// gives back.
	/// </summary>
	internal static GameObject Overlay(string name, Transform parent, string text)
	{
		return Layout.Hidden(Layout.Text(name, parent, text));
	}

	internal static PowerIndicator PowerIndicator(Transform parent)
	{
		PowerIndicator indicator = Layout.Add<PowerIndicator>("PowerIndicator", parent);
		// The bar is a child quad of the indicator, and its renderer is given the barMat stored on
		// the indicator.
		indicator.bar = Layout.Quad("Bar", indicator.transform).transform;
		indicator.barMat = Layout.Mat("PowerBar");
		indicator.bar.GetComponent<Renderer>().material = indicator.barMat;
		return indicator;
	}

	internal static SwipeController SwipeCanvas(Transform parent, PowerIndicator indicator)
	{
		// Sets only the indicator reference and no other fields.
		SwipeController swipe = Layout.Add<SwipeController>("SwipeCanvas", parent);
		swipe.powerIndicator = indicator;
		return swipe;
	}

	internal static ShotResultPopup ShotResultPopup(Transform parent)
	{
		ShotResultPopup popup = Layout.Add<ShotResultPopup>("ShotResultPopup", parent);
		// The text starts hidden; ShotResultPopup.Play shows it and schedules its Hide.
		popup.resultText = Layout.Label("Text", popup.transform);
		Layout.Hidden(popup.resultText.gameObject);
		return popup;
	}

	internal static BetsPopup BetsPopup(Transform parent)
	{
		BetsPopup bets = Layout.Add<BetsPopup>("BetsPopup", parent);
		// Offset from the root by (-2, -2, 2) in local space.
		bets.transform.localPosition = new Vector3(-2f, -2f, 2f);
		// BetTitle gets fixed text, while BetValue and IsAccepted are made with Label and no text.
		bets.betTitle = Layout.Text("BetTitle", bets.transform, "Bet");
		bets.betValue = Layout.Label("BetValue", bets.transform);
		bets.isAccepted = Layout.Label("IsAccepted", bets.transform);
		return bets;
	}

	internal static CoinsAward CoinsAward(Transform parent)
	{
		// Made hidden; CoinsAward.AwardPlayer sets its text and activates it.
		CoinsAward award = Layout.Add<CoinsAward>("CoinsAward", parent);
		award.coinsText = Layout.Label("Coins", award.transform);
		Layout.Hidden(award.gameObject);
		return award;
	}
}
