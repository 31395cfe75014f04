/*
 * Drives the target-shooting challenges end to end through the scripted Game host. Open builds the
 * menu walk to a challenge card and picker. Start writes the unlocked-challenge and coin prefs
 * before that walk runs. Shots turns each shot description into a swipe, its contacts and a settle
 * wait. The tests read the returned log, object dumps and the 'prefs' listing, whose int entries
 * print as 'i', key and value split by tabs; one test reads LevelController.Levels directly for
 * the layout rule, rewards and medal thresholds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
	/// <summary>
	/// Every tap and dump inside the challenge UI starts with this prefix, since that UI hangs at
	/// the root as a cloned object.
	/// </summary>
	const string UI = "UIChallenge(Clone)/";
	const string Ok = "tap " + UI + "Popup/Ok";
	/// <summary>
	/// A wide shot, used to waste a ball without scoring in the trophy and powerup tests.
	/// </summary>
	const string Miss = "hit Stadium/Goal/Miss Ball trigger";

	/// <summary>
	/// The picker is a slot on the card, not a challenge number: ShootingTargetsT with picker 0
	/// opens challenge 11 and ShootingTargetsTB with picker 8 opens challenge 30 below. Nation 0 is
	/// always chosen, and the final wait 5 covers the scene load.
	/// </summary>
	static string[] Open(string card, int picker)
	{
		return new string[] { "wait 2", "tap Menu/MainPane/SingleButton", "wait 1", "tap Menu/MainPane/SingleSubmenu/ChallengesButton", "wait 3",
			"tap Menu/ChallengePane/Cards/" + card, "wait 2", "tap Menu/ChallengePane/Pickers/Challenge" + picker, "wait 3",
			"tap Menu/NationPickPane/Pages/Nation0", "wait 1", "tap Menu/NationPickPane/NextButton", "wait 5" };
	}

	/// <summary>
	/// Each argument is one shot. Its ';'-separated parts become separate script lines run between
	/// the swipe and the 1.5 s wait, so one shot can touch several objects, such as the gate and
	/// then a can.
	/// </summary>
	static string[] Shots(params string[] hits)
	{
		List<string> lines = new List<string>();
		foreach (string hit in hits)
		{
			lines.Add("swipe 0 200 0.3");
			lines.AddRange(hit.Split(';'));
			lines.Add("wait 1.5");
		}
		return lines.ToArray();
	}

	/// <summary>
	/// Prefs are written before the first Run so the menu reads the unlocked challenge and the
	/// balance when it opens. The caller owns the returned game and disposes it.
	/// </summary>
	static Game Start(int unlocked, int coins, string card, int picker)
	{
		Game game = new Game();
		PlayerPrefs.SetInt("unlockedChallenge", unlocked);
		PlayerPrefs.SetInt("Currency", coins);
		game.Run(Open(card, picker));
		return game;
	}

	[Fact]
	public void BallsChallengeFromMenuToResultUnlocksTheNextOne()
	{
		using (Game game = new Game())
		{
			// Challenge1 is dumped so its lock shows, then tapped to prove it is refused, and only
			// then is Challenge0 opened.
			string log = game.Run("wait 2", "tap Menu/MainPane/SingleButton", "wait 1", "tap Menu/MainPane/SingleSubmenu/ChallengesButton", "wait 3",
				"tap Menu/ChallengePane/Cards/ShootingTargetsB", "wait 2", "dump Menu/ChallengePane/Pickers/Challenge1",
				"tap Menu/ChallengePane/Pickers/Challenge1", "tap Menu/ChallengePane/Pickers/Challenge0", "wait 3",
				"tap Menu/NationPickPane/Pages/Nation0", "wait 1", "tap Menu/NationPickPane/NextButton", "wait 5");
			Assert.Contains("Number \"2\"\n  Lock", log);
			Assert.Contains("[Challenge] Challenge 1 is locked (unlocked up to 0)", log);
			Assert.Contains("[Engine] Loaded scene Stadium03", log);
			Assert.Contains("[Level] Challenge 0 BallsLimitMode: 1 shields, 3 balls", log);
			Assert.Contains("[Popup] balls limit 1: 0-0 1-1 2-2", log);

			// Challenge 0 has 1 shield and 3 balls, so one hit on BigShield0 wins with 3 - 1 = 2
			// balls left, and trophy0 stores that 2. The Timer text stays empty in balls mode. The
			// four-space indent puts NextChallenge two levels under ResultsPane, inside BottomBar.
			log = game.Run(Ok, "wait 1", "swipe 0 200 0.3", "hit Level/BigShield0 Ball", "wait 2", "dump " + UI + "ResultsPane", "dump " + UI + "Timer", "dump " + UI + "BallsLeft", "prefs");
			Assert.Contains("[Coins] Awarded 15", log);
			Assert.Contains("GoalsPlayer \"100\"", log);
			Assert.Contains("    NextChallenge", log);
			Assert.Contains("Time \"\"", log);
			Assert.Contains("Balls left: 2", log);
			Assert.Contains("i\ttrophy0\t2", log);
			Assert.Contains("i\tunlockedChallenge\t1", log);

			// NextChallenge goes straight to challenge 1, which has 1 + 2/2 = 2 shields. Back on
			// the main menu, the Global init line shows that challenge unlocked and the 15 coins
			// just awarded.
			log = game.Run("tap " + UI + "ResultsPane/BottomBar/NextChallenge", "wait 1", Ok, "wait 1", "tap " + UI + "MenuBar/Main", "wait 3");
			Assert.Contains("[Level] Challenge 1 BallsLimitMode: 2 shields, 4 balls", log);
			Assert.Contains("[Global] Init: 64 nations, trophy -1, challenge 1, coins 15", log);
		}
	}

	[Fact]
	public void LevelsFollowTheModeRuleWithRewardsAndTimeBias()
	{
		// Only the first 33 levels follow the rule: k is the index within the mode and the mode is
		// the quotient. For example, k = 4 needs 1 + 5/2 = 3 shields (integer division) and has
		// boxes, one can and a booster, but no keeper.
		for (int i = 0; i < 33; i++)
		{
			Level level = LevelController.Levels[i];
			int k = i % Global.challengesInMode;
			int boxes = 0, cans = 0;
			foreach (ObstacleType o in level.Obstacles)
			{
				boxes += o == ObstacleType.Box ? 1 : 0;
				cans += o == ObstacleType.Can ? 1 : 0;
			}
			Assert.Equal((LevelMode)(i / Global.challengesInMode), level.levelMode);
			Assert.Equal(1 + (k + 1) / 2, level.Count);
			Assert.Equal(k >= 2, boxes > 0);
			Assert.Equal(k >= 4 ? 1 : 0, cans);
			Assert.Equal(k >= 3, level.Booster);
			Assert.Equal(k >= 8, level.UseKeeper);
			Assert.Equal(k + 1, level.LevelNumber);
		}
		// Levels 33 and 34 lie past the rule and are checked only for their mode.
		Assert.Equal(LevelMode.BallsAndTimeMode, LevelController.Levels[33].levelMode);
		Assert.Equal(LevelMode.OnlyTimeMode, LevelController.Levels[34].levelMode);

		Level tiny = LevelController.Levels[9];
		// Level 9 has a nine-entry Reward list and all three medal thresholds at zero.
		Assert.Equal(new int[] { 625, 750, 750, 750, 750, 750, 0, 0, 1000 }, tiny.Reward);
		Assert.Equal(new int[] { 0, 0, 0 }, new int[] { tiny.Copper, tiny.Silver, tiny.Gold });
		Assert.Equal(new int[] { 100 }, LevelController.Levels[11].Reward);
		// 1365/1560/1755 is 195 times 7, 8 and 9, and 3780/4320/4860 is 540 times 7, 8 and 9, so
		// copper, silver and gold keep a 7:8:9 spacing.
		Assert.Equal(new int[] { 1365, 1560, 1755 }, new int[] { LevelController.Levels[11].Copper, LevelController.Levels[11].Silver, LevelController.Levels[11].Gold });
		Assert.Equal(new int[] { 3780, 4320, 4860 }, new int[] { LevelController.Levels[15].Copper, LevelController.Levels[15].Silver, LevelController.Levels[15].Gold });
	}

	[Fact]
	public void ShotsCountBallsAndShieldsWithBoosterCostAndGateDoubledCan()
	{
		// With k = 4 the level has 3 shields, a booster and no keeper, so the Keeper object is
		// dumped inactive, with a leading '-'.
		using (Game game = Start(4, 0, "ShootingTargetsB", 4))
		{
			string score = "dump " + UI + "MPMatchStatus/Score";
			Assert.Contains("[Level] Challenge 4 BallsLimitMode: 3 shields, 5 balls, 5 obstacles, keeper False, booster True", game.Log);
			Assert.Contains("-Keeper", game.Run("dump Keeper"));

			game.Run(Ok, "wait 1");
			// The first hit on MediumShield0 leaves 2 shields to go, a score of 400 and 5 - 1 = 4
			// balls.
			string log = game.Run(Shots("hit Level/MediumShield0 Ball"));
			Assert.Contains("shields = 2", log);
			Assert.Contains("Score \"400\"", game.Run(score));
			Assert.Contains("Balls left: 4", game.Run("dump " + UI + "BallsLeft"));

			// The first shot passes the gate and touches Can4 in one flight. The second hits a
			// shield already struck, which must not drop the count to 1, while the score rises to
			// 2000.
			log = game.Run(Shots("hit Stadium/Goal/Gate Ball trigger;hit Level/Can4 Ball trigger", "hit Level/MediumShield0 Ball"));
			Assert.DoesNotContain("shields = 1", log);
			Assert.Contains("Score \"2000\"", game.Run(score));

			// The last two balls break the remaining shields and use up all 5. With 0 balls left
			// the win pays 5 coins, trophy4 is 0, challenge 5 unlocks and no powerup popup
			// appears.
			log = game.Run(Shots("hit Level/MediumShield1 Ball", "hit Level/MediumShield2 Ball")) + game.Run("wait 1", "prefs");
			Assert.Contains("Balls left: 0", game.Run("dump " + UI + "BallsLeft"));
			Assert.Contains("Score \"2400\"", game.Run(score));
			Assert.DoesNotContain("[POWERUP]", log);
			Assert.Contains("[Coins] Awarded 5", log);
			Assert.Contains("i\ttrophy4\t0", log);
			Assert.Contains("i\tunlockedChallenge\t5", log);
		}
	}

	[Fact]
	public void BallsModeTrophyFollowsBallsLeftAndKeepsTheBest()
	{
		using (Game game = Start(0, 0, "ShootingTargetsB", 0))
		{
			string[] awards = { "5", "10", "15", "5" };
			string[] kept = { "0", "1", "2", "2" };
			// With 3 balls, these misses leave 3 - misses - 1 = 0, 1, 2, 0 balls at the win. The
			// award follows balls left (5, 10, 15), while trophy0 keeps the best, so the last
			// round's 0 leaves it at 2.
			int[] misses = { 2, 1, 0, 2 };
			for (int round = 0; round < awards.Length; round++)
			{
				// Round 0 already stands after Start. Later rounds restart through PlayAgain, and
				// each dismisses the popup with Ok.
				game.Run(round == 0 ? "wait 0" : "tap " + UI + "ResultsPane/BottomBar/PlayAgain", "wait 1", Ok, "wait 1");
				List<string> hits = new List<string>();
				for (int m = 0; m < misses[round]; m++)
					hits.Add(Miss);
				hits.Add("hit Level/BigShield0 Ball");
				string log = game.Run(Shots(hits.ToArray())) + game.Run("wait 1", "prefs");
				Assert.Contains("[Coins] Awarded " + awards[round], log);
				Assert.Contains("i\ttrophy0\t" + kept[round], log);
				Assert.Contains("i\tunlockedChallenge\t1", log);
			}
		}
	}

	[Fact]
	public void TimeModeTrophyFollowsScoreAndGoldPaysByScore()
	{
		// Picker 0 of the time card is challenge 11, whose popup lists its three score thresholds.
		using (Game game = Start(11, 0, "ShootingTargetsT", 0))
		{
			Assert.Contains("[Popup] time limit 1: 1365 1560 1755", game.Log);
			// The scores are one under copper, copper, silver, and twice gold. They are forced in
			// through IncreaseScore, and the 60 s wait runs the clock out. A null award means a
			// loss; otherwise trophy11 equals round - 1, that is 0 to 2.
			int[] scores = { 1364, 1365, 1560, 3510 };
			string[] awards = { null, "5", "10", "30" };
			for (int round = 0; round < scores.Length; round++)
			{
				string start = round == 0 ? "wait 0" : "tap " + UI + "ResultsPane/BottomBar/PlayAgain";
				string log = game.Run(start, "wait 1", Ok, "wait 1", "send _GameController IncreaseScore " + scores[round], "wait 60", "prefs");
				Assert.DoesNotContain("[POWERUP]", log);
				if (awards[round] == null)
				{
					Assert.Contains("[ResultsModels] Lost", log);
					Assert.DoesNotContain("[Coins]", log);
					// A loss leaves the unlock at 11, the level just played.
					Assert.Contains("i\tunlockedChallenge\t11", log);
				}
				else
				{
					Assert.Contains("[Coins] Awarded " + awards[round], log);
					Assert.Contains("i\ttrophy11\t" + (round - 1), log);
					Assert.Contains("i\tunlockedChallenge\t12", log);
				}
			}
		}
	}

	[Fact]
	public void PowerupBuysBallsWithCoinsElseIsRefusedAndTheMatchLost()
	{
		// 150 coins buy one 100-coin ball offer but leave too few for a second.
		using (Game game = Start(0, 150, "ShootingTargetsB", 0))
		{
			game.Run(Ok, "wait 1");
			// Three misses use all 3 balls, which raises the ball offer instead of ending the
			// match.
			string log = game.Run(Shots(Miss, Miss, Miss)) + game.Run("dump " + UI + "PowerupPopup");
			Assert.Contains("[POWERUP] SHOW POPUP", log);
			Assert.Contains("  BallsOffer", log);
			log = game.Run("tap " + UI + "PowerupPopup/Buy", "wait 1", "dump " + UI + "BallsLeft");
			Assert.Contains("[Powerup] Bought 3 balls", log);
			Assert.Contains("Balls left: 3", log);
			log = game.Run(Shots("hit Level/BigShield0 Ball")) + game.Run("wait 1", "prefs");
			Assert.Contains("[Coins] Awarded 15", log);
			// 150 - 100 spent + 15 awarded for winning with 2 of the 3 bought balls left = 65.
			Assert.Contains("i\tCurrency\t65", log);

			game.Run("tap " + UI + "ResultsPane/BottomBar/PlayAgain", "wait 1", Ok, "wait 1");
			log = game.Run(Shots(Miss, Miss, Miss));
			Assert.Contains("[POWERUP] SHOW POPUP", log);
			// Buy is refused at 65 coins. Refuse then ends the match as lost: the results pane
			// hides NextChallenge, the coin award and the trophy, and the balance stays 65.
			log = game.Run("tap " + UI + "PowerupPopup/Buy", "wait 1", "dump " + UI + "BallsLeft", "tap " + UI + "PowerupPopup/Refuse", "wait 2", "dump " + UI + "ResultsPane", "prefs");
			Assert.Contains("[Powerup] Not enough coins: 65 < 100", log);
			Assert.DoesNotContain("[Powerup] Bought", log);
			Assert.Contains("Balls left: 0", log);
			Assert.Contains("[ResultsModels] Lost", log);
			Assert.Contains("-NextChallenge", log);
			Assert.Contains("-CoinsAward", log);
			Assert.Contains("-Trophy", log);
			Assert.Contains("i\tCurrency\t65", log);
		}
	}

	[Fact]
	public void TimeModesEndWhenTheClockRunsOutWithOrWithoutTimeOffer()
	{
		using (Game game = Start(22, 100, "ShootingTargetsT", 0))
		{
			game.Run(Ok, "wait 1");
			// In time mode the shield hit does not end the match.
			string log = game.Run(Shots("hit Level/BigShield0 Ball"));
			// After 60 s the time offer shows, the balls counter is blank, and the match stays
			// open until the offer is answered.
			log = game.Run("wait 60", "dump " + UI + "PowerupPopup", "dump " + UI + "BallsLeft");
			Assert.Contains("[POWERUP] SHOW POPUP", log);
			Assert.Contains("  TimeOffer", log);
			Assert.Contains("BallsLeft \"\"", log);
			Assert.DoesNotContain("[GC] Match finished", log);

			// The bought 15 s read 0:14 one second later and run out within the 15 s wait. No
			// second offer appears, so the match is lost.
			log = game.Run("tap " + UI + "PowerupPopup/Buy", "wait 1", "dump " + UI + "Timer", "wait 15");
			Assert.Contains("[Powerup] Bought 15 seconds", log);
			Assert.Contains("Time \"0:14\"", log);
			Assert.Contains("[GC] Match finished", log);
			Assert.DoesNotContain("[POWERUP]", log);
			Assert.Contains("[ResultsModels] Lost", log);
		}

		// Challenge 30 (k = 8: 5 shields and a keeper) loads Stadium02. Although 100 coins are at
		// hand, no offer appears when its clock runs out, unlike the time card above.
		using (Game game = Start(32, 100, "ShootingTargetsTB", 8))
		{
			Assert.Contains("[Engine] Loaded scene Stadium02", game.Log);
			Assert.Contains("[Level] Challenge 30 BallsAndTimeMode: 5 shields, 10 balls, 8 obstacles, keeper True, booster True", game.Log);
			game.Run(Ok, "wait 1");
			// A keeper save still uses a ball (10 - 1 = 9), makes the keeper dive, and the keeper
			// is dumped active.
			string log = game.Run(Shots("hit Keeper Ball trigger")) + game.Run("dump Keeper", "dump " + UI + "BallsLeft", "wait 60");
			Assert.Contains("[Keeper] Dive to", log);
			Assert.Contains("\nKeeper", log);
			Assert.Contains("Balls left: 9", log);
			Assert.Contains("[GC] Match finished", log);
			Assert.DoesNotContain("[POWERUP]", log);
			Assert.Contains("[ResultsModels] Lost", log);
		}
	}

	[Fact]
	public void NextChallengeStartsWithFullTimeAfterBuyingSeconds()
	{
		using (Game game = Start(11, 150, "ShootingTargetsT", 0))
		{
			// Wait 61 expires the clock and raises the offer. After buying 15 s and scoring 1400
			// (above the 1365 copper), the match ends on the bought time. Challenge 12 must then
			// read 0:59 one second in, starting from its full time.
			string log = game.Run(Ok, "wait 61", "tap " + UI + "PowerupPopup/Buy", "send _GameController IncreaseScore 1400", "wait 16",
				"tap " + UI + "ResultsPane/BottomBar/NextChallenge", Ok, "wait 1", "dump " + UI + "Timer");
			Assert.Contains("[Level] Challenge 12 OnlyTimeMode", log);
			Assert.Contains("Time \"0:59\"", log);
		}
	}
}
