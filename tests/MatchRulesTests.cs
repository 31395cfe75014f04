/*
 * Checks penalty rules beneath the menus. It covers how one shot's contacts become a turn result
 * in training and the tutorial, and when MatchInfo decides a match between rounds. It also covers
 * sudden death in a championship match, and how ChampionshipInfo moves the player through the
 * group and the quarter, semi and final ladder and saves it to prefs. StartTraining and Shot wrap
 * the shared script steps, and Play feeds score pairs to AdvancePhase.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchRulesTests
{
	const string Net = MatchTests.Net;
	const string Save = MatchTests.Save;
	const string Gate = "hit Stadium/Goal/Gate Ball trigger";
	const string Stopped = "send _GameController BallStopped";

	static string StartTraining(Game game)
	{
		return game.Run("wait 2", "tap Menu/MainPane/SingleButton", "wait 1", "tap Menu/MainPane/SingleSubmenu/TrainingButton", "wait 3",
			"tap Menu/NationPickPane/Pages/Nation0", "wait 4", "tap Menu/StadiumPickPane/Stadium0", "tap Menu/StadiumPickPane/Stadium0", "wait 3");
	}

	/// <summary>
	/// Contacts run 1.5 s after the swipe, and the turn gets 2.5 s to settle. Asserting the swipe
	/// log makes a refused swipe fail here, rather than later as a wrong result.
	/// </summary>
	static string Shot(Game game, params string[] contacts)
	{
		string log = game.Run(new[] { "swipe 0 200 0.3", "wait 1.5" }.Concat(contacts).Concat(new[] { "wait 2.5" }).ToArray());
		Assert.Contains("[Swipe] 0,200", log);
		return log;
	}

	[Fact]
	public void TurnResultsFollowTheBallsContacts()
	{
		using (Game game = new Game())
		{
			Assert.Contains("[UI] Init Training", StartTraining(game));
			// The gate alone does not end the shot: the ball times out, and the result is Gate
			// with no goal.
			string log = Shot(game, Gate);
			Assert.Contains("[GC] Ball timed out", log);
			Assert.Contains("[ShotResult] Gate (shooter)", log);
			Assert.Contains("round 1 no goal", log);
			Assert.Contains("[ShotResult] Goal (shooter)", Shot(game, Gate, Net));
			Assert.Contains("[ShotResult] Save (shooter)", Shot(game, Gate, Save));
			// Once the ball is reported stopped, a later net contact is ignored and the turn
			// counts as TimedOut.
			log = Shot(game, Stopped, Net);
			Assert.DoesNotContain("BallHit:GOAL", log);
			Assert.Contains("[ShotResult] TimedOut (shooter)", log);
			// The first deciding contact holds: after the save, neither the net nor the miss
			// trigger is reported.
			log = Shot(game, Save, Net, "hit Stadium/Goal/Miss Ball trigger");
			Assert.Contains("[ShotResult] Save (shooter)", log);
			Assert.DoesNotContain("BallHit:GOAL", log);
			Assert.DoesNotContain("BallHit:MISS", log);
		}
	}

	[Fact]
	public void MatchIsDecidedBetweenRoundsOnlyWhenTheLeadIsOutOfReach()
	{
		using (Game game = new Game())
		{
			game.Run("wait 1");
			MatchInfo m = new MatchInfo(0, 1);
			// With the opponent on 0 at round 3, 2 player goals are not yet out of reach but 3
			// are. At round 4, 2 opponent goals against 1 are not enough but 3 are, and neither
			// case counts as a draw.
			m.round = 3;
			m.playerGoals = 2;
			Assert.False(m.HasPlayerWonBetweenRounds());
			m.playerGoals = 3;
			Assert.True(m.HasPlayerWonBetweenRounds());
			Assert.False(m.HasOpponentWonBetweenRounds());
			m.round = 4;
			m.playerGoals = 1;
			m.opponentGoals = 2;
			Assert.False(m.HasOpponentWonBetweenRounds());
			m.opponentGoals = 3;
			Assert.True(m.HasOpponentWonBetweenRounds());
			Assert.False(m.CheckForDraw());
		}
	}

	[Fact]
	public void SuddenDeathGoesOnWhileTiedAndALossAwardsNoCoins()
	{
		using (Game game = new Game())
		{
			MatchTests.NewChampionship(game);
			game.Run("tap Menu/ChampGroupPane/NextButton", "wait 8");
			// Ten turns scoring at both ends leave five rounds level, which starts sudden death
			// instead of the results.
			for (int i = 0; i < 10; i++)
				MatchTests.Turn(game, Net, Net);
			string log = game.Log;
			Assert.Contains("[UI] Extra round", log);
			Assert.Contains("[ShotResult] TieBreaker", log);
			Assert.DoesNotContain("[UI] Results", log);
			// Two more level turns only add a second extra round.
			MatchTests.Turn(game, Net, Net);
			MatchTests.Turn(game, Net, Net);
			Assert.Equal(2, MatchTests.Count(game.Log, "[UI] Extra round"));
			// Now the player's shot is saved and the opponent scores, so round 6 ends 6-7. That is
			// a loss with no coin line and no Currency pref written.
			MatchTests.Turn(game, Save, Net);
			MatchTests.Turn(game, Save, Net);
			log = game.Log;
			Assert.Contains("Round 6", log);
			Assert.Contains("[UI] Results: 6-7", log);
			Assert.Contains("[ResultsModels] Lost", log);
			Assert.DoesNotContain("[Coins]", log);
			log = game.Run("prefs");
			Assert.Contains("s\tPenaltyAchievements\t0:0:0:0:1:0:1:0:", log);
			Assert.DoesNotContain("Currency", log);
			Assert.Contains("s\tSavedGroupTeams\t2.1.0.1.0.1a", log);
		}
	}

	static ChampionshipInfo Play(ChampionshipInfo c, params int[] scores)
	{
		// Scores come in pairs with the player's first: 3,0 three times wins the group, and 0,2
		// three times loses it.
		for (int i = 0; i < scores.Length; i += 2)
			c.AdvancePhase(scores[i], scores[i + 1]);
		return c;
	}

	/// <summary>
	/// The partner slot in a ladder round: 4 and 5 face each other, and 7 gives 6.
	/// </summary>
	static int Opposite(int pos)
	{
		return pos % 2 == 1 ? pos - 1 : pos + 1;
	}

	[Fact]
	public void ChampionshipPhasesPlaceThePlayerOnTheLadderAndEndInTrophyOrElimination()
	{
		using (Game game = new Game())
		{
			game.Run("wait 1");
			// Three group wins put the player in an even quarter slot, facing the odd one beside
			// it, among 8 distinct nations. Reloading from prefs must give the same order and the
			// very same opponent object.
			ChampionshipInfo c = Play(ChampionshipInfo.CreateNew(2), 3, 0, 3, 0, 3, 0);
			Assert.Equal(ChampionshipInfo.ChampionshipPhase.Quarter, c.phase);
			Assert.False(c.eliminated);
			Assert.Equal(0, c.playerLadderPos % 2);
			Assert.Same(c.playerNation, c.quarter[c.playerLadderPos]);
			Assert.Same(c.currentOpponent, c.quarter[Opposite(c.playerLadderPos)]);
			Assert.Equal(8, c.quarter.Distinct().Count());
			ChampionshipInfo loaded = ChampionshipInfo.CreateAndLoad();
			Assert.Equal(c.quarter.Select(n => n.num), loaded.quarter.Select(n => n.num));
			Assert.Same(c.currentOpponent, loaded.currentOpponent);

			int quarterPos = c.playerLadderPos;
			// A win moves the player to slot quarterPos / 2, for example 6 to 3, facing slot
			// Opposite(3) = 2.
			Play(c, 2, 1);
			Assert.Equal(ChampionshipInfo.ChampionshipPhase.Semi, c.phase);
			Assert.Equal(quarterPos / 2, c.playerLadderPos);
			Assert.Same(c.playerNation, c.semi[c.playerLadderPos]);
			Assert.Same(c.currentOpponent, c.semi[Opposite(c.playerLadderPos)]);
			Assert.Same(c.currentOpponent, ChampionshipInfo.CreateAndLoad().currentOpponent);
			Play(c, 2, 1);
			Assert.Equal(ChampionshipInfo.ChampionshipPhase.Final, c.phase);
			Assert.Same(c.currentOpponent, c.final[1 - c.playerLadderPos]);
			// UnlockedTrophy is set high first, and winning the final must leave it at 11.
			PlayerPrefs.SetInt("UnlockedTrophy", 11);
			Assert.True(c.AdvancePhase(4, 3));
			Assert.True(c.IsPlayerChampion());
			Assert.Equal(11, PlayerPrefs.GetInt("UnlockedTrophy"));

			c = Play(ChampionshipInfo.CreateNew(2), 3, 0, 3, 0, 3, 0);
			Nationality winner = c.currentOpponent;
			// A lost quarter-final puts the winner into the player's semi slot, and a lost
			// semi-final puts it into the player's final slot.
			Play(c, 1, 2);
			Assert.True(c.eliminated);
			Assert.Same(winner, c.semi[c.playerLadderPos]);
			c = Play(ChampionshipInfo.CreateNew(2), 3, 0, 3, 0, 3, 0, 2, 1);
			winner = c.currentOpponent;
			Play(c, 1, 2);
			Assert.Same(winner, c.final[c.playerLadderPos]);

			// Three group losses end in elimination at the quarter phase, with another nation as
			// group winner.
			c = Play(ChampionshipInfo.CreateNew(2), 0, 2, 0, 2, 0, 2);
			Assert.Equal(ChampionshipInfo.ChampionshipPhase.Quarter, c.phase);
			Assert.True(c.eliminated);
			Assert.NotSame(c.playerNation, c.groupWinner);
			// Cleared before the restart so the menu must go by the saved prefs, which lead to
			// ChampEliminated with IsChampSaved at 0.
			Global.championship = null;
			game.Restart();
			string log = game.Run("wait 2", "tap Menu/MainPane/SingleButton", "wait 1", "tap Menu/MainPane/SingleSubmenu/ChampionshipButton", "wait 2", "prefs");
			Assert.Contains("Switch request to: ChampEliminated", log);
			Assert.Contains("i\tIsChampSaved\t0", log);
		}
	}

	[Fact]
	public void TutorialRepeatsAStageUntilItIsDoneAndLeavesAtOnceWhenFreshmanIsKnown()
	{
		using (Game game = new Game())
		{
			// The first achievement is stored as already earned before the restart.
			PlayerPrefs.SetString("PenaltyAchievements", "1:0:0:0:0:0:0:0:");
			PlayerPrefs.Save();
			game.Restart();
			game.Run("wait 2", "tap Menu/MainPane/CornerButtons/TutorialButton", "wait 1", "tap Menu/Windows/TutorialPrompt/YesButton", "wait 2");
			// A stopped ball and a gate-only shot each give TryAgain, so the shooting stage
			// repeats until a goal.
			string log = Shot(game, Stopped) + Shot(game, Gate);
			Assert.Equal(2, MatchTests.Count(log, "[ShotResult] TryAgain (shooter)"));
			Assert.Contains("[GC] Ball timed out", log);
			// After the goal, a net contact during the keeping stage gives TryAgain (keeper), and
			// the tutorial stays out of the menu.
			log = Shot(game, Net) + game.Run("wait 3", "swipe 100 100 0.2", "wait 1.5", Net, "wait 2", "wait 3");
			Assert.Contains("[ShotResult] Goal (shooter)", log);
			Assert.Contains("[Swipe] 100,100 in 0.00s", log);
			Assert.Contains("[ShotResult] TryAgain (keeper)", log);
			Assert.DoesNotContain("Loaded scene Menu", log);
			// A save ends the keeping stage, and the menu loads within 1.5 s. The first-time
			// tutorial is still showing Freshman at this point.
			log = game.Run("swipe 100 100 0.2", "wait 1.5", Save, "wait 1.5");
			Assert.Contains("[ShotResult] Save (keeper)", log);
			Assert.Contains("[Engine] Loaded scene Menu", log);
		}
	}
}
