/*
 * Runs a single-player championship: a four-team group stage, then an eight-team knockout ladder
 * of quarter-finals, semi-finals and a final. CreateNew or CreateAndLoad builds an instance. Each
 * finished match is then reported to AdvancePhase, which updates the standings or ladders,
 * simulates the other teams' results at random and saves the whole state to PlayerPrefs. Opponents
 * are drawn without replacement from currentNations, a pool of every nation except the player.
 * After a knockout loss, later phases keep running with the team that beat the player in the
 * player's ladder slot.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class ChampionshipInfo {
	public enum ChampionshipPhase {
		GroupStage,
		Quarter,
		Semi,
		Final,
		Finished,
		Failed
	}
	public Nationality[] groupMembers;

	public Nationality[] quarter;
	public Nationality[] semi;
	public Nationality[] final;

	public Nationality playerNation;
	public Nationality currentOpponent;
	public Nationality groupWinner;
	public Nationality champWinner;
	/// <summary>
	/// In the group stage this is the index into groupTeams of the player's current opponent (1 to
	/// 3). It is reset to 1 when the ladder starts, and AdvanceRound increments it.
	/// </summary>
	public int currentRound = 1;
	public int currentPlayerScore;
	public int currentOpponentScore;

	public ChampGroupTeam[] groupTeams;
	public string groupName;
	/// <summary>
	/// AdvanceRound sets this to 1 when the player wins a knockout match, and it is cleared after
	/// each knockout phase. A value of 0 at that check means the player lost.
	/// </summary>
	public int roundsWon = 0;

	/// <summary>
	/// Holds Nationality objects, which GetRandomNation casts back.
	/// </summary>
	public ArrayList currentNations;

	/// <summary>
	/// The player's slot in the current ladder array: 0–7 in quarter, halved to 0–3 for semi and
	/// 0–1 for final. Slots 2k and 2k+1 play each other.
	/// </summary>
	public int playerLadderPos;
	public bool eliminated;
	public bool hasJustFinished;
	public ChampionshipPhase phase;



	public ChampionshipInfo() {
		// Starts with every nation. SetPlayerNation and each draw remove entries from this copy.
		currentNations = new ArrayList(Global.nations);

		groupMembers = new Nationality[4];
		groupTeams   = new ChampGroupTeam[4];
		quarter = new Nationality[8];
		semi    = new Nationality[4];
		final   = new Nationality[2];
	}

	/// <summary>
	/// Order matters: the player must leave the pool before StartGroup draws opponents. The fresh
	/// state is saved at once, so CanLoad finds it.
	/// </summary>
	public static ChampionshipInfo CreateNew(int playerNationNum) {
		ChampionshipInfo championship = new ChampionshipInfo();
		championship.SetPlayerNation(playerNationNum);
		championship.StartGroup();
		championship.Save();
		return championship;
	}

	public static ChampionshipInfo CreateAndLoad() {
		ChampionshipInfo championship = new ChampionshipInfo();
		championship.Load();
		return championship;
	}

	public static bool CanLoad() {
		return PlayerPrefs.GetInt(PrefsConstants.CHAMP_SAVED) == 1;
	}

	public void SetPlayerNation(int num) {
		playerNation = Global.nations[num];
		currentNations.Remove(playerNation);
	}

	public void AdvancePhase() {
		// Reports a 0–0 result, which every phase treats as a player loss.
		AdvancePhase(0, 0);
	}

	// returns true if player won championship
	public bool AdvancePhase(int playerScore, int opponentScore) {		
		// Records the match just played and moves the championship forward one step. The new state
		// is saved before returning.
		hasJustFinished = true;
		bool champWon = false;
		switch (phase) {
			case ChampionshipPhase.GroupStage:
				// Slot 0 always holds the player (see StartGroup), and currentRound names the
				// opponent just faced.
				ChampGroupTeam player = groupTeams[0];
				ChampGroupTeam opponent = groupTeams[currentRound];
				// A draw or a loss (diff <= 0) counts as an opponent win. Subtracting the negative
				// diff adds the margin, e.g. 2–4 gives the opponent +2.
				int diff = playerScore - opponentScore;
				if (diff > 0) {
					player.pointDiff += diff;
					player.Won();
					opponent.Lost();
				}
				else {
					opponent.pointDiff -= diff;
					player.Lost();
					opponent.Won();
				}
				// After the third match the last unplayed pair, 1 vs 3, is simulated with a
				// winning margin of 0–4. The standings then decide who advances.
				if (currentRound == 3) {
					phase = ChampionshipPhase.Quarter;
					if (UnityEngine.Random.Range(0, 2) == 1) {
						groupTeams[1].Won();
						groupTeams[1].pointDiff += UnityEngine.Random.Range(0, 5);
						groupTeams[3].Lost();
					}
					else {
						groupTeams[3].Won();
						groupTeams[3].pointDiff += UnityEngine.Random.Range(0, 5);
						groupTeams[1].Lost();
					}
					AdvanceFromGroup();
					currentRound = 1;
				}
				else {
					// Moves to the next opponent, then simulates the pair the player is not in: 1
					// vs 2 after round 1 and 2 vs 3 after round 2, each with a margin of 0–3. With
					// the final 1 vs 3, each group team plays three games.
					currentOpponent = groupTeams[++currentRound].nation;
					switch (currentRound) {
						case 2:
							if (UnityEngine.Random.Range(0, 2) == 1) {
								groupTeams[1].Won();
								groupTeams[1].pointDiff += UnityEngine.Random.Range(0, 4);
								groupTeams[2].Lost();
							}
							else {
								groupTeams[2].Won();
								groupTeams[2].pointDiff += UnityEngine.Random.Range(0, 4);
								groupTeams[1].Lost();
							}
							break;
						case 3:
							if (UnityEngine.Random.Range(0, 2) == 1) {
								groupTeams[2].Won();
								groupTeams[2].pointDiff += UnityEngine.Random.Range(0, 4);
								groupTeams[3].Lost();
							}
							else {
								groupTeams[3].Won();
								groupTeams[3].pointDiff += UnityEngine.Random.Range(0, 4);
								groupTeams[2].Lost();
							}
							break;
					}
				}
				break;
			case ChampionshipPhase.Quarter:
				// Each knockout phase is a single match, so roundsWon ends at 1 for a win and at 0
				// for a loss, which sets eliminated. Nothing here clears the flag, so later phases
				// keep simulating without the player.
				AdvanceRound(playerScore > opponentScore);
				if (roundsWon < 1) {
					eliminated = true;
				}
				phase = ChampionshipPhase.Semi;
				BuildSemiLadder();
				roundsWon = 0;
				break;
			case ChampionshipPhase.Semi:
				AdvanceRound(playerScore > opponentScore);
				if (roundsWon < 1) {
					eliminated = true;
				}
				phase = ChampionshipPhase.Final;
				BuildFinalLadder();
				roundsWon = 0;
				break;
			case ChampionshipPhase.Final:
				AdvanceRound(playerScore > opponentScore);
				if (roundsWon < 1) {
					eliminated = true;
				}
				else {
					champWon = true;
					champWinner = playerNation;
					// The trophy counter defaults to -1 and grows by one per championship won,
					// stopping at 11. MatchInfo.NewChampMatch reads the global copy to choose the
					// stadium.
					int unlockedTrophy = PlayerPrefs.GetInt("UnlockedTrophy", -1);
					if (unlockedTrophy < 11) {
						unlockedTrophy++;
						Global.unlockedTrophy = unlockedTrophy;
						PlayerPrefs.SetInt("UnlockedTrophy", unlockedTrophy);
					}
				}
				phase = ChampionshipPhase.Finished;
				break;
			case ChampionshipPhase.Finished:
				break;
		}
		Save();
		return champWon;
	}

	public void AdvanceRound(bool won) {
		currentRound++;
		if (won) {
			roundsWon++;
		}
	}

	public void Fail() {
		phase = ChampionshipPhase.Failed;
	}

	/// <summary>
	/// Writes the whole state to PlayerPrefs. CurrentNations is a list of nation numbers joined by
	/// 'a', and its layout depends on the phase. The group stage writes the four group nations. The
	/// quarter phase writes those four plus the eight quarter slots. Later phases write 8 quarter
	/// entries, then 4 semi entries, plus 2 final entries from the Final phase on. Load reads the
	/// list back with the same offsets.
	/// </summary>
	public void Save() {
		PlayerPrefs.SetInt(PrefsConstants.CHAMP_SAVED, 1);
		PlayerPrefs.SetInt("CurrentPhase", (int)phase);
		PlayerPrefs.SetInt("PlayerLadderPos", playerLadderPos);
		PlayerPrefs.SetInt("PlayerNation", playerNation.num);
		PlayerPrefs.SetInt("RoundsWon", roundsWon);
		string stringNations = string.Empty;
		string stringGroupTeams = string.Empty;
		switch (phase) {
			case ChampionshipPhase.GroupStage:
				for (int i = 0; i < 3; i++) {
					stringNations += groupTeams[i].nation.num + "a";
					// Each team is written with its dot-separated ToString, and teams are
					// separated by 'a'.
					stringGroupTeams += groupTeams[i] + "a";
				}
				stringNations  += groupTeams[3].nation.num;
				stringGroupTeams += groupTeams[3];
				PlayerPrefs.SetString("SavedGroupTeams", stringGroupTeams);
				PlayerPrefs.SetInt("CurrentRound", currentRound);
				break;
			case ChampionshipPhase.Quarter:
				for (int i = 0; i < 4; i++) {
					stringNations += groupTeams[i].nation.num + "a";
					stringGroupTeams += groupTeams[i] + "a";
				}
				// Drops the trailing separator, so SavedGroupTeams splits into exactly four
				// records.
				stringGroupTeams = stringGroupTeams.Substring(0, stringGroupTeams.Length - 1);
				PlayerPrefs.SetString("SavedGroupTeams", stringGroupTeams);
				// Ladder slots are written only while the player is still in, and Load makes the
				// same check.
				if (!eliminated) {
					stringGroupTeams += "a";
					foreach (Nationality n in quarter) {
						stringNations += n.num + "a";
					}
				}
				break;
			case ChampionshipPhase.Semi:
				foreach (Nationality n in quarter) {
					stringNations += n.num + "a";
				}
				foreach (Nationality n in semi) {
					stringNations += n.num + "a";
				}
				break;
			case ChampionshipPhase.Final:
				foreach (Nationality n in quarter) {
					stringNations += n.num + "a";
				}
				foreach (Nationality n in semi) {
					stringNations += n.num + "a";
				}
				foreach (Nationality n in final) {
					stringNations += n.num + "a";
				}
				break;
			case ChampionshipPhase.Finished:
				foreach (Nationality n in quarter) {
					stringNations += n.num + "a";
				}
				foreach (Nationality n in semi) {
					stringNations += n.num + "a";
				}
				foreach (Nationality n in final) {
					stringNations += n.num + "a";
				}
				break;
		}
		int length = stringNations.Length;
		// Trims the separator left by the foreach loops, so splitting on 'a' yields no empty entry
		// for int.Parse.
		if (length > 0 && stringNations[length - 1] == 'a') {
			stringNations = stringNations.Substring(0, length - 1);
		}
		PlayerPrefs.SetString("CurrentNations", stringNations);

		PlayerPrefs.SetInt("Eliminated", eliminated.ToBit());
		PlayerPrefs.SetInt("CurrentRound", currentRound);
		
		PlayerPrefs.SetInt("CurrentScorePlayer", currentPlayerScore);
		PlayerPrefs.SetInt("CurrentScoreOpponent", currentOpponentScore);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Rebuilds this instance from the keys written by Save. When nothing is saved it only logs and
	/// keeps the defaults.
	/// </summary>
	public void Load() {
		if (PlayerPrefs.GetInt(PrefsConstants.CHAMP_SAVED) == 1) {
			Global.championship = new ChampionshipInfo();
			phase = (ChampionshipPhase)PlayerPrefs.GetInt("CurrentPhase");
			playerLadderPos = PlayerPrefs.GetInt("PlayerLadderPos");
			playerNation = Global.nations[PlayerPrefs.GetInt("PlayerNation")];
			roundsWon = PlayerPrefs.GetInt("RoundsWon", 0);
			eliminated = PlayerPrefs.GetInt("Eliminated", 0) == 1;
			// Parses the nation list once, and each phase below reads its slice by fixed offset.
			// Quarter slots start at 4 in the quarter phase and at 0 later, semi slots at 8 and
			// final slots at 12.
			Nationality[] nations = Array.ConvertAll(PlayerPrefs.GetString("CurrentNations").Split('a'), delegate (string s) {
				return Global.nations[int.Parse(s)];
			});
			currentRound = PlayerPrefs.GetInt("CurrentRound");
			switch (phase) {
				case ChampionshipPhase.GroupStage:
					// If the key is missing, the default string yields four empty records of
					// nation 0.
					groupTeams = Array.ConvertAll
										(PlayerPrefs.GetString("SavedGroupTeams", "0.0.0.0.0.0a0.0.0.0.0.0a0.0.0.0.0.0a0.0.0.0.0.0").Split('a'), 
										 delegate (string s) {
											return new ChampGroupTeam(s);
										});
					// Removes the group members from the pool so later draws do not repeat them.
					for (int i = 0; i < 4; i++) {
						currentNations.Remove(groupTeams[i].nation);
					}
					currentOpponent = groupTeams[currentRound].nation;
					break;
				case ChampionshipPhase.Quarter:
					groupTeams = Array.ConvertAll
										(PlayerPrefs.GetString("SavedGroupTeams", "0.0.0.0.0.0a0.0.0.0.0.0a0.0.0.0.0.0a0.0.0.0.0.0").Split('a'), 
										 delegate (string s) {
											return new ChampGroupTeam(s);
										});
					for (int i = 0; i < 4; i++) {
						currentNations.Remove(groupTeams[i].nation);
					}
					if (!eliminated) {
						for (int i = 0; i < 8; i++) {
							quarter[i] = nations[i + 4];
						}
					}
					// The opponent holds the paired slot: an odd position pairs with the slot
					// below it and an even one with the slot above, e.g. 5 pairs with 4 and 2 with
					// 3.
					currentOpponent = quarter[playerLadderPos % 2 == 1 ? playerLadderPos - 1 : playerLadderPos + 1];
					break;
				case ChampionshipPhase.Semi:
					for (int i = 0; i < 8; i++) {
						quarter[i] = nations[i];
					}
					for (int i = 0; i < 4; i++) {
						semi[i] = nations[i + 8];
					}
					currentOpponent = semi[playerLadderPos % 2 == 1 ? playerLadderPos - 1 : playerLadderPos + 1];
					break;
				case ChampionshipPhase.Final:
					for (int i = 0; i < 8; i++) {
						quarter[i] = nations[i];
					}
					for (int i = 0; i < 4; i++) {
						semi[i] = nations[i + 8];
					}
					for (int i = 0; i < 2; i++) {
						final[i] = nations[i + 12];
					}
					currentOpponent = playerLadderPos == 0 ? final[1] : final[0];
					break;
				case ChampionshipPhase.Finished:
					for (int i = 0; i < 8; i++) {
						quarter[i] = nations[i];
					}
					for (int i = 0; i < 4; i++) {
						semi[i] = nations[i + 8];
					}
					for (int i = 0; i < 2; i++) {
						final[i] = nations[i + 12];
					}
					// A player who lost the final still holds slot playerLadderPos, so the
					// champion is in the other slot; 1 - pos flips 0 and 1.
					champWinner = final[eliminated ? 1 - playerLadderPos : playerLadderPos];
					break;
			}
			currentPlayerScore = PlayerPrefs.GetInt("CurrentScorePlayer");
			currentOpponentScore = PlayerPrefs.GetInt("CurrentScoreOpponent");
		}
		else {
			Debug.Log("No data saved");
		}
	}

	/// <summary>
	/// Makes CanLoad return false. The other keys stay until the next Save overwrites them.
	/// </summary>
	public static void Clear() {
		PlayerPrefs.DeleteKey("CurrentPhase");
		PlayerPrefs.SetInt(PrefsConstants.CHAMP_SAVED, 0);
	}

	/// <summary>
	/// Picks and removes a random entry, so no nation is drawn twice in one championship. A
	/// championship draws nine times: three for the group and six for the ladder. An empty pool
	/// makes the ArrayList indexer throw.
	/// </summary>
	public Nationality GetRandomNation() {
		int next = UnityEngine.Random.Range(0, currentNations.Count);
		Nationality nation = (Nationality)currentNations[next];
		currentNations.Remove(nation);
		return nation;
	}

	public void StartGroup() {
		// Range(0, 4) yields 0–3, mapped to letters A–D. The letter decides ladder seeding in
		// AdvanceFromGroup.
		int groupNum = UnityEngine.Random.Range(0, 4);
		groupName = groupNum == 0 ? "A" : 
					groupNum == 1 ? "B" : 
					groupNum == 2 ? "C" : "D";
		groupTeams[0] = new ChampGroupTeam(playerNation, true);
		// The first nation drawn is also the first opponent, kept in slot 1.
		currentOpponent = GetRandomNation();
		groupTeams[1] = new ChampGroupTeam(currentOpponent, false);
		groupTeams[2] = new ChampGroupTeam(GetRandomNation(), false);
		groupTeams[3] = new ChampGroupTeam(GetRandomNation(), false);
	}

	/// <summary>
	/// Sorts the group with ChampGroupTeam.CompareTo, and the top two advance.
	/// </summary>
	public void AdvanceFromGroup() {
		int playerPlace = -1;
		int opponentPlace = 0;
		ArrayList al = new ArrayList(groupTeams);
		al.Sort();
		ChampGroupTeam[] groupPlacement = al.ToArray(typeof(ChampGroupTeam)) as ChampGroupTeam[];
		// playerPlace is 0 if the player topped the group and 1 otherwise. It only matters when
		// the player came second; the elimination check below covers the rest.
		playerPlace = groupPlacement[0].isPlayer ? 0 : 1;
		opponentPlace = 1 - playerPlace;
		// Neither of the top two is the player. The winner and runner-up are kept, and no ladder
		// is built.
		if (!groupPlacement[0].isPlayer && !groupPlacement[1].isPlayer) {
			eliminated = true;
			groupWinner = groupPlacement[0].nation;
			currentOpponent = groupPlacement[1].nation;
			Debug.Log("ELIMINATED");
		}
		else {
			// Seeding puts a group winner and a runner-up from another group in each quarter pair:
			// (0,1) is A1–B2, (2,3) C1–D2, (4,5) B1–A2 and (6,7) D1–C2.
			switch (groupName) {
				case "A":
					if (playerPlace == 0) {
						playerLadderPos = 0;
					}
					else if (opponentPlace == 0) {
						playerLadderPos = 5;
					}
					break;
				case "B":
					if (playerPlace == 0) {
						playerLadderPos = 4;
					}
					else if (opponentPlace == 0) {
						playerLadderPos = 1;
					}
					break;
				case "C":
					if (playerPlace == 0) {
						playerLadderPos = 2;
					}
					else if (opponentPlace == 0) {
						playerLadderPos = 7;
					}
					break;
				case "D":
					if (playerPlace == 0) {
						playerLadderPos = 6;
					}
					else if (opponentPlace == 0) {
						playerLadderPos = 3;
					}
					break;
			}
			// The player's first knockout opponent is the other qualifier from the player's own
			// group. StartLadder places it in the paired slot.
			currentOpponent = groupPlacement[groupPlacement[1].isPlayer ? 0 : 1].nation;
			StartLadder();
		}
	}

	/// <summary>
	/// Fills the eight quarter slots: the player and the current opponent take their pair, and the
	/// other six are drawn from the pool.
	/// </summary>
	public void StartLadder() {
		quarter[playerLadderPos] = eliminated ? groupWinner : playerNation;
		int opponentLadderPos = playerLadderPos % 2 == 1 ? playerLadderPos - 1 : playerLadderPos + 1;
		quarter[opponentLadderPos] = currentOpponent;
		Debug.Log("Player at: " + playerLadderPos);
		for (int i = 0; i < 8; i++) {
			if (i != playerLadderPos && i != opponentLadderPos) {
				quarter[i] = GetRandomNation();
			}
		}
		Debug.Log("Ladder started");
	}

	public void BuildSemiLadder() {
		// Halving maps a quarter slot to the semi slot its pair feeds, e.g. 5 → 2. When
		// eliminated, that slot goes to the team that beat the player.
		playerLadderPos /= 2;
		semi[playerLadderPos] = eliminated ? currentOpponent : playerNation;
		Debug.Log("Player at: " + playerLadderPos);
		for (int i = 0; i < 4; i++) {
			if (i != playerLadderPos) {
				// Each other semi slot takes a coin-flip winner from the quarter pair 2i and 2i+1
				// that feeds it.
				semi[i] = UnityEngine.Random.Range(0, 2) == 0 ? quarter[i * 2] : quarter[i * 2 + 1];
			}
		}
		currentOpponent = semi[playerLadderPos % 2 == 1 ? playerLadderPos - 1 : playerLadderPos + 1];
	}

	public void BuildFinalLadder() {
		// Halves again (0–3 → 0–1). The other finalist is a coin-flip winner from the opposite
		// semi pair.
		playerLadderPos /= 2;
		final[playerLadderPos] = eliminated ? currentOpponent : playerNation;
		if (playerLadderPos == 0) {
			final[1] = UnityEngine.Random.Range(0, 2) == 0 ? semi[2] : semi[3];
			currentOpponent = final[1];
		}
		else {
			final[0] = UnityEngine.Random.Range(0, 2) == 0 ? semi[0] : semi[1];
			currentOpponent = final[0];
		}
	}

	public bool ShouldShowGroupPane() {
		// True through the group stage and in the quarter phase while currentRound is still 1,
		// that is, after the group ends and before the quarter-final result is reported.
		return phase == ChampionshipPhase.GroupStage || (phase == ChampionshipPhase.Quarter && currentRound == 1);
	}

	public bool IsPlayerChampion() {
		return phase == ChampionshipPhase.Finished && champWinner == playerNation;
	}

	/// <summary>
	/// Builds the player's next championship match, which NewChampMatch also stores in
	/// Global.matchInfo.
	/// </summary>
	public MatchInfo InitNextMatch() {
		return Global.matchInfo = MatchInfo.NewChampMatch(playerNation, currentOpponent);
	}
}
