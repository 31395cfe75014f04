/*
 * Describes one penalty-shootout match that is about to happen or under way: the two nations, the
 * stadium, mode flags and running tallies. Static factories build an instance for each mode, set
 * its flags and gameMode, and store it in Global.matchInfo before returning it. StartMatch then
 * loads the stadium scene. During play, the goal counters and round feed the win checks. The
 * string helpers turn a match into share text or a six-digit code for multiplayer.
 */
using UnityEngine;

/*
 * Holds info of a match that's about to happen
 */
public class MatchInfo {
	public enum GameMode {
        PenaltySP = 0,
        PenaltyMP = 1,
        ChallengeSP = 2,
		ChallengeMP = 3,
        Training = 4,
        Tutorial = 5
    }
    public Nationality player;
    public Nationality opponent;
	public GameMode gameMode;

	/// <summary>
	/// The round number the win checks use; roundsLeft takes a shootout as five rounds.
	/// </summary>
	public int round;

    public int playerGoals;
    public int playerSaves;
    public int playerMisses;

    public int opponentGoals;
    public int opponentSaves;
    public int opponentMisses;

    public bool isTraining;
    public bool isChampionship;
    public bool isMP;
    public bool isChallenge;
    public int stadiumNum;
	public int challengeNum;

	public MatchInfo() {
		player = Global.nations[0];
		opponent = Global.nations[1];
		stadiumNum = 0;
	}

	public MatchInfo(Nationality p, Nationality o, int s, int c) {
		player = p;
		opponent = o;
		stadiumNum = s;
		challengeNum = c;
	}

	/// <summary>
	/// An out-of-range nation index falls back to 0 for the player and 1 for the opponent.
	/// </summary>
	public MatchInfo(int p, int o, int s, int c) {
		if (p < 0 || p >= Global.nations.Length) {
			p = 0;
		}
		if (o < 0 || o >= Global.nations.Length) {
			o = 1;
		}
		player = Global.nations[p];
		opponent = Global.nations[o];
		stadiumNum = s;
		challengeNum = c;
	}

	public MatchInfo(Nationality p, Nationality o) {
		player = p;
		opponent = o;
		stadiumNum = 0;
	}

	public MatchInfo(Nationality p, Nationality o, int s) {
		player = p;
		opponent = o;
		stadiumNum = s;
	}

	public MatchInfo(int p, int o) {
		if (p < 0 || p >= Global.nations.Length) {
			p = 0;
		}
		if (o < 0 || o >= Global.nations.Length) {
			o = 1;
		}
		player = Global.nations[p];
		opponent = Global.nations[o];
		stadiumNum = 0;
	}

	public MatchInfo(int p, int o, int s) {
		if (p < 0 || p >= Global.nations.Length) {
			p = 0;
		}
		if (o < 0 || o >= Global.nations.Length) {
			o = 1;
		}
		player = Global.nations[p];
		opponent = Global.nations[o];
		stadiumNum = s;
	}

	public static MatchInfo DebugMatch() {
		MatchInfo mi = new MatchInfo();
		mi.gameMode = MatchInfo.GameMode.Training;
		Global.matchInfo = mi;
		return mi;
	}

	public static MatchInfo NewMatch(Nationality n1, Nationality n2) {
		MatchInfo mi = new MatchInfo(n1, n2);
		Global.matchInfo = mi;
		return mi;
	}

	public static MatchInfo NewChampMatch(Nationality n1, Nationality n2) {
		// The stadium follows the trophy counter: below 2 gives stadium 2, 2–4 gives 3, 5–7 gives
		// 0, and 8 or more gives 1.
		int stadium = 0;
		if (Global.unlockedTrophy < 2) {
			stadium = 2;
		}
		else if (Global.unlockedTrophy < 5) {
			stadium = 3;
		}
		else if (Global.unlockedTrophy < 8) {
			stadium = 0;
		}
		else {
			stadium = 1;
		}
		MatchInfo mi = new MatchInfo(n1, n2, stadium);
		mi.isChampionship = true;
		mi.gameMode = MatchInfo.GameMode.PenaltySP;
		Global.matchInfo = mi;
		return mi;
	}

	public static MatchInfo NewTrainingMatch(int nationNum, int stadiumNum) {
		return NewTrainingMatch(Global.nations[nationNum], stadiumNum);
	}

	public static MatchInfo NewTrainingMatch(Nationality n, int stadiumNum) {
		int opponent;
		// Rerolls among nations 0–15 until the opponent differs from the player's num.
		do {
			opponent = UnityEngine.Random.Range(0, 16);
		} while (opponent == n.num);
		var info = new MatchInfo(n, Global.nations[opponent], stadiumNum);
		info.isTraining = true;
		info.gameMode = MatchInfo.GameMode.Training;
		Global.matchInfo = info;
		return info;
	}

	public static MatchInfo NewMPMatch(int n1, int n2, int stadium) {
		MatchInfo mi = new MatchInfo(n1, n2, stadium);
		mi.isMP = true;
		mi.gameMode = MatchInfo.GameMode.PenaltyMP;
		Global.matchInfo = mi;
		return mi;
	}

	public static MatchInfo NewMPMatch(Nationality n1, Nationality n2, int stadium) {
		MatchInfo mi = new MatchInfo(n1, n2, stadium);
		mi.isMP = true;
		mi.gameMode = MatchInfo.GameMode.PenaltyMP;
		Global.matchInfo = mi;
		return mi;
	}

