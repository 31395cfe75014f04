/*
 * Holds game-wide static state: the nation list, the current match and championship, multiplayer
 * bet flags and values, and unlock progress. Currency and lastPlayedNationNum are not cached. Each
 * get reads PlayerPrefs, and each set writes and saves at once. Setting Currency also raises
 * CurrencyChangedEvent. Init fills nations and reloads the unlock counters, so it has to run
 * before other code reads nations.
 */
using System;
using UnityEngine;

public static class Global {
	const string CURRENCY = "Currency";
	const string UNLOCKED_TROPHY = "UnlockedTrophy";
	const string UNLOCKED_CHALLENGE = "unlockedChallenge";

	public const int challengesInMode = 11;

	public static Nationality[] nations;
	public static MatchInfo matchInfo;
	public static ChampionshipInfo championship;

	public static bool hasAcceptedMultiplayer;
	public static bool isBetAccepted;
	public static int myBetValue;
	public static int opponentBetValue;

	public static int unlockedTrophy;
	public static int unlockedChallenge;

	public static event Action CurrencyChangedEvent;

	public static int Currency {
		// Reads 0 when no currency has been stored yet.
		get { return PlayerPrefs.GetInt(CURRENCY, 0); }
		set {
			PlayerPrefs.SetInt(CURRENCY, value);
			PlayerPrefs.Save();
			Debug.Log("[Global] Currency: " + value);
			// The null check skips raising the event when nothing has subscribed, which would
			// otherwise throw a NullReferenceException.
			if (CurrencyChangedEvent != null) {
				CurrencyChangedEvent();
			}
		}
	}

	public static int lastPlayedNationNum {
		// Reads -1 when nothing is saved, so that case can be told apart from nation index 0.
		get { return PlayerPrefs.GetInt(PrefsConstants.LAST_PLAYED_NATION, -1); }
		set {
			PlayerPrefs.SetInt(PrefsConstants.LAST_PLAYED_NATION, value);
			PlayerPrefs.Save();
		}
	}

	public static void Init() {
		// The nation array is loaded only on the first Init. Later calls keep the same array but
		// still reload both unlock counters from prefs.
		if (nations == null) {
			nations = Nations.GetNations();
		}
		unlockedTrophy = PlayerPrefs.GetInt(UNLOCKED_TROPHY, -1);
		unlockedChallenge = PlayerPrefs.GetInt(UNLOCKED_CHALLENGE, 0);
		Debug.Log("[Global] Init: " + nations.Length + " nations, trophy " + unlockedTrophy + ", challenge " + unlockedChallenge + ", coins " + Currency);
	}

	public static ChampionshipInfo NewChampionship(int playerNationNum) {
		// Replaces any championship already held in the static field.
		championship = ChampionshipInfo.CreateNew(playerNationNum);
		Debug.Log("[Global] New championship as " + championship.playerNation.shortName + ", group " + championship.groupName);
		return championship;
	}

	public static void LoadChampionship() {
		championship = ChampionshipInfo.CreateAndLoad();
		Debug.Log("[Global] Championship loaded as " + championship.playerNation.shortName + ", phase " + championship.phase);
	}
}
