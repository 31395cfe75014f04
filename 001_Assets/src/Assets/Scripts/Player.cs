/*
 * Keeps a player's lifetime totals of goals, misses and defences in PlayerPrefs. The constructor
 * loads them, giving 0 for keys never written. Save writes all three and flushes, and SendScore
 * does nothing beyond calling Save. stats and currentNation are not persisted.
 */
using UnityEngine;
using System.Collections;

public class Player
{
	public int
	totalBallsGoal,
	totalBallsMissed,
	totalBallsDefended;
	
	public Hashtable stats;
	
	public Nationality currentNation;
	
	public Player()
	{
		Load();
	}
	
	public void Save()
	{
		PlayerPrefs.SetInt("PlayerTotalGoals",		totalBallsGoal);
		PlayerPrefs.SetInt("PlayerTotalMisses",	totalBallsMissed);
		PlayerPrefs.SetInt("PlayerTotalDefenses",	totalBallsDefended);
		PlayerPrefs.Save();
	}
	
	public void Load()
	{
		totalBallsGoal = PlayerPrefs.GetInt("PlayerTotalGoals", 0);
		totalBallsMissed = PlayerPrefs.GetInt("PlayerTotalMisses", 0);
		totalBallsDefended = PlayerPrefs.GetInt("PlayerTotalDefenses", 0);
	}
	
	public void SendScore()
	{
		Save();
	}
}