	/// <summary>
	/// Reads a six-digit code: two digits of stadium, then two nation indices. For example,
	/// "030507" gives stadium 3, n1 = nation 5 and n2 = nation 7. ToSendableString writes the
	/// opponent before the player, so n1 here is the sender's opponent.
	/// </summary>
	public static MatchInfo NewMPMatch(string matchData) {
		int stadium = int.Parse(matchData.Substring(0,2));
		Nationality n1 = Global.nations[int.Parse(matchData.Substring(2,2))];
		Nationality n2 = Global.nations[int.Parse(matchData.Substring(4,2))];
		MatchInfo mi = new MatchInfo(n1, n2, stadium);
		mi.isMP = true;
		mi.gameMode = MatchInfo.GameMode.PenaltyMP;
		Global.matchInfo = mi;
		return mi;
	}

	/// <summary>
	/// Uses the same code layout but ignores the stadium digits; stadium 2 and challenge 34 are
	/// fixed.
	/// </summary>
	public static MatchInfo NewMpChallengeMatch(string matchData) {
		int stadiumNum = 2;
		int challengeNum = 34;
		Nationality n1 = Global.nations[int.Parse(matchData.Substring(2,2))];
		Nationality n2 = Global.nations[int.Parse(matchData.Substring(4,2))];
		MatchInfo mi = new MatchInfo(n1, n2, stadiumNum, challengeNum);
		mi.isMP = true;
		mi.isChallenge = true;
		mi.gameMode = MatchInfo.GameMode.ChallengeMP;
		Global.matchInfo = mi;
		return mi;
	}

	public static MatchInfo NewMpChallengeMatch(int n1, int n2) {
		MatchInfo mi = new MatchInfo(n1, n2, 2, 34);
		mi.isMP = true;
		mi.isChallenge = true;
		mi.gameMode = MatchInfo.GameMode.ChallengeMP;
		Global.matchInfo = mi;
		return mi;
	}

	public static MatchInfo NewChallengeMatch(int nationNum, int stadiumNum, int challengeNum) {
		int opponent;
		do {
			opponent = UnityEngine.Random.Range(0, 16);
		} while (opponent == Global.nations[nationNum].num);
		var info = new MatchInfo(Global.nations[nationNum], Global.nations[opponent], stadiumNum, challengeNum);
		info.isChallenge = true;
		info.gameMode = MatchInfo.GameMode.ChallengeSP;
		Global.matchInfo = info;
		return info;
	}

	public static MatchInfo NewTutorial() {
		var info = new MatchInfo(0, 1, 0);
		info.gameMode = MatchInfo.GameMode.Tutorial;
		Global.matchInfo = info;
		return info;
	}

	public void StartMatch() {
		// Scene names are one-based and two-digit, so stadiumNum 0 loads "Stadium01".
		Application.LoadLevel(string.Format("Stadium{0:00}", stadiumNum + 1));
	}

	public bool IsTraining() {
		return gameMode == MatchInfo.GameMode.Training;
	}

	/// <summary>
	/// Needs at least six entries: indices 0–2 hold the opponent's goals, saves and misses, and 3–5
	/// the player's. ScoresToString writes the player's values first.
	/// </summary>
	public void LoadScores(int[] scores) {
		playerGoals = scores[3];
		playerSaves = scores[4];
		playerMisses = scores[5];

		opponentGoals = scores[0];
		opponentSaves = scores[1];
		opponentMisses = scores[2];
	}

	public string ScoresToString() {
		return playerGoals + "." + playerSaves + "." + playerMisses + "." + opponentGoals + "." + opponentSaves + "." + opponentMisses;
	}

	public void Reset() {
		round = 0;
		playerGoals = playerMisses = playerSaves = 0;
		opponentGoals = opponentMisses = opponentSaves = 0;
	}

	public bool CheckForDraw() {
		return playerGoals == opponentGoals;
	}

	public bool HasPlayerWon() {
		return playerGoals > opponentGoals;
	}

	/// <summary>
	/// Returns true once the player's lead exceeds 5 − round. For example, after round 3 a 3–0 lead
	/// gives 3 &gt; 2.
	/// </summary>
	public bool HasPlayerWonBetweenRounds() {
		Debug.Log("Ruonds Left: " + this.roundsLeft());
		Debug.Log("Player Adventage: " + this.playerAdventage());
		return this.playerAdventage() > this.roundsLeft();
	}

	public bool HasOpponentWonBetweenRounds() {
		Debug.Log("Opponent Adventage: " + this.opponentAdventage());
		return this.opponentAdventage() > this.roundsLeft();
	}

	private int opponentAdventage() {
		return this.opponentGoals - this.playerGoals;
	}

	private int playerAdventage() {
		return this.playerGoals - this.opponentGoals;
	}

	private int roundsLeft() {
		return 5 - this.round;
	}

	public string ToShareString() {
		// Multiplayer matches return null from both branches, so callers get no share text for
		// them.
		if (isMP) {
			if (HasPlayerWon()) {
				return null;
			}
			return null;
		}
		if (HasPlayerWon()) {
			return "I won as " + player.GetShareNationName() + " against " + opponent.GetShareNationName() + " " + playerGoals + " to " + opponentGoals + " in penalty kicks!";
		}
		else {
			return "I lost as " + player.GetShareNationName() + " against " + opponent.GetShareNationName() + " " + playerGoals + " to " + opponentGoals + " in penalty kicks :(";
		}
	}

	public string ToSendableString() {
		// Two digits each for stadium, opponent num and player num. For example, stadium 1, player
		// 4 and opponent 9 give "010904".
		return string.Format("{0:00}{1:00}{2:00}", stadiumNum, opponent.num, player.num);
	}
}
