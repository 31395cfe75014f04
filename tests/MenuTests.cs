/*
 * Drives the menu scene through Game by sending text commands such as wait, tap, drag, key, msg
 * and dump to the command host. Each test then checks the log text the batch returns, the dumped
 * object text, saved prefs and the static Global fields. Every test builds a fresh Game, so prefs
 * and statics start empty; Restart keeps the same data folder, which is how launch counts and
 * trophies carry over. Nations, stadiums and items are often tapped twice, because in these flows
 * the second tap on the same item is what moves on. Scene names run one above stadiumNum: stadium
 * 0 loads Stadium01, 1 loads Stadium02 and 2 loads Stadium03.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	const string Single = "tap Menu/MainPane/SingleButton";
	const string Training = "tap Menu/MainPane/SingleSubmenu/TrainingButton";
	const string Cheat = "tap Menu/MainPane/CornerButtons/Cheats";
	const string Pick4 = "tap Menu/NationPickPane/Pages/Nation4";
	/// <summary>
	/// The quit path lives under the in-match UI clone, so it resolves only while a match scene is
	/// loaded.
	/// </summary>
	const string Quit = "tap UIPenalty(Clone)/Menu/Quit";

	/// <summary>
	/// Returns the volume of the AudioSource on the object at path; the options test uses it to
	/// check that slider values reach both menu and match audio.
	/// </summary>
	static float Volume(string path)
	{
		return Engine.FindPath(path).GetComponent<AudioSource>().volume;
	}

	[Fact]
	public void LaunchCountsStartsServicesAndOpensMainPaneWithTrophy()
	{
		using (Game game = new Game())
		{
			// The first launch should log launch count 1, start the ad, notification and rater
			// services, and finish showing the main pane.
			string log = game.Run("wait 2");
			Assert.Contains("[Loader] Launch 1", log);
			Assert.Contains("[AdManagerBase] MIVEFEN MoPubLib", log);
			Assert.Contains("[Notifications] scheduled 3:", log);
			Assert.Contains("[Rater] init", log);
			Assert.Contains("Showing MainPane Finished", log);
			// With no trophy saved, the trophy holder's dump contains no cup object.
			Assert.DoesNotContain("Cup", game.Run("dump Menu/MainPane/Trophy"));
			// Saving trophy level 2 and restarting in the same data folder should raise the launch
			// count to 2 and spawn the Cup2 clone.
			PlayerPrefs.SetInt("UnlockedTrophy", 2);
			game.Restart();
			log = game.Run("wait 2", "dump Menu/MainPane/Trophy");
			Assert.Contains("[Loader] Launch 2", log);
			Assert.Contains("Cup2(Clone)", log);
			// "rror" matches both "Error" and "error" anywhere in the accumulated log.
			Assert.DoesNotContain("rror", game.Log);
		}
	}

	[Fact]
	public void MultiplayerMenuReachesOverlayPopupNationPickAndBets()
	{
		using (Game game = new Game())
		{
			// Without a connection, picking time attack raises the connection-unavailable overlay.
			game.Run("wait 2", Cheat, "tap Menu/MainPane/MultiButton", "wait 2", "tap Menu/MPArenaPane/PlayButton", "wait 2", "tap Menu/MPModePickPane/TimeAttackButton", "wait 1");
			Assert.True(Game.Active("Menu/ConnectionUnavailableOverlay"));
			// msg injects an incoming message as if it came from the network; a received challenge
			// fills the popup with the sender's name.
			game.Run("tap Menu/ConnectionUnavailableOverlay/OkButton", "tap Menu/MPModePickPane/BackButton", "wait 2", "msg Menu ChallengeReceived Rival");
			Assert.Contains("ChallengePopup\n  ChallengeName \"Rival\"", game.Run("dump Menu/ChallengePopup"));
			game.Run("tap Menu/ChallengePopup/RejectButton");
			// Rejecting closes the popup and does not bring back the overlay dismissed earlier.
			Assert.False(Game.Active("Menu/ChallengePopup"));
			Assert.False(Game.Active("Menu/ConnectionUnavailableOverlay"));
			game.Run("msg Menu ChallengeReceived Rival", "tap Menu/ChallengePopup/AcceptButton", "wait 4", "msg Menu GameState 0:1");
			// Nation 3 is confirmed by NationAvailable, and NationPicked 5.1 sets opponent 5 on
			// stadium 1, as the last assert checks. Tapping nation 5, which the opponent already
			// holds, is refused with an overlay that is gone within 1.5 seconds.
			game.Run("tap Menu/NationPickPane/Pages/Nation3", "msg Menu NationAvailable 3", "msg Menu NationPicked 5.1", "tap Menu/NationPickPane/Pages/Nation5", "msg Menu NationUnavailable");
			Assert.True(Game.Active("Menu/AlreadyPickedOverlay"));
			game.Run("wait 1.5");
			Assert.False(Game.Active("Menu/AlreadyPickedOverlay"));
			// An incoming bet challenge of 100 opens the challenge panel within a second.
			Assert.Contains("[BETS] Show Challenge", game.Run("msg Menu BetChallenge 100", "wait 1"));
			game.Run("tap Menu/NationPickPane/Bets/BetsChallenge/AcceptButton", "wait 2", "drag Menu/NationPickPane/Bets/Background/Slider 900 360");
			// Dragging the slider to x 900 sets the stake to 61 out of a 1000 maximum; tapping OK
			// then stores it in myBetValue.
			Assert.Contains("MaxValue \"1000\"\n    CurrentValue \"61\"", game.Run("dump Menu/NationPickPane/Bets"));
			string log = game.Run("tap Menu/NationPickPane/Bets/Background/OkButton", "wait 2");
			// Stadium 1 loads Stadium02, and the log names the player's uniform first and the
			// opponent's second.
			Assert.Contains("[Engine] Loaded scene Stadium02", log);
			Assert.Contains("Player: Textures/Uniforms/hiszpania_home, opponent: Textures/Uniforms/wlochy_away", log);
			Assert.Equal(61, Global.myBetValue);
			Assert.Equal(MatchInfo.GameMode.PenaltyMP, Global.matchInfo.gameMode);
			Assert.Equal(new[] { 3, 5, 1 }, new[] { Global.matchInfo.player.num, Global.matchInfo.opponent.num, Global.matchInfo.stadiumNum });
		}
	}

	[Fact]
	public void AchievementUnlockedInPlayIsNotifiedKeptAndShownByGroup()
	{
		using (Game game = new Game())
		{
			// Playing a training match unlocks "Work it out", whose notification clone appears at
			// scale 2.
			string log = game.Run("wait 2", Single, Training, "wait 3", "tap Menu/NationPickPane/NextButton", "wait 4", "tap Menu/StadiumPickPane/Stadium0", "tap Menu/StadiumPickPane/Stadium0", "wait 2", "dump Achievement(Clone)");
			Assert.Contains("Name \"Work it out\"", log);
			Assert.Equal(2f, Engine.FindPath("Achievement(Clone)").transform.localScale.x);
			// Closing the notification and quitting through pause removes it; the unlock is saved
			// as the second slot of the penalty group string.
			game.Run("tap Achievement(Clone)/CloseButton", "wait 1", "tap UIPenalty(Clone)/Pause", Quit, "wait 2");
			Assert.Null(Engine.FindPath("Achievement(Clone)"));
			Assert.Contains("PenaltyAchievements\t0:1:0:0:0:0:0:0:", game.Run("prefs"));
			// The rater window shows after the finished match and is dismissed before the
			// achievements button is tapped.
			game.Run("tap RaterObject/RaterWindow/RateLaterButton", "tap Menu/MainPane/CornerButtons/AchievementsButton");
			// In the dump, a leading minus marks an inactive object, so an unlocked bar shows Tick
			// and a locked bar shows -Tick.
			log = game.Run("tap Menu/Windows/Achievements/PenaltyButton", "dump Menu/Windows/Achievements/Bars");
			Assert.Contains("Work it out is unlocked: True", log);
			Assert.Contains("Freshman is unlocked: False", log);
			Assert.Contains("Name \"Work it out\"\n    Description \"Play a training\"\n    Tick", log);
			Assert.Contains("Name \"Freshman\"\n    Description \"Finish tutorial\"\n    -Tick", log);
			// Back and then Other switch to the other group, which lists its own entries and none
			// from the penalty group.
			log = game.Run("tap Menu/Windows/Achievements/BackButton", "tap Menu/Windows/Achievements/OtherButton", "wait 1", "dump Menu/Windows/Achievements/Bars");
			Assert.Contains("Suit up! is unlocked: False", log);
			Assert.DoesNotContain("Work it out", log);
			game.Run("tap Menu/Windows/Achievements/BackButton", "tap Menu/Windows/Achievements/CloseButton");
			Assert.False(Game.Active("Menu/Windows/Achievements"));
		}
	}

	[Fact]
	public void OptionsAreSavedAndAppliedToMenuAndMatchAudio()
	{
		using (Game game = new Game())
		{
			game.Run("wait 2", "tap Menu/MainPane/CornerButtons/OptionsButton");
			// Both checkbox changes are logged immediately. The sound slider dragged to x 320 ends
			// at 0.25 and the music slider at x 960 ends at 0.75, and the menu music source
			// follows at once.
			string log = game.Run("tap Menu/Windows/Options/VibrationsCheckbox", "tap Menu/Windows/Options/AutoAudioCheckbox", "drag Menu/Windows/Options/SoundSlider 320 360", "drag Menu/Windows/Options/MusicSlider 960 360");
			Assert.Contains("[Options] Vibrations: False", log);
			Assert.Contains("[Options] Auto audio: True", log);
			Assert.False(Game.Active("Menu/Windows/Options/VibrationsCheckbox/Tick"));
			Assert.True(Game.Active("Menu/Windows/Options/AutoAudioCheckbox/Tick"));
			Assert.Equal(0.75f, Volume("Menu/Audio/Bgm1"), 3);
			// Escape closes options, and the values are saved with the two checkboxes stored as 0
			// and 1.
			game.Run("key escape");
			Assert.False(Game.Active("Menu/Windows/Options"));
			log = game.Run("prefs");
			Assert.Contains("MusicVolume\t0.75", log);
			Assert.Contains("SoundVolume\t0.25", log);
			Assert.Contains("VibrationsEnabled\t0", log);
			Assert.Contains("WantsAudioConnection\t1", log);
			// Starting the tutorial loads a match, where the kick source takes the sound volume
			// and the ambient source takes the music volume.
			game.Run("tap Menu/MainPane/CornerButtons/TutorialButton", "tap Menu/Windows/TutorialPrompt/YesButton", "wait 1");
			Assert.Equal(0.25f, Volume("Audio/Kick"), 3);
			Assert.Equal(0.75f, Volume("Audio/Ambient"), 3);
		}
	}

	[Fact]
	public void UnlockingTeamAndStadiumSpendsCoinsOrIsRefused()
	{
		using (Game game = new Game())
		{
			// After PageUp, Nation4 is a locked team. With no coins yet it costs 200, YesNo is
			// inactive and only the not-enough-currency notice shows.
			game.Run("wait 2", Single, Training, "wait 3", "tap Menu/NationPickPane/Arrows/PageUpButton", "wait 1", Pick4);
			Assert.Contains("Type \"team\"\n  Price \"200\"\n  -YesNo", game.Run("dump Menu/Windows/Unlock"));
			game.Run("tap Menu/Windows/Unlock/NotEnoughCurrency/OkButton");
			Assert.False(Game.Active("Menu/Windows/Unlock"));
			// Two Cheat taps bring the balance to 2000.
			Assert.Contains("[Global] Currency: 2000", game.Run("tap Menu/NationPickPane/BackButton", "wait 3", Cheat, Cheat));
			// The team unlocks as UnlockedTeam16, the first index past the sixteen teams open at
			// start, and its padlock hides.
			string log = game.Run(Single, Training, "wait 3", Pick4, "tap Menu/Windows/Unlock/YesNo/YesButton", "wait 1");
			Assert.Contains("[Unlockables] UnlockedTeam16 for 200 coins", log);
			Assert.False(Game.Active("Menu/NationPickPane/Pages/Padlocks/Padlock4"));
			// Stadium 1 is locked and costs 1000; with 1800 left the YesNo choice shows.
			game.Run(Pick4, Pick4, "wait 4", "tap Menu/StadiumPickPane/Stadium1");
			Assert.Contains("Type \"stadium\"\n  Price \"1000\"\n  YesNo", game.Run("dump Menu/Windows/Unlock"));
			Assert.Contains("[Unlockables] UnlockedStadium1 for 1000 coins", game.Run("tap Menu/Windows/Unlock/YesNo/YesButton"));
			// 800 coins are not enough for stadium 2, so only the notice opens.
			game.Run("tap Menu/StadiumPickPane/Stadium2");
			Assert.True(Game.Active("Menu/Windows/Unlock/NotEnoughCurrency"));
			game.Run("tap Menu/Windows/Unlock/NotEnoughCurrency/OkButton");
			Assert.Contains("[Engine] Loaded scene Stadium02", game.Run("tap Menu/StadiumPickPane/Stadium1", "tap Menu/StadiumPickPane/Stadium1", "wait 2"));
			// The balance traces 2000 - 200 for the team - 1000 for the stadium = 800, and the
			// refused stadium 2 leaves no key at all.
			log = game.Run("prefs");
			Assert.Contains("Currency\t800", log);
			Assert.Contains("UnlockedTeam16\t1", log);
			Assert.Contains("UnlockedStadium1\t1", log);
			Assert.DoesNotContain("UnlockedStadium2", log);
		}
	}

	[Fact]
	public void WindowsShopCreditsLeaderboardTutorialAndQuitPrompts()
	{
		using (Game game = new Game())
		{
			// The shop opens from both the main pane and the single-player submenu, and escape
			// closes it.
			game.Run("wait 2", "tap Menu/MainPane/ShopButton");
			Assert.True(Game.Active("Menu/Windows/Shop"));
			game.Run("tap Menu/Windows/Shop/CloseButton", Single, "tap Menu/MainPane/SingleSubmenu/ShopButton");
			Assert.True(Game.Active("Menu/Windows/Shop"));
			game.Run("key escape", "tap Menu/MainPane/CornerButtons/CreditsButton", "wait 2");
			Assert.False(Game.Active("Menu/Windows/Shop"));
			// Within two seconds the credits roller scrolls into the 3 to 10 range; closing and
			// reopening puts it back at 0.
			Transform roller = Engine.FindPath("Menu/Windows/Credits/Roller").transform;
			Assert.InRange(roller.localPosition.y, 3f, 10f);
			game.Run("tap Menu/Windows/Credits/CloseButton", "tap Menu/MainPane/CornerButtons/CreditsButton");
			Assert.Equal(0f, roller.localPosition.y);
			// Neither the leaderboard nor declining the tutorial prompt creates match info.
			game.Run("tap Menu/Windows/Credits/CloseButton", "tap Menu/MainPane/LeaderboardButton", "tap Menu/MainPane/CornerButtons/TutorialButton", "tap Menu/Windows/TutorialPrompt/NoButton");
			Assert.False(Game.Active("Menu/Windows/TutorialPrompt"));
			Assert.Null(Global.matchInfo);
			// Escape with no window open shows the quit prompt. No only closes it, while Yes logs
			// the quit call.
			game.Run("key escape");
			Assert.True(Game.Active("Menu/Windows/QuitPrompt"));
			Assert.DoesNotContain("Application.Quit", game.Run("tap Menu/Windows/QuitPrompt/NoButton"));
			Assert.False(Game.Active("Menu/Windows/QuitPrompt"));
			Assert.Contains("[Engine] Application.Quit", game.Run("key escape", "tap Menu/Windows/QuitPrompt/YesButton"));
			Assert.DoesNotContain("rror", game.Log);
		}
	}

	[Fact]
	public void RaterWindowAfterMatchRatesLaterThenHighThenStaysAway()
	{
		using (Game game = new Game())
		{
			// Playing the tutorial and quitting through pause is the finished match that brings up
			// the rater.
			string[] tutorial = { "tap Menu/MainPane/CornerButtons/TutorialButton", "tap Menu/Windows/TutorialPrompt/YesButton", "wait 2", "tap UIPenalty(Clone)/Pause", Quit, "wait 2" };
			game.Run("wait 2");
			// On its first showing the video object stays inactive.
			Assert.Contains("[Rater] show_apprater_1: show", game.Run(tutorial));
			Assert.True(Game.Active("RaterObject/RaterWindow"));
			Assert.False(Game.Active("InstantVideo"));
			// Rate later hides the rater without the thanks window, so the rater shows again after
			// the next match.
			Assert.Contains("[Rater] later", game.Run("tap RaterObject/RaterWindow/RateLaterButton"));
			Assert.False(Game.Active("RaterObject/RaterWindow"));
			Assert.False(Game.Active("RaterObject/ThanksWindow"));
			Assert.Contains("[Rater] show_apprater_1: show", game.Run(tutorial));
			// A high rating opens thanks with the video active. From then on the rater logs
			// already rated and stays hidden, with RaterRated saved as 1.
			Assert.Contains("[Rater] rated high", game.Run("tap RaterObject/RaterWindow/RateHighButton"));
			Assert.True(Game.Active("RaterObject/ThanksWindow"));
			Assert.True(Game.Active("InstantVideo"));
			game.Run("tap RaterObject/ThanksWindow/CloseButton");
			Assert.False(Game.Active("RaterObject/ThanksWindow"));
			Assert.Contains("[Rater] show_apprater_1: already rated", game.Run(tutorial));
			Assert.False(Game.Active("RaterObject/RaterWindow"));
			Assert.Contains("RaterRated\t1", game.Run("prefs"));
		}
	}

	[Fact]
	public void MenuPathsStartTheMatchWithTheirMatchInfo()
	{
		using (Game game = new Game())
		{
			// Training with nation 2 on stadium 0 gets an opponent other than the player's nation.
			string log = game.Run("wait 2", Single, Training, "wait 3", "tap Menu/NationPickPane/Pages/Nation2", "tap Menu/NationPickPane/NextButton", "wait 4", "tap Menu/StadiumPickPane/Stadium0", "tap Menu/StadiumPickPane/Stadium0", "wait 2");
			Assert.Contains("[Engine] Loaded scene Stadium01", log);
			Assert.Equal(MatchInfo.GameMode.Training, Global.matchInfo.gameMode);
			Assert.Equal(2, Global.matchInfo.player.num);
			Assert.NotEqual(2, Global.matchInfo.opponent.num);
		}
		using (Game game = new Game())
		{
			// The championship with nation 7 passes the group pane, and the first opponent is the
			// same object as the second group entry's nation.
			string log = game.Run("wait 2", Single, "tap Menu/MainPane/SingleSubmenu/ChampionshipButton", "wait 3", "tap Menu/NationPickPane/Pages/Nation7", "tap Menu/NationPickPane/Pages/Nation7", "wait 4", "tap Menu/ChampGroupPane/NextButton", "wait 2");
			Assert.Contains("[Engine] Loaded scene Stadium03", log);
			Assert.True(Global.matchInfo.isChampionship);
			Assert.Equal(MatchInfo.GameMode.PenaltySP, Global.matchInfo.gameMode);
			Assert.Equal(7, Global.matchInfo.player.num);
			Assert.Same(Global.championship.groupTeams[1].nation, Global.matchInfo.opponent);
		}
		using (Game game = new Game())
		{
			// On the ShootingTargetsB card challenge 1 is locked; challenge 0 takes nation 0 to
			// stadium 2 with challengeNum 0.
			string log = game.Run("wait 2", Single, "tap Menu/MainPane/SingleSubmenu/ChallengesButton", "wait 3", "tap Menu/ChallengePane/Cards/ShootingTargetsB", "wait 2", "tap Menu/ChallengePane/Pickers/Challenge1");
			Assert.Contains("Challenge 1 is locked", log);
			log = game.Run("tap Menu/ChallengePane/Pickers/Challenge0", "wait 4", "tap Menu/NationPickPane/Pages/Nation0", "wait 2");
			Assert.Contains("[Engine] Loaded scene Stadium03", log);
			Assert.Equal(MatchInfo.GameMode.ChallengeSP, Global.matchInfo.gameMode);
			Assert.Equal(new[] { 0, 0, 2 }, new[] { Global.matchInfo.player.num, Global.matchInfo.challengeNum, Global.matchInfo.stadiumNum });
		}
		using (Game game = new Game())
		{
			// This tutorial run puts nation 0 against nation 1 on stadium 0.
			string log = game.Run("wait 2", "tap Menu/MainPane/CornerButtons/TutorialButton", "tap Menu/Windows/TutorialPrompt/YesButton", "wait 1");
			Assert.Contains("[Engine] Loaded scene Stadium01", log);
			Assert.Equal(MatchInfo.GameMode.Tutorial, Global.matchInfo.gameMode);
			Assert.Equal(new[] { 0, 1, 0 }, new[] { Global.matchInfo.player.num, Global.matchInfo.opponent.num, Global.matchInfo.stadiumNum });
		}
	}
}
