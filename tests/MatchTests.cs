/*
 * Plays penalty matches end to end through the scripted Game host: training, a championship from
 * group to cup, the trophy room, the tutorial, the pause menu, and the rater and video promo after
 * a match. Turn plays one turn in whichever role the player has. The Net and Save contacts and the
 * Count helper are shared with the match rules tests. Assertions read the log, object dumps and
 * the prefs listing, and statics such as Global.championship and SessionInfo.GameCounter are set
 * or cleared by hand where a test depends on them.
 */
using System.Text.RegularExpressions;
using MIVEFEN.Rater.Implementation;
using UnityEngine;
using Xunit;

public class MatchTests
{
	internal const string Net = "hit Stadium/Goal/Net Ball trigger";
	internal const string Save = "hit Keeper Ball";

	internal static int Count(string log, string text)
	{
		// The text is escaped because log tags like "[Swipe]" would otherwise be read as regex
		// character classes.
		return Regex.Matches(log, Regex.Escape(text)).Count;
	}

	internal static string NewChampionship(Game game)
	{
		// Tapping Nation2 twice starts the championship, which the tests then see logged as
		// ukraine.
		return game.Run("wait 2", "tap Menu/MainPane/SingleButton", "wait 1", "tap Menu/MainPane/SingleSubmenu/ChampionshipButton", "wait 3",
			"tap Menu/NationPickPane/Pages/Nation2", "tap Menu/NationPickPane/Pages/Nation2", "wait 4");
	}

	// One turn of a penalty match: a swipe at once is refused on a keeper turn (no ball yet), so it tells the roles apart.
	internal static void Turn(Game game, string whenShooting, string whenKeeping)
	{
		// The swipe line is logged only when the swipe is taken. As keeper, the player waits a
		// second for the shot and dives with the fixed -100,100 swipe.
		bool shooter = game.Run("swipe 40 200 0.1").Contains("[Swipe]");
		if (!shooter)
			game.Run("wait 1", "swipe -100 100 0.2");
		game.Run("wait 1.5", shooter ? whenShooting : whenKeeping, "wait 2");
	}

	[Fact]
	public void TrainingShootsKeepsSwapsRolesAndGoesOnUntilQuit()
	{
		using (Game game = new Game())
		{
			// Page up, the uniform switcher and a double tap on Nation3 pick the away kit logged
			// for the player. The stadium is also tapped twice.
			string log = game.Run("wait 2", "tap Menu/MainPane/SingleButton", "wait 1", "tap Menu/MainPane/SingleSubmenu/TrainingButton", "wait 3",
				"tap Menu/NationPickPane/Arrows/PageUpButton", "wait 1", "tap Menu/NationPickPane/UniformPicker/Switcher",
				"tap Menu/NationPickPane/Pages/Nation3", "tap Menu/NationPickPane/Pages/Nation3", "wait 4",
				"tap Menu/StadiumPickPane/Stadium0", "tap Menu/StadiumPickPane/Stadium0", "wait 3");
			Assert.Contains("[Engine] Loaded scene Stadium01", log);
			Assert.Contains("[UI] Init Training", log);
			Assert.Contains("[Uniforms] Player: Textures/Uniforms/holandia_away", log);
			Assert.Contains("\"Work it out\"", game.Run("dump Achievement(Clone)"));

			// The 5-pixel swipe is cancelled and only the first 40,200 swipe is taken. A repeated
			// net contact counts as one goal.
			log = game.Run("swipe 5 5 0.2", "swipe 40 200 0.3", "swipe 40 200 0.3", "wait 1.5", Net, Net);
			Assert.Contains("[Swipe] Cancelled", log);
			Assert.Equal(1, Count(log, "[Swipe] 40,200"));
			Assert.Contains("[Keeper] Dive", log);
			Assert.Equal(1, Count(log, "BallHit:GOAL"));
			Assert.Contains("[UI] Turn: player round 1 goal", log);
			Assert.Contains("[ShotResult] Goal (shooter)", log);

			// The 2 s wait starts the next turn. 0.9 s after the miss the following turn has not
			// begun, so exactly one start appears.
			log = game.Run("wait 2", "swipe 0 200 0.3", "wait 1.5", "hit Stadium/Goal/Miss Ball trigger", "wait 0.9");
			Assert.Equal(1, Count(log, "[GC] Starting Turn"));
			Assert.Contains("[ShotResult] Miss (shooter)", log);

			// After the swap the player keeps goal. The -100 swipe dives to 0.5, 0.6, so the
			// horizontal sign flips between swipe and dive, as the 100 swipe giving -0.5 confirms
			// later.
			log = game.Run("tap UIPenalty(Clone)/Pause", "tap UIPenalty(Clone)/Menu/SwapRoles", "wait 1.2", "swipe -100 100 0.2", "wait 1.5", Save, "wait 2");
			Assert.Contains("[UI] Swap roles", log);
			Assert.Equal(2, Count(log, "[GC] Starting Turn"));
			Assert.Contains("[Keeper] Dive to 0.5, 0.6", log);
			Assert.Contains("[ShotResult] Save (keeper)", log);
			Assert.Contains("[UI] Turn: opponent round 1 no goal", log);
			Assert.DoesNotContain("[UI] Results", game.Log);

			// Escape opens the menu, and a swipe while it is open is dropped. After the second
			// escape, only the 100,100 swipe is taken.
			log = game.Run("wait 1", "key escape", "swipe -100 100 0.2", "key escape", "swipe 100 100 0.2");
			Assert.Equal(1, Count(log, "[Swipe]"));
			Assert.Contains("[Keeper] Dive to -0.5, 0.6", log);
			// Quitting training records the second achievement slot.
			log = game.Run("key escape", "tap UIPenalty(Clone)/Menu/Quit", "wait 2");
			Assert.Contains("[Engine] Loaded scene Menu", log);
			Assert.Contains("s\tPenaltyAchievements\t0:1:", game.Run("prefs"));
		}
	}

