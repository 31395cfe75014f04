/*
 * Calls the rule classes directly after a short boot to test championship save and load, match
 * start strings, achievement unlocking and loading, and unlock prices, plus one menu check when a
 * championship has ended.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void ChampionshipLoadsAsSavedInGroupAndAfterTheFinal()
	{
		using (Game game = new Game())
		{
			game.Run("wait 1");
			ChampionshipInfo c = ChampionshipInfo.CreateNew(7);
			// After one 3-1 advance, the loaded save is back in the group stage at round 2, facing
			// the same object as groupTeams[2], with matching team strings, and groupTeams[3] is
			// not among the current nations.
			c.AdvancePhase(3, 1);
			Assert.True(ChampionshipInfo.CanLoad());
			ChampionshipInfo loaded = ChampionshipInfo.CreateAndLoad();
			Assert.Equal(ChampionshipInfo.ChampionshipPhase.GroupStage, loaded.phase);
			Assert.Equal(2, loaded.currentRound);
			Assert.Same(c.groupTeams[2].nation, loaded.currentOpponent);
			Assert.Equal(c.groupTeams.Select(t => t.ToString()), loaded.groupTeams.Select(t => t.ToString()));
			Assert.Equal("7.1.1.0.2.1", loaded.groupTeams[0].ToString());
			Assert.True(loaded.ShouldShowGroupPane());
			Assert.DoesNotContain(c.groupTeams[3].nation, loaded.currentNations.Cast<Nationality>());

			// For both group names, six 3-0 advances finish the championship, and the loaded final
			// holds the player at the ladder position as champion.
			foreach (string group in new[] { "B", "A" })
			{
				c = ChampionshipInfo.CreateNew(7);
				c.groupName = group;
				for (int i = 0; i < 6; i++)
					c.AdvancePhase(3, 0);
				Assert.Equal(ChampionshipInfo.ChampionshipPhase.Finished, c.phase);
				loaded = ChampionshipInfo.CreateAndLoad();
				Assert.Same(c.playerNation, loaded.final[c.playerLadderPos]);
				Assert.True(loaded.IsPlayerChampion(), "group " + group);
			}
			// With a finished championship saved, opening the championship switches to ChampWon
			// and clears the save.
			Global.championship = null;
			game.Restart();
			string log = game.Run("wait 2", "tap Menu/MainPane/SingleButton", "tap Menu/MainPane/SingleSubmenu/ChampionshipButton", "wait 2");
			Assert.Contains("Switch request to: ChampWon", log);
			Assert.False(ChampionshipInfo.CanLoad());
		}
	}

	[Fact]
	public void MatchStartDataFromTheOpponentIsReadFromOurSide()
	{
		using (Game game = new Game())
		{
			game.Run("wait 1");
			// The six digits read back as fields 01, 03 and 05, giving stadium 1, player 3 and
			// opponent 5. With the leading 1, MatchStartRequest gives ChallengeMP on stadium 2
			// with challenge 34.
			string sent = MatchInfo.NewMPMatch(5, 3, 1).ToSendableString();
			Assert.Equal("010305", sent);
			MatchInfo m = MatchInfo.NewMPMatch(sent);
			Assert.Equal(new[] { 1, 3, 5 }, new[] { m.stadiumNum, m.player.num, m.opponent.num });
			game.Run("msg Menu MatchStartRequest 1" + sent);
			m = Global.matchInfo;
			Assert.Equal(MatchInfo.GameMode.ChallengeMP, m.gameMode);
			Assert.Equal(new[] { 2, 34, 3, 5 }, new[] { m.stadiumNum, m.challengeNum, m.player.num, m.opponent.num });
		}
	}

	static float[] Notifications()
	{
		// Scales of the achievement notification clones at scene root, in ascending order.
		return Engine.SceneRoots.Where(go => go.name == "Achievement(Clone)").Select(go => go.transform.localScale.x).OrderBy(x => x).ToArray();
	}

	[Fact]
	public void AchievementsAreUnlockedOnceAndLoadBackByGroup()
	{
		using (Game game = new Game())
		{
			game.Run("wait 1");
			// The call returns false the first time a name unlocks and true once that name is
			// already unlocked in the same group.
			Assert.False(AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Hurry up!"));
			Assert.True(AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Hurry up!"));
			Assert.False(AchievementsController.UnlockAchievement(TypeOfAchievement.Other, "Hurry up!"));
			Assert.False(AchievementsController.UnlockAchievement(TypeOfAchievement.Other, "New is better"));
			Assert.Equal(2, game.Log.Split('\n').Count(l => l.StartsWith("[AchievementController]Championship achievements:")));
			game.Run("wait 1");
			// After one second two notifications exist at scales 0 and 80; nine seconds later only
			// the one at 80 remains.
			Assert.Equal(new[] { 0f, 80f }, Notifications());
			game.Run("wait 9");
			Assert.Equal(new[] { 80f }, Notifications());
			// In-memory flags are overwritten from the saved strings: challenge slot 3 and other
			// slot 1 come back unlocked, and other slot 0 goes back to locked.
			AchievementsController.challenge[3].IsUnlocked = false;
			AchievementsController.other[1].IsUnlocked = false;
			AchievementsController.other[0].IsUnlocked = true;
			PlayerPrefs.SetString("PenaltyAchievements", "1:0:");
			AchievementsController.LoadAchievements();
			Assert.True(AchievementsController.challenge[3].IsUnlocked);
			Assert.True(AchievementsController.other[1].IsUnlocked);
			Assert.False(AchievementsController.other[0].IsUnlocked);
			string log = game.Run("prefs");
			Assert.Contains("ChallengeAchievements\t0:0:0:1:0:0:0:0:0:", log);
			Assert.Contains("OtherAchievements\t0:1:0:0:", log);
		}
	}

	[Fact]
	public void UnlocksStartWithSixteenTeamsAndOneStadiumAndAskForThePrice()
	{
		using (Game game = new Game())
		{
			game.Run("wait 2");
			// At start, teams 0 to 15 are open and team 16 is locked, and only stadium 0 is open.
			Assert.Equal(16, Unlockables.teams.Count(t => t));
			Assert.True(Unlockables.teams[15] && !Unlockables.teams[16]);
			Assert.Equal(new[] { true, false, false, false }, Unlockables.stadiums);
			UnlockWindow window = Engine.FindPath("Menu/Windows/Unlock").GetComponent<UnlockWindow>();
			Global.Currency = 999;
			// Stadium 2 costs 1000, so 999 shows the notice. Raising the balance to 1000 switches
			// to YesNo without reopening, and UnlockAction spends down to 0, unlocks and closes.
			// Team 40 costs 200 with the same 199 and 200 threshold.
			UnlockWindow.OpenFor(1, 2);
			Assert.True(window.notEnoughCurrency.activeSelf);
			Assert.False(window.yesno.activeSelf);
			Global.Currency = 1000;
			Assert.True(window.yesno.activeSelf);
			window.UnlockAction();
			Assert.Equal(0, Global.Currency);
			Assert.True(Unlockables.stadiums[2]);
			Assert.False(window.gameObject.activeSelf);
			Global.Currency = 199;
			UnlockWindow.OpenFor(0, 40);
			Assert.Equal("200", window.priceTM.text);
			Assert.True(window.notEnoughCurrency.activeSelf);
			Global.Currency = 200;
			Assert.True(window.yesno.activeSelf);
		}
	}
}
