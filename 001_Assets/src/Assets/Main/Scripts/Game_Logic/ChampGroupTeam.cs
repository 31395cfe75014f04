/*
 * Tracks one team's group-stage record and ranks teams for the standings. A record round-trips
 * through a dot-separated string, so a saved team can be rebuilt with the string constructor.
 */
using System;

public class ChampGroupTeam : IComparable {
	public Nationality nation;
	public int played;
	public int wins;
	public int losses;
	public int pointDiff;
	public bool isPlayer;

	public ChampGroupTeam(Nationality n, bool player) {
		nation = n;
		isPlayer = player;
	}

	/// <summary>
	/// Expects six integers in ToString's order, e.g. "3.2.1.1.4.0" is nation 3, played 2, won 1,
	/// lost 1, point difference 4, not the player.
	/// </summary>
	public ChampGroupTeam(string data) {
		int[] t = Array.ConvertAll(data.Split('.'), delegate (string s) {
			return int.Parse(s);
		});
		nation = Global.nations[t[0]];
		played = t[1];
		wins = t[2];
		losses = t[3];
		pointDiff = t[4];
		isPlayer = t[5] == 1;
	}

	public void Won() {
		wins++;
		played++;
	}

	public void Lost() {
		losses++;
		played++;
	}

	public override string ToString() {
		return nation.num + "." + played + "." + wins + "." + losses + "." + pointDiff + "." + (isPlayer ? "1" : "0");
	}

	/// <summary>
	/// Sorts descending: more wins first, then a larger point difference, then the player ahead of
	/// an otherwise equal team.
	/// </summary>
	public int CompareTo(Object obj) {
	    if (obj is ChampGroupTeam) {
			ChampGroupTeam t = obj as ChampGroupTeam;
			if (wins > t.wins) {
				return -1;
			}
			if (wins < t.wins) {
				return 1;
			}
			if (pointDiff > t.pointDiff) {
				return -1;
			}
			if (pointDiff < t.pointDiff) {
				return 1;
			}
			if (isPlayer) {
				return -1;
			}
			if (t.isPlayer) {
				return 1;
			}
		    return 0;
	    }
		throw new ArgumentException("Object is a wrong type");
	}
}
