/*
 * Plays multiplayer matches by injecting opponent messages into the menu and the game controller
 * with msg and send, then checks log text, dumped UI, the keeper position, prefs and Global. The
 * helpers build these steps: NationPick and Start reach a loaded match, Kickoff runs the ready and
 * coin-flip handshake, and KeeperState and ChallengeState build state messages. Mode 0 in
 * NationPick leads to the penalty match and mode 1 to time attack, as Start's callers show. State
 * messages lead with an id, and the tests expect an equal or newer id to be taken and an older one
 * dropped.
 */
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
	const string GC = "msg _GameController ";
	/// <summary>
	/// Until this arrives, the match UI shows waiting for the opponent.
	/// </summary>
	const string Loaded = "send _GameController opponentLoadedLevel";
	const string Bets = "Menu/NationPickPane/Bets/";
	const string UI = "UIPenalty(Clone)/";
	/// <summary>
	/// A fixed position block reused in every state message; no assert depends on its contents.
	/// </summary>
	const string Spot = "+0000+0100+1100+000+000+000";

	static string[] NationPick(int mode)
	{
		// NationPicked 5.0 makes nation 5 the opponent, which the malformed-message test expects
		// to survive bad messages.
		return new[] { "wait 2", "msg Menu GameState " + mode + ":0", "msg Menu ChallengeAccepted x", "wait 3", "msg Menu NationAvailable 2", "msg Menu NationPicked 5.0" };
	}

	static void Start(Game game, int mode)
	{
		game.Run(NationPick(mode));
		game.Run("tap Menu/NationPickPane/NextButton", "wait 1.5", Loaded);
	}

	static string Kickoff(Game game, int coin)
	{
		// The 7.5 second wait covers the coin flip before the second Ready starts the first turn.
		// Per the turn logs, coin 7 lets the local player shoot first and coin 8 the opponent.
		return game.Run(GC + "Ready", "wait 0.5", GC + "CoinFlip " + coin, "wait 7.5", GC + "Ready", "wait 0.5");
	}

	static string KeeperState(int id, int x)
	{
		// x lands in the first block as "+0x00", and the keeper ends at x, so x = 1 gives "+0100"
		// and keeper x 1.
		return GC + "GameState " + id + ":+0" + x + "00+0000+0000+000+000+000:" + Spot + ":1:1";
	}

	static float KeeperX()
	{
		return Engine.FindPath("Keeper").transform.localPosition.x;
	}

	static string ChallengeState(int id, int opponent, int player, string time, string bits)
	{
		// opponent shows as MinionScore and player as Score in the dump; time becomes the timer
		// text, and bits is a two-character flag string.
		return GC + "GameState " + id + ":" + Spot + ":" + Spot + ":" + opponent + ":" + player + ":" + time + ":" + bits;
	}

	[Fact]
	public void PenaltyMatchFromMenuPlaysTurnsFromMessagesAndSettlesTheBet()
	{
		using (Game game = new Game())
		{
			// The single Cheat tap gives 1000 coins. The opponent's bet challenge of 50 is
			// accepted before our own stake is set.
			game.Run("wait 2", "tap Menu/MainPane/CornerButtons/Cheats", "tap Menu/MainPane/MultiButton", "wait 2", "tap Menu/MPArenaPane/PlayButton", "wait 2", "tap Menu/MPModePickPane/PenaltyButton", "wait 3",
				"tap Menu/StadiumPickPane/Stadium0", "tap Menu/StadiumPickPane/Stadium0", "wait 2", "tap Menu/ConnectionUnavailableOverlay/OkButton", "msg Menu ChallengeAccepted x", "wait 3",
				"tap Menu/NationPickPane/Pages/Nation2", "msg Menu NationAvailable 2", "msg Menu NationPicked 5.0", "msg Menu BetChallenge 50", "wait 1", "tap " + Bets + "BetsChallenge/AcceptButton", "wait 2",
				"drag " + Bets + "Background/Slider 900 360");
			string log = game.Run("tap " + Bets + "Background/OkButton", "wait 1.5");
			Assert.Contains("[Engine] Loaded scene Stadium01", log);
			Assert.Contains("[UI] Init PenaltyMP", log);
			Assert.True(Game.Active(UI + "WaitingForOpponent"));
			Assert.Contains("[GC.MP] Opponent Loaded Level", game.Run(Loaded));
			Assert.False(Game.Active(UI + "WaitingForOpponent"));
			log = Kickoff(game, 7);
			Assert.Contains("[GC.MP] Minion received coinflip:7", log);
			Assert.Contains("[GC] Starting Turn 0 | Round 0", log);
			Assert.Contains("BetValue \"50\"\n  IsAccepted \"Bet accepted\"", game.Run("dump " + UI + "BetsPopup"));
			// Our swipe and TurnResult 1 score round 1 for the player; on the next turn, our
			// keeper swipe plus the injected keeper-ball hit saves the opponent's shot.
			Assert.Contains("[UI] Turn: player round 1 goal", game.Run("swipe 0 200 0.2", GC + "TurnResult 1", "wait 1.5"));
			log = game.Run(GC + "Ready", "wait 0.5", GC + "ShooterSwipe 0.200000.200", "wait 0.3", "swipe 50 100 0.2", "hit Keeper Ball", "wait 1.5");
			Assert.Contains("[GC] BallHit:SAVE", log);
			Assert.Contains("[UI] Turn: opponent round 1 no goal", log);
			// RefreshUniforms 9 switches the opponent to nation 9, and the status pane renames it.
			Assert.Contains("opponent: Textures/Uniforms/grecja_home", game.Run(GC + "RefreshUniforms 9"));
			Assert.Contains("OpponentName \"Greece\"", game.Run("dump " + UI + "MatchStatus"));
			// A 1-0 win pays 15 coins plus the 50 stake: 1000 + 15 + 50 = 1065.
			log = game.Run(GC + "Results 0.1.0.1.1.0", "wait 0.5", GC + "Ready", "wait 0.5", "dump " + UI + "BetsPopup", "dump " + UI + "ResultsPane", "prefs");
			Assert.Contains("[UI] Results: 1-0", log);
			Assert.Contains("Coins \"+15\"", log);
			Assert.Contains("BetValue \"50\"\n  IsAccepted \"You won!\"", log);
			Assert.Contains("Currency\t1065", log);
			// Pausing after results does not forfeit; a later opponent forfeit marks the opponent
			// as gone and hides play-again, without the mid-match forfeited panel.
			Assert.DoesNotContain("Forfeiting", game.Run("send _GameController OnApplicationPause true"));
			game.Run(GC + "Forfeit");
			Assert.True(Game.Active("Stadium/ResultsModels(Clone)/OpponentLeft"));
			Assert.False(Game.Active(UI + "ResultsPane/PlayAgain"));
			Assert.False(Game.Active(UI + "OpponentForfeited"));
		}
	}

	[Fact]
	public void TimeAttackFromMenuTakesOpponentBallScoresTimerShieldsAndResults()
	{
		using (Game game = new Game())
		{
			// Time attack runs without cheats and loads Stadium03 even though NationPicked carries
			// stadium 0.
			game.Run("wait 2", "tap Menu/MainPane/MultiButton", "wait 2", "tap Menu/MPArenaPane/PlayButton", "wait 2", "tap Menu/MPModePickPane/TimeAttackButton", "wait 1",
				"tap Menu/ConnectionUnavailableOverlay/OkButton", "msg Menu ChallengeAccepted x", "wait 3", "tap Menu/NationPickPane/Pages/Nation3", "msg Menu NationAvailable 3", "msg Menu NationPicked 7.0", "wait 1");
			string log = game.Run("tap Menu/NationPickPane/NextButton", "wait 1.5", Loaded);
			Assert.Contains("[Engine] Loaded scene Stadium03", log);
			Assert.Contains("[GC.MP.CHALLENGE] StartMatch", log);
			Assert.Equal(MatchInfo.GameMode.ChallengeMP, Global.matchInfo.gameMode);
			// The opponent's swipe fires the separate opponent ball.
			game.Run(GC + "ShooterSwipe 0.200000.200", "wait 0.1");
			Assert.True(Engine.FindPath("BallOpponent").GetComponent<Ball>().isFired);
			// State id 3 sets the score to 2 for us and 1 for the opponent with 0:45 left; after
			// both balls finish, the shields show +400 and +200.
			log = game.Run(ChallengeState(3, 1, 2, "0:45", "00"), GC + "BallFinished 0:Ball", GC + "BallFinished 1:Minion", "wait 0.1",
				"dump UIChallenge(Clone)/MPMatchStatus", "dump UIChallenge(Clone)/Timer", "dump Level/MediumShield0", "dump Level/MediumShield1");
			Assert.Contains("Score \"2\"\n  MinionScore \"1\"", log);
			Assert.Contains("Time \"0:45\"", log);
			Assert.Contains("Booster\n  Points(Clone) \"+400\"", log);
			Assert.Contains("Path2\n  Points(Clone) \"+200\"", log);
			// Bits 00 still leaves the player ready to swipe.
			Assert.Contains("isReadyForSwipe = True", game.Run("swipe 0 200 0.2"));
			// A 2-1 win with no other coins leaves exactly the 15 reward.
			log = game.Run(GC + "Results", "wait 0.5", "dump UIChallenge(Clone)/ResultsPane", "prefs");
			Assert.Contains("[ResultsModels] Won", log);
			Assert.Contains("GoalsPlayer \"2\"", log);
			Assert.Contains("GoalsOpponent \"1\"", log);
			Assert.Contains("Currency\t15", log);
			Assert.Contains("[GC.MP] Opponent forfeited", game.Run(GC + "Forfeit"));
			Assert.True(Game.Active("Stadium/ResultsModels(Clone)/OpponentLeft"));
			Assert.False(Game.Active("UIChallenge(Clone)/ResultsPane/BottomBar/MPPlayAgain"));
		}
	}

	[Fact]
	public void PenaltyStateIsTakenOnlyWhenNotOlderAndNotBeforeOwnSwipe()
	{
		using (Game game = new Game())
		{
			Start(game, 0);
			Kickoff(game, 8);
			float start = KeeperX();
			// Coin 8 gives the opponent the first shot; a state with id 3 right after their swipe
			// leaves the keeper where it started.
			game.Run(GC + "ShooterSwipe 0.200000.200", "wait 0.5", KeeperState(3, 2));
			Assert.Equal(start, KeeperX());
			// Id 100 moves the keeper to 1, id 99 is older and dropped, and a second id 100 is not
			// older, so it moves the keeper to 3.
			game.Run(KeeperState(100, 1));
			Assert.Equal(1f, KeeperX());
			game.Run(KeeperState(99, 2));
			Assert.Equal(1f, KeeperX());
			game.Run(KeeperState(100, 3));
			Assert.Equal(3f, KeeperX());
			// On the next turn, id 5000 arrives before our own swipe and is ignored even though it
			// is newer; after the swipe the same message is taken.
			Assert.Contains("[UI] Turn: opponent round 1 goal", game.Run(GC + "TurnResult 1", "wait 1.5", GC + "Ready", "wait 0.5", KeeperState(5000, 4)));
			Assert.Equal(start, KeeperX());
			game.Run("swipe 0 200 0.2", KeeperState(5000, 4));
			Assert.Equal(4f, KeeperX());
		}
	}

	[Fact]
	public void TimeAttackStateOrderReadyBitsAndForfeitWin()
	{
		using (Game game = new Game())
		{
			Start(game, 1);
			// Id 5 with bits 01 plus BallFinished -1 logs no error, hides the ball and blocks
			// swiping.
			Assert.DoesNotContain("rror", game.Run(ChallengeState(5, 1, 2, "0:30", "01"), GC + "BallFinished -1:Ball"));
			Assert.False(Game.Active("Ball"));
			Assert.DoesNotContain("[Swipe]", game.Run("swipe 0 200 0.2"));
			// Older id 4 is dropped, so the scores stay 2 and 1; id 5 again with bits 10 is taken,
			// brings the ball back and allows a swipe.
			game.Run(ChallengeState(4, 9, 9, "0:20", "10"));
			Assert.Contains("Score \"2\"\n  MinionScore \"1\"", game.Run("dump UIChallenge(Clone)/MPMatchStatus"));
			string log = game.Run(ChallengeState(5, 6, 4, "0:09", "10"), "dump UIChallenge(Clone)/MPMatchStatus", "dump UIChallenge(Clone)/Timer", "swipe 0 200 0.2");
			Assert.True(Game.Active("Ball"));
			Assert.Contains("Score \"4\"\n  MinionScore \"6\"", log);
			Assert.Contains("Time \"0:09\"", log);
			Assert.Contains("isReadyForSwipe = True", log);
			Assert.Contains("Unknown message", game.Run(GC + "KeeperSwipe 1.2.3"));
			// Pausing mid-match forfeits. An opponent forfeit afterward ends as a win, further
			// pauses no longer forfeit, and this win adds nothing to the balance.
			Assert.Contains("[GC.MP] Forfeiting", game.Run("send _GameController OnApplicationPause true"));
			Assert.True(Game.Active("UIChallenge(Clone)/YouForfeited"));
			log = game.Run(GC + "Forfeit", "send _GameController OnApplicationPause true");
			Assert.Contains("[ResultsModels] Won", log);
			Assert.DoesNotContain("Forfeiting", log);
			Assert.True(Game.Active("UIChallenge(Clone)/ResultsPane"));
			Assert.Equal(0, Global.Currency);
		}

		using (Game game = new Game())
		{
			Start(game, 1);
			// A 3-3 draw is reported as lost and pays nothing.
			string log = game.Run(ChallengeState(5, 3, 3, "0:30", "10"), GC + "Results", "wait 0.5");
			Assert.Contains("[ResultsModels] Lost", log);
			Assert.Equal(0, Global.Currency);
		}
	}

	[Fact]
	public void PenaltyPauseForfeitsAndOpponentForfeitLeavesToMenu()
	{
		using (Game game = new Game())
		{
			Start(game, 0);
			Kickoff(game, 7);
			game.Run("wait 1");
			// After the kickoff and one idle second the timeout indicator shows; a pause with
			// false does not forfeit.
			Assert.True(Game.Active(UI + "Timeout"));
			Assert.DoesNotContain("Forfeiting", game.Run("send _GameController OnApplicationPause false"));
			Assert.Contains("[GC.MP] Forfeiting", game.Run("send _GameController OnApplicationPause true"));
			Assert.True(Game.Active(UI + "YouForfeited"));
			// An opponent forfeit after our own shows the forfeited panel with Leave, which
			// returns to the Menu scene.
			game.Run(GC + "Forfeit");
			Assert.True(Game.Active(UI + "OpponentForfeited"));
			Assert.False(Game.Active(UI + "Timeout"));
			Assert.False(Game.Active("Stadium/ResultsModels(Clone)/OpponentLeft"));
			Assert.Contains("[Engine] Loaded scene Menu", game.Run("tap " + UI + "OpponentForfeited/Leave", "wait 0.1"));
		}
	}

	[Fact]
	public void PenaltyRefusesMalformedMessages()
	{
		using (Game game = new Game())
		{
			Start(game, 0);
			// CoinFlip abc is ignored, so nothing about the coin flip is logged even after 8
			// seconds, and a valid kickoff still works afterward.
			string log = game.Run(GC + "Ready", "wait 0.5", GC + "CoinFlip abc", "wait 8");
			Assert.DoesNotContain("coinflip", log);
			Kickoff(game, 7);
			// Exactly two state messages are malformed. The three uniform messages give two
			// malformed and one unknown nation index. No turn, state send or results run, and the
			// opponent and bet stay as set.
			log = game.Run(GC + "TurnResult x", GC + "ShooterSwipe 1.2", GC + "GameState 1:2", GC + "GameState x:a:b:c:d", GC + "RefreshUniforms x", GC + "RefreshUniforms -1", GC + "RefreshUniforms 99",
				GC + "BetChallenge abc", GC + "KeeperSwipe 1.2.3", GC + "Results 1.x.0.3.0.0", "wait 0.5", GC + "Ready", "wait 0.5");
			Assert.Contains("Malformed turn result message", log);
			Assert.Contains("Malformed shot info message", log);
			Assert.Equal(2, log.Split("Malformed state message").Length - 1);
			Assert.Equal(2, log.Split("Malformed uniforms message").Length - 1);
			Assert.Contains("Unknown nation index", log);
			Assert.Contains("Unknown message", log);
			Assert.Contains("Malformed results message", log);
			Assert.DoesNotContain("[GC] Turn Result", log);
			Assert.DoesNotContain("[GameStateSender] Run", log);
			Assert.DoesNotContain("[UI] Results", log);
			Assert.DoesNotContain("[Host] error", log);
			Assert.Equal(5, Global.matchInfo.opponent.num);
			Assert.Equal(0, Global.opponentBetValue);
		}
	}

	[Fact]
	public void BetsSettleOnTheSmallerStakeOnlyWhenAccepted()
	{
		using (Game game = new Game())
		{
			Global.isBetAccepted = true;
			game.Run(NationPick(0));
			// Rejecting the challenge clears the preset isBetAccepted, so the 1-0 win pays only 15
			// and the accepted text is empty.
			game.Run("msg Menu BetChallenge 50", "wait 1", "tap " + Bets + "BetsChallenge/RejectButton", "tap Menu/NationPickPane/NextButton", "wait 1.5", Loaded);
			Kickoff(game, 7);
			string log = game.Run(GC + "Results 0.0.0.1.0.0", "wait 0.5", GC + "Ready", "wait 0.5", "dump " + UI + "BetsPopup");
			Assert.Contains("[UI] Results: 1-0", log);
			Assert.Contains("IsAccepted \"\"", log);
			Assert.Equal(15, Global.Currency);
			BetsPopup popup = Engine.FindPath(UI + "BetsPopup").GetComponent<BetsPopup>();
			Global.isBetAccepted = true;
			Global.myBetValue = 90;
			Global.opponentBetValue = 40;
			// Stakes 90 and 40 settle on the smaller: 15 + 40 = 55.
			popup.BetWon();
			Assert.Equal(55, Global.Currency);
			Global.myBetValue = 30;
			Global.opponentBetValue = 80;
			// Stakes 30 and 80 lose the smaller: 55 - 30 = 25, and the popup shows our stake of
			// 30.
			popup.BetLost();
			Assert.Equal(25, Global.Currency);
			Assert.Contains("BetValue \"30\"\n  IsAccepted \"You lost!\"", game.Run("dump " + UI + "BetsPopup"));
		}
	}
}
