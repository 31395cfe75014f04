/*
 * Builds the whole main-menu scene in code: the camera, the MMControl root, overlays, audio, the
 * WindowManager, every menu pane, and the options, credits, shop, unlock, achievements and prompt
 * windows. Local functions capture mm, root, t and options, so helpers such as MM, Pane and Back
 * bind new objects to the menu control or to a given pane. Panes start inactive and are gathered
 * into mm.panes. Windows sit under the WindowManager, are stored in its fields, then hidden. Order
 * matters where objects are shared: cupPrefabs comes before MainPane and ChampWonPane, and the
 * nation pages come before UnlockWindow.
 */
using UnityEngine;

public static class MenuLayout
{
	/// <summary>
	/// These counts size the arrays below. NationsPerPage sets how many NationPicker buttons exist.
	/// NationPages sets only how many page indicator quads are built.
	/// </summary>
	const int Trophies = 12;
	const int NationsPerPage = 12;
	const int NationPages = 6;
	const int Stadiums = 4;

	public static void Build()
	{
		Layout.Add<Camera>("Main Camera", null);
		MMControl mm = Layout.Add<MMControl>("Menu", null);
		Transform root = mm.transform;

		// The local shorthands below capture mm and root, so their results always belong to this
		// menu.
		GameObject Quad(string name, Transform parent) => Layout.Quad(name, parent);
		Renderer Rend(string name, Transform parent) => Quad(name, parent).GetComponent<Renderer>();
		GameObject Group(string name, Transform parent) => Layout.Obj(name, parent);
		// MM buttons target the MMControl itself, while Act buttons target whichever component is
		// passed.
		GameObject MM(string name, Transform parent, string method)
		{
			MMButton button = Layout.Button<MMButton>(name, parent);
			button.control = mm;
			button.methodToCall = method;
			return button.gameObject;
		}
		// Every pane is parented under root, linked to mm and deactivated as soon as it is
		// created.
		T Pane<T>(string name) where T : MMPane
		{
			T pane = Layout.Add<T>(name, root);
			pane.control = mm;
			pane.gameObject.SetActive(false);
			return pane;
		}
		// Back and Next call PreviousAction and NextAction on the pane they are given.
		GameObject Back(MMPane pane) => Layout.Act("BackButton", pane.transform, pane, "PreviousAction");
		GameObject Next(MMPane pane) => Layout.Act("NextButton", pane.transform, pane, "NextAction");
		// Builds materials named by suffixing the index. For example, Mats("StadiumPreview", 4)
		// gives StadiumPreview0 through StadiumPreview3.
		Material[] Mats(string name, int count)
		{
			Material[] mats = new Material[count];
			for (int i = 0; i < count; i++)
				mats[i] = Layout.Mat(name + i);
			return mats;
		}
		NationPickIndicator Indicator(string name, Transform parent) => Quad(name, parent).AddComponent<NationPickIndicator>();
		// A cup is a quad carrying Cup with its number and a child Sign quad.
		Cup MakeCup(string name, Transform parent, int num)
		{
			Cup cup = Quad(name, parent).AddComponent<Cup>();
			cup.cupNum = num;
			cup.sign = Quad("Sign", cup.transform);
			return cup;
		}

		mm.fader = Quad("Fader", root);
		mm.fader.AddComponent<BoxCollider>();
		mm.faderLoadingText = Layout.Hidden(Layout.Text("FaderLoadingText", root, "Loading..."));
		mm.challengePopup = Group("ChallengePopup", root);
		mm.challengeNameMesh = Layout.Label("ChallengeName", mm.challengePopup.transform);
		MM("AcceptButton", mm.challengePopup.transform, "MPChallengeAccept");
		MM("RejectButton", mm.challengePopup.transform, "MPChallengeReject");
		Layout.Hidden(mm.challengePopup);
		mm.alreadyPickedOverlay = Layout.Hidden(Layout.Text("AlreadyPickedOverlay", root, "Already picked"));
		// This overlay is hidden only after its OK button is attached, and the inactive parent
		// keeps that button hidden too.
		mm.connectionUnavailableOverlay = Layout.Text("ConnectionUnavailableOverlay", root, "Connection unavailable");
		MM("OkButton", mm.connectionUnavailableOverlay.transform, "HideConnectionUnavailable");
		Layout.Hidden(mm.connectionUnavailableOverlay);
		mm.opponentPausedOverlay = Layout.Hidden(Layout.Text("OpponentPausedOverlay", root, "Opponent paused"));

		MMAudio audio = Layout.Add<MMAudio>("Audio", root);
		// Three background-music sources are created as children of the audio object.
		audio.bgms = new AudioSource[3];
		for (int i = 0; i < audio.bgms.Length; i++)
			audio.bgms[i] = Layout.Add<AudioSource>("Bgm" + i, audio.transform);

		WindowManager wm = Layout.Add<WindowManager>("Windows", root);
		Transform w = wm.transform;
		// The WindowManager and the MMControl point at each other.
		wm.control = mm;
		mm.windowManager = wm;

		// Twelve parentless cups become assets. The same array object is later given to both
		// main.trophies and won.cups.
		GameObject[] cupPrefabs = new GameObject[Trophies];
		for (int i = 0; i < Trophies; i++)
			cupPrefabs[i] = Engine.MakeAsset(MakeCup("Cup" + i, null, i).gameObject);

		MainPane main = Pane<MainPane>("MainPane");
		Transform t = main.transform;
		main.title = Layout.Text("Title", t, "Penalty");
		main.blueStripe = Quad("BlueStripe", t);
		main.blackStripe = Quad("BlackStripe", t);
		main.singleButton = Layout.Act("SingleButton", t, main, "SingleAction");
		main.multiButton = Layout.Act("MultiButton", t, main, "MultiAction");
		main.leaderboardButton = Layout.Act("LeaderboardButton", t, main, "LeaderboardAction");
		main.shopButton = Layout.Act("ShopButton", t, main, "ShopAction");
		main.singleSubmenu = Group("SingleSubmenu", t);
		Transform sub = main.singleSubmenu.transform;
		main.challenges = Layout.Act("ChallengesButton", sub, main, "ChallengeAction");
		main.championship = Layout.Act("ChampionshipButton", sub, main, "ChampAction");
		main.shop = Layout.Act("ShopButton", sub, main, "ShopAction");
		main.training = Layout.Act("TrainingButton", sub, main, "TrainingAction");
		Layout.Act("BackButton", sub, main, "BackFromSingleAction");
		// The single-player submenu is built fully, including its back button, and then
		// deactivated.
		Layout.Hidden(main.singleSubmenu);
		main.mainModel = Quad("MainModel", t);
		main.cornerButtons = Group("CornerButtons", t);
		Transform corner = main.cornerButtons.transform;
		Layout.Act("TrophiesButton", corner, main, "TrophyAction");
		// Most corner buttons call methods on the WindowManager. Only the trophies button targets
		// MainPane.
		Layout.Act("OptionsButton", corner, wm, "ShowOptions");
		Layout.Act("CreditsButton", corner, wm, "ShowCredits");
		Layout.Act("AchievementsButton", corner, wm, "ShowAchievements");
		Layout.Act("TutorialButton", corner, wm, "ShowTutorialPrompt");
		Layout.Act("GreeButton", corner, wm, "ShowGreePrompt");
		Layout.Act("FeedbackButton", corner, wm, "Feedback");
		// The Cheats component gets a collider but no control or method here.
		Layout.Button<Cheats>("Cheats", corner);
		main.trophy = Group("Trophy", t);
		main.trophies = cupPrefabs;

		NationPickPane nation = Pane<NationPickPane>("NationPickPane");
		// t is reassigned for each pane, and later calls use whichever pane t currently holds.
		t = nation.transform;
		nation.whiteFrame = Quad("WhiteFrame", t);
		nation.barUp = Quad("BarUp", t);
		nation.wholeFrameBG = Quad("FrameBG", t);
		nation.barDown = Quad("BarDown", t);
		nation.backCS = Back(nation);
		nation.nextButton = Next(nation);
		nation.chooseCountryLabel = Layout.Text("ChooseCountryLabel", t, "Choose your country");
		nation.poweredBy = Quad("PoweredBy", t);
		nation.model = Quad("Model", t);
		nation.uniformRenderer = Rend("Uniform", nation.model.transform);
		nation.nationName = Layout.Label("NationName", t);
		// The pages component and NationPickPane reference each other.
		NationPickPages pages = Layout.Add<NationPickPages>("Pages", t);
		pages.control = nation;
		nation.nationPages = pages;
		nation.pageIndicators = Group("PageIndicators", t);
		pages.pageDisplayIndicators = new Transform[NationPages];
		for (int i = 0; i < NationPages; i++)
			pages.pageDisplayIndicators[i] = Quad("Page" + i, nation.pageIndicators.transform).transform;
		pages.nationPicks = new NationPicker[NationsPerPage];
		// Padlocks live in their own group, and padlock i is stored on picker i.
		Transform padlocks = Group("Padlocks", pages.transform).transform;
		for (int i = 0; i < NationsPerPage; i++)
		{
			NationPicker picker = Layout.Button<NationPicker>("Nation" + i, pages.transform);
			picker.control = pages;
			// nationNum is the picker's slot index, from 0 to 11.
			picker.nationNum = i;
			picker.padlock = Quad("Padlock" + i, padlocks);
			pages.nationPicks[i] = picker;
		}
		pages.playerNationIndicator = Indicator("PlayerIndicator", pages.transform);
		pages.opponentNationIndicator = Indicator("OpponentIndicator", pages.transform);
		// The swipe surface gets only a collider and a control reference to the pages.
		Layout.Button<NationPickSwiper>("Swiper", pages.transform).control = pages;
		nation.pickingPagesArrowGroup = Group("Arrows", t);
		Layout.Act("PageUpButton", nation.pickingPagesArrowGroup.transform, nation, "PageUp");
		Layout.Act("PageDownButton", nation.pickingPagesArrowGroup.transform, nation, "PageDown");
		NationPickUniformVariantPicker uniform = Layout.Add<NationPickUniformVariantPicker>("UniformPicker", t);
		uniform.control = nation;
		uniform.home = Quad("Home", uniform.transform).transform;
		uniform.away = Quad("Away", uniform.transform).transform;
		uniform.switcher = Layout.Act("Switcher", uniform.transform, uniform, "SwitchAction").transform;
		nation.uniformVariantPicker = uniform;
		BetsController bets = Layout.Add<BetsController>("Bets", t);
		bets.control = nation;
		bets.button = Layout.Act("BetsButton", bets.transform, bets, "Show");
		bets.background = Quad("Background", bets.transform);
		Transform bg = bets.background.transform;
		bets.maxValue = Layout.Label("MaxValue", bg);
		bets.currentValue = Layout.Label("CurrentValue", bg, "0");
		BetsSlider slider = Layout.Button<BetsSlider>("Slider", bg);
		slider.currentValue = bets.currentValue;
		// The fade-in list includes the OK button, which is created inline here.
		bets.fadeIn = new GameObject[] { bets.maxValue.gameObject, bets.currentValue.gameObject, slider.gameObject, Layout.Act("OkButton", bg, bets, "BetChoosen") };
		// The bet background is hidden only after its labels, slider and button are attached.
		Layout.Hidden(bets.background);
		bets.betsChallenge = Layout.Text("BetsChallenge", bets.transform, "Bet challenge");
		Layout.Act("AcceptButton", bets.betsChallenge.transform, bets, "ChallengeAccepted");
		Layout.Act("RejectButton", bets.betsChallenge.transform, bets, "ChallengeRejected");
		Layout.Hidden(bets.betsChallenge);
		nation.betsController = bets;

		StadiumPickPane stadium = Pane<StadiumPickPane>("StadiumPickPane");
		t = stadium.transform;
		stadium.stadiums = new StadiumPickBall[Stadiums];
		for (int i = 0; i < Stadiums; i++)
		{
			StadiumPickBall ball = Layout.Button<StadiumPickBall>("Stadium" + i, t);
			ball.control = stadium;
			// Each stadium ball knows its index, spins about the y axis and has its own padlock
			// quad.
			ball.stadiumNum = i;
			ball.rotSpeed = new Vector3(0, 1, 0);
			ball.padlock = Quad("Padlock" + i, t);
			stadium.stadiums[i] = ball;
		}
		stadium.backSS = Back(stadium);
		stadium.nextSS = Next(stadium);
		stadium.stadiumLabel = Layout.Text("StadiumLabel", t, "Choose stadium");
		stadium.stadiumBGFrame = Quad("FrameBG", t);
		stadium.barsSS = Quad("Bars", t);
		stadium.whiteFrameSS = Quad("WhiteFrame", t);
		stadium.previewPane = Quad("Preview", t);
		// There is one preview material per stadium ball, indexed the same way.
		stadium.previewMats = Mats("StadiumPreview", Stadiums);
		stadium.poweredBy = Quad("PoweredBy", t);

		ChampGroupPane group = Pane<ChampGroupPane>("ChampGroupPane");
		t = group.transform;
		// The returned back button is not stored in any field on this pane.
		Back(group);
		group.nextGP = Next(group);
		group.groupBarUp = Quad("BarUp", t);
		group.groupBG = Quad("GroupBG", t);
		group.groupBarDown = Quad("BarDown", t);
		group.groupLabels = Layout.Text("Labels", t, "Team  P  W  L  +/-");
		group.title = Layout.Text("Title", t, "Group");
		// Builds four team rows, each with labels for name, played, wins, losses and point
		// difference, plus an underlay renderer.
		group.groupBars = new ChampGroup[4];
		for (int i = 0; i < group.groupBars.Length; i++)
		{
			ChampGroup bar = Layout.Add<ChampGroup>("Team" + i, t);
			Transform b = bar.transform;
			bar.teamName = Layout.Label("Name", b);
			bar.played = Layout.Label("Played", b);
			bar.wins = Layout.Label("Wins", b);
			bar.losses = Layout.Label("Losses", b);
			bar.pointDiff = Layout.Label("PointDiff", b);
			bar.underlay = Rend("Underlay", b);
			group.groupBars[i] = bar;
		}

		ChampLadderPane ladder = Pane<ChampLadderPane>("ChampLadderPane");
		t = ladder.transform;
		ladder.backLD = Back(ladder);
		ladder.nextLD = Next(ladder);
		ladder.ladderBarUp = Quad("BarUp", t);
		ladder.ladderFinals = Layout.Text("Finals", t, "Finals");
		ladder.ladderBG = Quad("LadderBG", t);
		ladder.ladderBarDown = Quad("BarDown", t);
		ladder.ladders = new GameObject[22];
		for (int i = 0; i < ladder.ladders.Length; i++)
			ladder.ladders[i] = Quad("Ladder" + i, t);
		ladder.flags = new Renderer[15];
		for (int i = 0; i < ladder.flags.Length; i++)
			ladder.flags[i] = Rend("Flag" + i, t);
		ladder.indicator = Indicator("Indicator", t);

		ChampLoadPane load = Pane<ChampLoadPane>("ChampLoadPane");
		t = load.transform;
		load.nationFlagRenderer = Rend("NationFlag", t);
		load.nationName = Layout.Label("NationName", t);
		load.prompt = Layout.Text("Prompt", t, "Continue the championship?");
		Layout.Act("LoadButton", load.prompt.transform, load, "LoadAction");
		Layout.Act("NewButton", load.prompt.transform, load, "NewAction");
		load.backButton = Back(load);

		ChampWonPane won = Pane<ChampWonPane>("ChampWonPane");
		t = won.transform;
		won.cups = cupPrefabs;
		won.bg = Quad("Background", t);
		// Hidden returns the GameObject, so .transform is taken after deactivation.
		won.winnerNationBall = Layout.Hidden(Quad("WinnerNationBall", t)).transform;
		won.player = Layout.Hidden(Quad("Player", t));
		won.winnerUniform = Layout.Mat("WinnerUniform");
		won.texts = Layout.Hidden(Layout.Text("Texts", t, "Champion!"));
		won.back = Back(won);

		ChampEliminatedPane eliminated = Pane<ChampEliminatedPane>("ChampEliminatedPane");
		Layout.Text("Text", eliminated.transform, "Eliminated");
		Back(eliminated);

		ChampPane room = Pane<ChampPane>("ChampPane");
		t = room.transform;
		room.back = Back(room);
		room.next = Quad("Next", t);
		// The trophy-room camera is created and then deactivated.
		room.cam = Layout.Add<Camera>("TrophyCamera", t);
		Layout.Hidden(room.cam.gameObject);
		room.trophySwipe = Layout.Button<TrophySwipe>("TrophySwipe", t);
		room.trophySwipe.row = Group("Cups", t).transform;
		room.cups = new Cup[Trophies];
		for (int i = 0; i < Trophies; i++)
		{
			// These cups are separate scene instances laid out in a row, not the cupPrefabs
			// assets. Cup i sits at x = i * cupSpacing; with a spacing of 2, cup 3 lands at x = 6.
			room.cups[i] = MakeCup("Cup" + i, room.trophySwipe.row, i);
			room.cups[i].transform.localPosition = new Vector3(i * room.trophySwipe.cupSpacing, 0, 0);
		}

		MPWaitingPane waiting = Pane<MPWaitingPane>("MPWaitingPane");
		t = waiting.transform;
		waiting.waitingGroup = Layout.Text("Waiting", t, "Waiting for opponent");
		Layout.Act("CancelButton", waiting.waitingGroup.transform, waiting, "CancelConnectionAction");
		waiting.rejectedText = Layout.Text("RejectedText", t, "Rejected");
		waiting.acceptedText = Layout.Text("AcceptedText", t, "Accepted");

		MPModePickPane modePick = Pane<MPModePickPane>("MPModePickPane");
		t = modePick.transform;
		modePick.penaltyPane = Layout.Act("PenaltyButton", t, modePick, "PenaltyAction");
		// The time-attack button calls ChallengeAction on the mode-pick pane.
		modePick.timeAttackPane = Layout.Act("TimeAttackButton", t, modePick, "ChallengeAction");
		modePick.label = Layout.Text("Label", t, "Choose mode");
		modePick.back = Back(modePick);

		MPArenaPane arena = Pane<MPArenaPane>("MPArenaPane");
		// The arena's play button goes through MM, so it calls ShowMPGameModePicker on the
		// MMControl.
		MM("PlayButton", arena.transform, "ShowMPGameModePicker");
		Layout.Act("GetArenaButton", arena.transform, arena, "GetArenaAction");
		Back(arena);

		Pane<MPOpponentPickingPane>("MPOpponentPickingPane");

		ChallengePane challenge = Pane<ChallengePane>("ChallengePane");
		t = challenge.transform;
		challenge.cam = Layout.Hidden(Layout.Add<Camera>("ChallengeCamera", t).gameObject);
		Quad("Frame", t);
		challenge.challengeSwipe = Layout.Add<ChallengeSwipe>("Cards", t);
		// The card names give the GameObject names. Each card's num is its index in this array,
		// from 0 to 2.
		string[] cards = { "ShootingTargetsB", "ShootingTargetsT", "ShootingTargetsTB" };
		challenge.challengeSwipe.challengeCards = new ChallengeCard[cards.Length];
		for (int i = 0; i < cards.Length; i++)
		{
			ChallengeCard card = Layout.Button<ChallengeCard>(cards[i], challenge.challengeSwipe.transform);
			card.pane = challenge;
			card.num = i;
			challenge.challengeSwipe.challengeCards[i] = card;
		}
		challenge.pickChallenge = Group("Pickers", t).transform;
		// Builds Global.challengesInMode pickers, each with a number label and a lock quad. Each
		// picker links back through picker.pane, and no array of them is kept here.
		for (int i = 0; i < Global.challengesInMode; i++)
		{
			SPChallengePicker picker = Layout.Button<SPChallengePicker>("Challenge" + i, challenge.pickChallenge);
			picker.pane = challenge;
			picker.number = Layout.Label("Number", picker.transform);
			picker.lockSign = Quad("Lock", picker.transform);
		}
		// Back returns the button's GameObject, and Layout.Button has already given it a
		// BoxCollider, so GetComponent<Collider> finds that collider.
		challenge.backButton = Back(challenge).GetComponent<Collider>();
		challenge.backToPanes = Layout.Act("BackToCardsButton", t, challenge, "BackToPanes").GetComponent<Collider>();

		// The panes registry lists most panes built above under named fields.
		mm.panes = new Panes
		{
			main = main,
			nationPick = nation,
			stadiumPick = stadium,
			champGroup = group,
			champLadder = ladder,
			champLoad = load,
			champWon = won,
			champEliminated = eliminated,
			mpWaiting = waiting,
			mpModePick = modePick,
			mpArena = arena,
			challengePane = challenge,
			champPane = room,
		};

		OptionsWindow options = Layout.Add<OptionsWindow>("Options", w);
		t = options.transform;
		// Box reads t when it is called, not when it is declared. It is called only while t is
		// options.transform, and t is reassigned later.
		Checkbox Box(string name, string method)
		{
			Checkbox box = Layout.Button<Checkbox>(name, t);
			box.control = options;
			box.callbackMethod = method;
			box.tickmark = Quad("Tick", box.transform);
			return box;
		}
		options.vibrationsCheckbox = Box("VibrationsCheckbox", "ToggleVibrations");
		options.autoAudioCheckbox = Box("AutoAudioCheckbox", "ToggleAutoAudio");
		VolumeSlider sound = Layout.Button<VolumeSlider>("SoundSlider", t);
		VolumeSlider music = Layout.Button<VolumeSlider>("MusicSlider", t);
		// Both sliders span x from -15 to 15. Only isMusic tells the music slider apart from the
		// sound slider.
		sound.startX = music.startX = -15;
		sound.endX = music.endX = 15;
		music.isMusic = true;
		Layout.Act("CloseButton", t, wm, "HideOptions");
		// wm.options keeps the GameObject returned by Hidden, not the OptionsWindow component.
		wm.options = Layout.Hidden(options.gameObject);

		CreditsController credits = Layout.Add<CreditsController>("Credits", w);
		credits.roller = Layout.Button<CreditsRoller>("Roller", credits.transform);
		credits.roller.endY = 100;
		Layout.Text("Text", credits.roller.transform, "Credits");
		Layout.Act("CloseButton", credits.transform, wm, "HideCredits");
		wm.credits = credits;
		Layout.Hidden(credits.gameObject);

		ShopController shop = Layout.Add<ShopController>("Shop", w);
		Layout.Text("Text", shop.transform, "Shop");
		Layout.Act("CloseButton", shop.transform, wm, "HideShop");
		wm.shop = shop;
		Layout.Hidden(shop.gameObject);

		UnlockWindow unlock = Layout.Add<UnlockWindow>("Unlock", w);
		t = unlock.transform;
		unlock.typeTM = Layout.Label("Type", t);
		unlock.priceTM = Layout.Label("Price", t);
		unlock.yesno = Group("YesNo", t);
		Layout.Act("YesButton", unlock.yesno.transform, unlock, "UnlockAction");
		Layout.Act("NoButton", unlock.yesno.transform, unlock, "CancelAction");
		unlock.notEnoughCurrency = Layout.Text("NotEnoughCurrency", t, "Not enough coins");
		Layout.Act("OkButton", unlock.notEnoughCurrency.transform, unlock, "CancelAction");
		// The unlock window reuses the nation pages built for NationPickPane.
		unlock.pickPages = pages;
		wm.unlockWindow = unlock;
		Layout.Hidden(unlock.gameObject);

		AchievementsController achievements = Layout.Add<AchievementsController>("Achievements", w);
		t = achievements.transform;
		// Loads the prefab registered under this path. The as cast gives null if the loaded object
		// is not a GameObject.
		achievements.achievementPrefab = Resources.Load("Prefabs/Achievement") as GameObject;
		achievements.penaltyIcon = Layout.Mat("PenaltyIcon");
		achievements.challengeIcon = Layout.Mat("ChallengeIcon");
		achievements.otherIcon = Layout.Mat("OtherIcon");
		achievements.menuModel = Quad("MenuModel", t);
		AchievementRoller roller = Layout.Button<AchievementRoller>("Bars", t);
		roller.control = achievements;
		achievements.bars = roller.transform;
		GameObject penaltyBG = Quad("PenaltyBG", t);
		GameObject challengeBG = Quad("ChallengeBG", t);
		TypeOfAchievement[] types = { TypeOfAchievement.Penalty, TypeOfAchievement.Challenge, TypeOfAchievement.Other };
		achievements.icons = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			// Button names come from the enum values, for example "PenaltyButton".
			AchievementButton button = Layout.Button<AchievementButton>(types[i] + "Button", t);
			button.control = achievements;
			button.type = types[i];
			// All three achievement buttons share the same two background quads.
			button.penaltyBG = penaltyBG;
			button.challengeBG = challengeBG;
			achievements.icons[i] = button.gameObject;
		}
		// Index 0 closes the window through the WindowManager. Index 1 returns to the list by
		// calling ShowAchievements on the controller.
		achievements.backButtons = new GameObject[] { Layout.Act("CloseButton", t, wm, "HideAchievements"), Layout.Act("BackButton", t, achievements, "ShowAchievements") };
		wm.achievements = achievements;
		Layout.Hidden(achievements.gameObject);

		// The prompts are plain text objects under the window root. Their yes buttons go through
		// MM to the MMControl, while the quit prompt's no button calls the WindowManager.
		wm.tutorialPrompt = Layout.Text("TutorialPrompt", w, "Play the tutorial?");
		MM("YesButton", wm.tutorialPrompt.transform, "AcceptTutorialPrompt");
		MM("NoButton", wm.tutorialPrompt.transform, "RejectTutorialPrompt");
		Layout.Hidden(wm.tutorialPrompt);
		wm.quitPrompt = Layout.Text("QuitPrompt", w, "Quit the game?");
		MM("YesButton", wm.quitPrompt.transform, "QuitGame");
		Layout.Act("NoButton", wm.quitPrompt.transform, wm, "HideQuitPrompt");
		Layout.Hidden(wm.quitPrompt);
		wm.greeLoginPrompt = Layout.Text("GreePrompt", w, "Log in?");
		MM("YesButton", wm.greeLoginPrompt.transform, "AcceptGree");
		MM("NoButton", wm.greeLoginPrompt.transform, "RejectGree");
		Layout.Hidden(wm.greeLoginPrompt);
	}
}
