using UnityEngine;

public static class PenaltyUILayout
{
	const int Rounds = 5;

	public static GameObject Build()
	{
		GameObject prefab = Layout.Prefab("UIPenalty");
		Transform root = prefab.transform;
		UIControl ui = prefab.AddComponent<UIControl>();
		ui.powerIndicator = PowerIndicator(root);
		ui.swipeControl = SwipeCanvas(root, ui.powerIndicator);
		ui.swipeCanvas = ui.swipeControl.gameObject;
		ui.matchStatus = MatchStatus(root);
		ui.shotResultPopup = ShotResultPopup(root);
		ui.betsPopup = BetsPopup(root);

		ui.slider = Layout.Add<Slider>("Slider", root);
		ui.slider.hiddenPosition = new Vector3(0f, 10f, 0f);
		ui.slider.transform.localPosition = ui.slider.hiddenPosition;
		Layout.Quad("Curtain", ui.slider.transform);

		ResultPane results = ui.resultsPane = Layout.Add<ResultPane>("ResultsPane", root);
		Transform r = results.transform;
		results.goalsPlayer = Text("GoalsPlayer", r);
		results.goalsOpponent = Text("GoalsOpponent", r);
		results.playerName = Text("PlayerName", r);
		results.opponentName = Text("OpponentName", r);
		results.result = Text("Result", r);
		results.playAgain = Act("PlayAgain", r, ui, "RestartMatchAction");
		Act("Quit", r, ui, "QuitToMainAction");
		results.coinsAward = CoinsAward(r);
		Hidden(results.gameObject);

		Act("Pause", root, ui, "ShowMenuAction");
		ui.menu = Hidden(Layout.Obj("Menu", root));
		Transform menu = ui.menu.transform;
		Act("Resume", menu, ui, "HideMenuAction");
		ui.restartButton = Act("Restart", menu, ui, "RestartMatchAction");
		ui.swapRolesButton = Act("SwapRoles", menu, ui, "SwapRolesAction");
		Act("Quit", menu, ui, "QuitToMainAction");

		ui.challengePrompt = Hidden(Layout.Text("ChallengePrompt", root, "You are challenged!"));
		Act("Accept", ui.challengePrompt.transform, ui, "MPChallengeAccept");
		Act("Reject", ui.challengePrompt.transform, ui, "MPChallengeReject");

		ui.waitingForOpponentOverlay = Overlay("WaitingForOpponent", root, "Waiting for opponent...");
		ui.loadingOverlay = Overlay("Loading", root, "Loading...");
		ui.opponentForfeitedOverlay = Overlay("OpponentForfeited", root, "Your opponent left the match");
		Act("Leave", ui.opponentForfeitedOverlay.transform, ui, "LeaveGameAction");
		ui.youForfeitedOverlay = Overlay("YouForfeited", root, "You forfeited the match");
		Act("Leave", ui.youForfeitedOverlay.transform, ui, "LeaveGameAction");
		ui.timeoutText = Text("Timeout", root);
		Hidden(ui.timeoutText.gameObject);
		return prefab;
	}

	static GameObject Act(string name, Transform parent, UIControl ui, string method)
	{
		MenuButton button = Layout.Button<MenuButton>(name, parent);
		button.control = ui;
		button.methodToCall = method;
		return button.gameObject;
	}

	static MatchStatus MatchStatus(Transform parent)
	{
		MatchStatus status = Layout.Add<MatchStatus>("MatchStatus", parent);
		Transform t = status.transform;
		status.playerName = Text("PlayerName", t);
		status.opponentName = Text("OpponentName", t);
		status.playerFlag = Layout.Quad("PlayerFlag", t).GetComponent<Renderer>();
		status.opponentFlag = Layout.Quad("OpponentFlag", t).GetComponent<Renderer>();
		status.ballMat = StadiumLayout.Mat("RoundBall");
		status.goalMat = StadiumLayout.Mat("RoundGoal");
		status.missMat = StadiumLayout.Mat("RoundMiss");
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

	internal static TextMesh Text(string name, Transform parent, string text = "")
	{
		return Layout.Text(name, parent, text).GetComponent<TextMesh>();
	}

	internal static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	internal static GameObject Overlay(string name, Transform parent, string text)
	{
		return Hidden(Layout.Text(name, parent, text));
	}

	internal static PowerIndicator PowerIndicator(Transform parent)
	{
		PowerIndicator indicator = Layout.Add<PowerIndicator>("PowerIndicator", parent);
		indicator.bar = Layout.Quad("Bar", indicator.transform).transform;
		indicator.barMat = StadiumLayout.Mat("PowerBar");
		indicator.bar.GetComponent<Renderer>().sharedMaterial = indicator.barMat;
		return indicator;
	}

	internal static SwipeController SwipeCanvas(Transform parent, PowerIndicator indicator)
	{
		SwipeController swipe = Layout.Add<SwipeController>("SwipeCanvas", parent);
		swipe.powerIndicator = indicator;
		return swipe;
	}

	internal static ShotResultPopup ShotResultPopup(Transform parent)
	{
		ShotResultPopup popup = Layout.Add<ShotResultPopup>("ShotResultPopup", parent);
		popup.resultText = Text("Text", popup.transform);
		Hidden(popup.resultText.gameObject);
		return popup;
	}

	internal static BetsPopup BetsPopup(Transform parent)
	{
		BetsPopup bets = Layout.Add<BetsPopup>("BetsPopup", parent);
		bets.transform.localPosition = new Vector3(-2f, -2f, 2f);
		bets.betTitle = Layout.Text("BetTitle", bets.transform, "Bet");
		bets.betValue = Text("BetValue", bets.transform);
		bets.isAccepted = Text("IsAccepted", bets.transform);
		return bets;
	}

	internal static CoinsAward CoinsAward(Transform parent)
	{
		CoinsAward award = Layout.Add<CoinsAward>("CoinsAward", parent);
		award.coinsText = Text("Coins", award.transform);
		Hidden(award.gameObject);
		return award;
	}
}