	[Fact]
	public void PenaltyMatchFlipsTheCoinTakesTurnsAndEndsEarlyWithCoins()
	{
		using (Game game = new Game())
		{
			NewChampionship(game);
			// Two seconds in, the coin flip models are shown and no turn has begun. Six seconds
			// later turn 0 starts and the models are gone.
			string log = game.Run("tap Menu/ChampGroupPane/NextButton", "wait 2", "dump Stadium");
			Assert.Contains("[UI] Init PenaltySP", log);
			Assert.Contains("  CoinFlipModels(Clone)", log);
			Assert.DoesNotContain("Starting Turn", log);
			log = game.Run("wait 6", "dump Stadium");
			Assert.Contains("[GC] Starting Turn 0 | Round 0", log);
			Assert.Contains("-CoinFlipModels(Clone)", log);

			// Scoring every shot and saving every opponent shot makes it 3-0 after three rounds.
			// The match ends before the 0-based round 3 starts, pays 5 coins and hides PlayAgain.
			for (int i = 0; i < 6; i++)
				Turn(game, Net, Save);
			log = game.Log;
			Assert.Contains("[UI] Turn: player round 3 goal", log);
			Assert.Contains("[UI] Turn: opponent round 3 no goal", log);
			Assert.Contains("[UI] Results: 3-0", log);
			Assert.DoesNotContain("Round 3", log);
			Assert.Contains("[Coins] Awarded 5", log);
			Assert.Contains("[ResultsModels] Won", log);
			log = game.Run("dump UIPenalty(Clone)/ResultsPane", "prefs");
			Assert.Contains("Result \"You win!\"", log);
			Assert.Contains("-PlayAgain", log);
			Assert.Contains("Coins \"+5\"", log);
			Assert.Contains("i\tCurrency\t5", log);
			Assert.Contains("s\tPenaltyAchievements\t0:0:1:0:0:1:0:0:", log);
		}
	}

