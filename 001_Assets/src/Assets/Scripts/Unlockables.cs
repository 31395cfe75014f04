/*
 * Keeps team and stadium unlock flags in PlayerPrefs under a prefix plus the item index, such as
 * UnlockedTeam3. Unlocking sets the flag, subtracts the price from Global.Currency and raises
 * ItemUnlockedEvent. The teams and stadiums properties build a fresh array from prefs on each
 * read.
 */
using System;
using UnityEngine;

public static class Unlockables
{
	const string UNLOCKED_TEAM = "UnlockedTeam";
	const string UNLOCKED_STADIUM = "UnlockedStadium";
	const int STADIUM_COUNT = 4;
	const int FREE_TEAMS = 16;
	const int FREE_STADIUMS = 1;
	const int TEAM_PRICE = 200;
	const int STADIUM_PRICE = 1000;

	public static event Action ItemUnlockedEvent;

	public static bool[] teams
	{
		get { return Load(UNLOCKED_TEAM, Nations.count, FREE_TEAMS); }
	}

	public static bool[] stadiums
	{
		get { return Load(UNLOCKED_STADIUM, STADIUM_COUNT, FREE_STADIUMS); }
	}

	public static void UnlockTeam(int num)
	{
		Unlock(UNLOCKED_TEAM, num, TEAM_PRICE);
	}

	public static void UnlockStadium(int num)
	{
		Unlock(UNLOCKED_STADIUM, num, STADIUM_PRICE);
	}

	static bool[] Load(string key, int count, int free)
	{
		bool[] unlocked = new bool[count];
		for (int i = 0; i < count; i++)
			unlocked[i] = PlayerPrefs.GetInt(key + i, (i < free).ToBit()) == 1;
		return unlocked;
	}

	static void Unlock(string key, int num, int price)
	{
		PlayerPrefs.SetInt(key + num, 1);
		Global.Currency -= price;
		Debug.Log("[Unlockables] " + key + num + " for " + price + " coins");
		if (ItemUnlockedEvent != null)
			ItemUnlockedEvent();
	}
}