	[Fact]
	public void ChampionshipRunsFromGroupToWonAndResumesAfterRestart()
	{
		using (Game game = new Game())
		{
			// Team0 is the player's row in the group table, starting with no matches played.
			string log = NewChampionship(game) + game.Run("dump Menu/ChampGroupPane/Team0");
			Assert.Contains("[Global] New championship as ukraine", log);
			Assert.Contains("Switch request to: ChampGroup", log);
			Assert.Contains("Played \"0\"", log);

			// After three DebugAdvanceChamp calls Ukraine has three wins, and Next opens the
			// ladder at phase 1.
			for (int i = 0; i < 3; i++)
				game.Run("send Menu DebugAdvanceChamp", "wait 3");
			log = game.Run("dump Menu/ChampGroupPane/Team0", "tap Menu/ChampGroupPane/NextButton", "wait 3", "prefs");
			Assert.Contains("Name \"Ukraine\"", log);
			Assert.Contains("Wins \"3\"", log);
			Assert.Contains("Switch request to: ChampLadder", log);
			Assert.Contains("i\tCurrentPhase\t1", log);

			// Both statics are cleared before the restart so the championship must come back from
			// the saved prefs through the load prompt.
			Global.championship = null;
			Global.matchInfo = null;
			game.Restart();
			log = game.Run("wait 2", "tap Menu/MainPane/SingleButton", "wait 1", "tap Menu/MainPane/SingleSubmenu/ChampionshipButton", "wait 2",
				"tap Menu/ChampLoadPane/Prompt/LoadButton", "wait 3");
			Assert.Contains("[Global] Championship loaded as ukraine, phase Quarter", log);
			Assert.Contains("Switch request to: ChampLadder", log);
			// The player goes back to the main menu and loads again, and the ladder's back button
			// must still be fully opaque on this second visit.
			game.Run("tap Menu/ChampLadderPane/BackButton", "wait 4", "tap Menu/MainPane/SingleButton", "wait 1", "tap Menu/MainPane/SingleSubmenu/ChampionshipButton", "wait 2",
				"tap Menu/ChampLoadPane/Prompt/LoadButton", "wait 3");
			Assert.Equal(1f, Engine.FindPath("Menu/ChampLadderPane/BackButton").GetComponent<Renderer>().material.color.a);

			// Two more advances reach phase 3, the final, whose match starts within 8.5 s of Next.
			// Winning it 3-0 pays 30 coins.
			game.Run("send Menu DebugAdvanceChamp", "wait 3", "send Menu DebugAdvanceChamp", "wait 3");
			log = game.Run("prefs", "tap Menu/ChampLadderPane/NextButton", "wait 8.5");
			Assert.Contains("i\tCurrentPhase\t3", log);
			Assert.Contains("[GC] Starting Turn 0 | Round 0", log);
			for (int i = 0; i < 6; i++)
				Turn(game, Net, Save);
			Assert.Contains("[Coins] Awarded 30", game.Log);

			// Leaving the final's results shows the won pane with Cup0, unlocks trophy 0, drops
			// the saved championship and keeps the 30 coins.
			log = game.Run("tap UIPenalty(Clone)/ResultsPane/Quit", "wait 2", "dump Menu/ChampWonPane", "prefs");
			Assert.Contains("Switch request to: ChampWon", log);
			Assert.Contains("Cup0(Clone)", log);
			Assert.Contains("i\tUnlockedTrophy\t0", log);
			Assert.Contains("i\tIsChampSaved\t0", log);
			Assert.Contains("i\tCurrency\t30", log);
		}
	}

	[Fact]
	public void TrophyRoomShowsCupsUpToTheUnlockedOne()
	{
		using (Game game = new Game())
		{
			// With no trophy unlocked, all 12 cups show their Sign child.
			string log = game.Run("wait 2", "tap Menu/MainPane/CornerButtons/TrophiesButton", "wait 1", "dump Menu/ChampPane/Cups");
			Assert.Equal(12, Count(log, "    Sign"));
			PlayerPrefs.SetInt("UnlockedTrophy", 1);
			PlayerPrefs.Save();
			game.Restart();
			log = game.Run("wait 2", "dump Menu/MainPane/Trophy", "tap Menu/MainPane/CornerButtons/TrophiesButton", "wait 1",
				"drag Menu/ChampPane/TrophySwipe 100 360", "dump Menu/ChampPane/Cups");
			Assert.Contains("Cup1(Clone)", log);
			// The log is cut at the Cups dump so the Trophy dump above it is not counted. Cups 0
			// and 1 now hide their sign, and the other 10 keep it.
			log = log.Substring(log.IndexOf("\nCups"));
			Assert.Equal(2, Count(log, "    -Sign"));
			Assert.Equal(10, Count(log, "    Sign"));
			Assert.Matches("Cup1\\s+-Sign\\s+Cup2\\s+Sign", log);
		}
	}

	[Fact]
	public void TutorialTeachesShootingAndKeepingThenUnlocksFreshman()
	{
		using (Game game = new Game())
		{
			string log = game.Run("wait 2", "tap Menu/MainPane/CornerButtons/TutorialButton", "wait 1", "tap Menu/Windows/TutorialPrompt/YesButton", "wait 2");
			Assert.Contains("[UI] Init Tutorial", log);
			// A miss gives TryAgain, and a goal passes the shooting stage.
			log = game.Run("swipe 0 200 0.3", "wait 1.5", "hit Stadium/Goal/Miss Ball trigger", "wait 2",
				"swipe 0 200 0.3", "wait 1.5", Net, "wait 2");
			Assert.Contains("[ShotResult] TryAgain (shooter)", log);
			Assert.Contains("[ShotResult] Goal (shooter)", log);
			// The 100,100 keeper swipe dives to -0.5, 0.6. The save shows Freshman without leaving
			// the match yet.
			log = game.Run("wait 2", "swipe 100 100 0.2", "wait 1.5", Save, "wait 1.5", "dump Achievement(Clone)");
			Assert.Contains("[Keeper] Dive to -0.5, 0.6", log);
			Assert.Contains("[ShotResult] Save (keeper)", log);
			Assert.Contains("Name \"Freshman\"", log);
			Assert.DoesNotContain("Loaded scene Menu", log);
			// 2.5 s later the menu loads and the first achievement slot is 1.
			log = game.Run("wait 2.5", "prefs");
			Assert.Contains("[Engine] Loaded scene Menu", log);
			Assert.Contains("s\tPenaltyAchievements\t1:", log);
		}
	}

	[Fact]
	public void LeavingAMatchPausesResumesRestartsAndQuitsThroughTheAdCheck()
	{
		using (Game game = new Game())
		{
			// Reset so the quit at the end can be checked as exactly one counted game.
			SessionInfo.GameCounter = 0;
			NewChampionship(game);
			// Escape during the coin flip opens the menu and holds the match, so 8 s pass without
			// a turn. The second escape resumes, and turn 0 starts within 6 s.
			string log = game.Run("tap Menu/ChampGroupPane/NextButton", "wait 2", "key escape", "wait 8");
			Assert.Contains("[UI] Menu", log);
			Assert.DoesNotContain("Starting Turn", log);
			log = game.Run("key escape", "wait 6");
			Assert.Contains("[UI] Resume", log);
			Assert.Contains("[GC] Starting Turn 0 | Round 0", log);

			game.Run("swipe 40 200 0.1", "wait 1", "swipe -100 100 0.2", "wait 1.5", Net, "wait 0.3");
			// SwapRoles is inactive in a championship match. The first Restart begins a new match
			// whose turn is not reached within 2 s, and restarting again inside it leaves a single
			// turn start in this log.
			log = game.Run("tap UIPenalty(Clone)/Pause", "tap UIPenalty(Clone)/Menu/SwapRoles", "tap UIPenalty(Clone)/Menu/Restart", "wait 2",
				"tap UIPenalty(Clone)/Pause", "tap UIPenalty(Clone)/Menu/Restart", "wait 7.5");
			Assert.Contains("[Host] tap missed UIPenalty(Clone)/Menu/SwapRoles (inactive)", log);
			Assert.Contains("[UI] Restart", log);
			Assert.Contains("[GC] Init Match", log);
			Assert.Equal(1, Count(log, "[GC] Starting Turn"));
			Assert.Contains("[GC] Starting Turn 0 | Round 0", log);
			Turn(game, Net, Net);
			// Only the log after the last restart is searched, so a round 1 goal shows the score
			// started over.
			Assert.Contains("round 1 goal", game.Log.Substring(game.Log.LastIndexOf("[UI] Restart")));

			// Quitting passes the rater and ad check and the loader scene before the menu, shows
			// the rater window, and counts the game once.
			log = game.Run("key escape", "tap UIPenalty(Clone)/Menu/Quit", "wait 2", "dump RaterObject");
			Assert.Contains("[UI] Quit to menu", log);
			Assert.Contains("[Rater] show_apprater_1: show", log);
			Assert.Contains("Ready: False, Ads Enabled: False", log);
			Assert.Contains("[LoaderScene] Loading", log);
			Assert.Contains("[Engine] Loaded scene Menu", log);
			Assert.Contains("\n  RaterWindow", log);
			Assert.Equal(1, SessionInfo.GameCounter);
		}
	}

	[Fact]
	public void VideoPromoAfterAMatchStaysHiddenWhileNoAdIsReady()
	{
		using (Game game = new Game())
		{
			// Even with an ad reported on the menu, the promo button is dumped hidden with a
			// leading '-'.
			string log = game.Run("wait 2", "send InstantVideo SetHasAd true", "dump InstantVideo", "send InstantVideo SetHasAd false");
			Assert.Contains("-PromoButton", log);
			// After the tutorial match is quit and the rater put off, the promo stays hidden while
			// no ad is ready. It shows once one is reported.
			log = game.Run("tap Menu/MainPane/CornerButtons/TutorialButton", "wait 1", "tap Menu/Windows/TutorialPrompt/YesButton", "wait 2",
				"key escape", "tap UIPenalty(Clone)/Menu/Quit", "wait 2", "tap RaterObject/RaterWindow/RateLaterButton", "dump InstantVideo");
			Assert.Contains("MM - AdManager.wasInGame", log);
			Assert.Contains("-PromoButton", log);
			log = game.Run("send InstantVideo SetHasAd true", "dump InstantVideo");
			Assert.DoesNotContain("-PromoButton", log);
		}
	}
}
