/*
 * Holds the achievement catalog in three static category arrays, saves their unlock flags to
 * PlayerPrefs and runs the achievements screen. ShowAchievements reloads the flags and returns to
 * the category icons. ShowAchievementsGroup then builds one card per entry under the scrollable
 * bars, and HideAchievements shrinks the cards and deactivates the screen. UnlockAchievement marks
 * an entry, saves every category and spawns a notification card that queues on isUnlocking.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsController : MonoBehaviour {

	public GameObject achievementPrefab;
	/// <summary>
	/// Cards for the category on screen; their count sets each new row's position and the roller's
	/// scroll bound.
	/// </summary>
	private List<GameObject> list = new List<GameObject>();
	/// <summary>
	/// True while an unlock notification is showing; AchievementPrefab reads it to queue later
	/// notifications.
	/// </summary>
	public static bool isUnlocking = false;

	private static string LogTag {  get { return "[AchievementController]"; } }

	public int ListCount{ get{ if(list != null) return list.Count; else return 0; }}

	public Material penaltyIcon;
	public Material challengeIcon;
	public Material otherIcon;

	public GameObject menuModel;
	public Transform bars;
	public Material[] backgrounds;
	public GameObject[] icons;
	public GameObject[] backButtons;

	/// <summary>
	/// Array order is the saved order, one flag per index, so inserting or reordering entries
	/// changes which achievement each saved flag belongs to.
	/// </summary>
	public static Achievement[] penalty = new Achievement [] 
	{ 
		new Achievement( TypeOfAchievement.Penalty, "Freshman", "Finish tutorial", 10),
		new Achievement( TypeOfAchievement.Penalty, "Work it out", "Play a training", 10),
		new Achievement( TypeOfAchievement.Penalty, "Did I win?", "Win a single player penalty game", 10),
		new Achievement( TypeOfAchievement.Penalty, "I'm number one!", "Win championship", 10),
		new Achievement( TypeOfAchievement.Penalty, "It's judge's fault!", "Loose a single player penalty game", 10),
		new Achievement( TypeOfAchievement.Penalty, "Piece of cake", "Win a game without loosing any goal", 10),
		new Achievement( TypeOfAchievement.Penalty, "Tie breaker!", "Play extra rounds in tie", 10),
		new Achievement( TypeOfAchievement.Penalty, "Hope smasher", "Win a tie", 10)
	};

	public static Achievement[] challenge = new Achievement[] 
	{  
		new Achievement( TypeOfAchievement.Challenge, "That was easy", "Win single player challenge", 10),
		new Achievement( TypeOfAchievement.Challenge, "So many shields", "Loose single player challenge", 10),
		new Achievement( TypeOfAchievement.Challenge, "Balls of fury", "Complete limited balls mode", 10),
		new Achievement( TypeOfAchievement.Challenge, "Hurry up!", "Complete limited time mode", 10),
		new Achievement( TypeOfAchievement.Challenge, "Great success!", "Complete limited balls and time mode", 10),
		new Achievement( TypeOfAchievement.Challenge, "This is only warmup", "Earn 1000 points in limited time mode", 10),
		new Achievement( TypeOfAchievement.Challenge, "I can do it better", "Earn 2000 points in limited time mode", 10),
		new Achievement( TypeOfAchievement.Challenge, "Impressive skill", "Earn 5000 points in limited time mode", 10),
		new Achievement( TypeOfAchievement.Challenge, "Master level", "Earn 10000 points in limited time mode", 10)
	};

	public static Achievement[] other = new Achievement[] 
	{
		new Achievement( TypeOfAchievement.Other, "Suit up!", "Unlock new uniform", 0), 
		new Achievement( TypeOfAchievement.Other, "New is better", "Unlock new stadium", 0),
		new Achievement( TypeOfAchievement.Other, "I can win!", "Play multiplayer penalty game", 0),
		new Achievement( TypeOfAchievement.Other, "Try to catch me!", "Play multiplayer time attack game", 0),
	};


	/// <summary>
	/// Reloads saved flags, shows the first back button and the category icons, and starts the
	/// endless model spin. It puts the bars at 5.46, the roller's lower clamp.
	/// </summary>
	public void ShowAchievements()
	{
		LoadAchievements();
		backButtons[0].SetActive(true);
		backButtons[1].SetActive(false);
		foreach(GameObject go in icons)
			go.SetActive(true);

		iTween.FadeTo(menuModel, iTween.Hash("alpha", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.RotateAdd(menuModel, iTween.Hash("amount", new Vector3(0.0f, 360.0f, 0.0f), "time", 10.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop) );
		bars.localPosition = new Vector3(bars.localPosition.x, 5.46f, bars.localPosition.z);

		gameObject.SetActive(true);
		// Cards from the previous category are destroyed here, because HideAchievements only
		// shrinks them.
		if(list.Count > 0)
		{
			foreach(GameObject go in list)
				Destroy(go);
		}
			
		list.Clear();
		bars.gameObject.SetActive(false);
	}

	/// <summary>
	/// Appends to the list without clearing it, so it relies on ShowAchievements having emptied the
	/// list first.
	/// </summary>
	public void ShowAchievementsGroup(Achievement[] array, Material mat)
	{
		backButtons[0].SetActive(false);
		backButtons[1].SetActive(true);

		bars.gameObject.SetActive(true);
		foreach(GameObject go in icons)
			go.SetActive(false);

		foreach(Achievement ach in array)
		{
			GameObject prefab = Instantiate(achievementPrefab);
			AchievementPrefab view = prefab.GetComponent<AchievementPrefab>();
			view.closeButton.SetActive(false);
			view.achievementName.text = ach.AchievementName;
			view.description.text = ach.Description;
			view.icon.material = mat;
			view.isUnlocked = ach.IsUnlocked;
			if(ach.IsUnlocked)
			{
				view.tick.SetActive(true);
				// Sets the tick's world z to 0.01 below the parent object's z and keeps its x and
				// y.
				view.tick.transform.position = new Vector3(view.tick.transform.position.x, view.tick.transform.position.y, transform.parent.position.z - 0.01f);
			}
			else
			{
				view.tick.SetActive(false);
			}
			Debug.Log("[AchievementsController] "+ ach.AchievementName + " is unlocked: " + ach.IsUnlocked);
			prefab.transform.parent = bars; 
			// Rows step down 10.5 units from y = 50; the third card (list.Count 2) lands at 50 -
			// 21 = 29.
			prefab.transform.localPosition = new Vector3(-32.7f , 50 - 10.5f * list.Count, 0f);
			list.Add(prefab);
			iTween.ScaleTo(prefab, iTween.Hash("scale", new Vector3(80, 25, 1), "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Restores the icons, fades the model out and turns it back to 180 degrees. The cards shrink
	/// to zero but stay in the list until ShowAchievements destroys them.
	/// </summary>
	public void HideAchievements()
	{
		foreach(GameObject go in icons)
			go.SetActive(true);

		iTween.FadeTo(menuModel, iTween.Hash("alpha", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));
			menuModel.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
		if(list != null)
		{
			foreach(GameObject go in list)
			{
				iTween
					.ScaleTo(go, iTween.Hash("scale", Vector3.zero, "time", 0.1f, "easetype", iTween.EaseType.linear));
			}
		}

		gameObject.SetActive(false);
	} 

	/// <summary>
	/// Writes one "1:" or "0:" token per entry in array order; unlocked, unlocked, locked gives
	/// "1:1:0:". All three categories are rewritten on every call.
	/// </summary>
	public static void SaveAchievements()
	{
		string temp = string.Empty;
		foreach(Achievement ach in penalty)
		{
			if(ach.IsUnlocked)
				temp += "1:";
			else
				temp += "0:";
		}
		PlayerPrefs.SetString("PenaltyAchievements", temp);
		Debug.Log(LogTag + "Championship achievements: " + temp);
		Debug.Log(LogTag + "Championship achievements Prefs: " + PlayerPrefs.GetString("PenaltyAchievements"));

		temp = string.Empty;
		foreach(Achievement ach in challenge)
		{
			if(ach.IsUnlocked)
				temp += "1:";
			else
				temp += "0:";
		}
		PlayerPrefs.SetString("ChallengeAchievements", temp);
	
		temp = string.Empty;
		foreach(Achievement ach in other)
		{
			if(ach.IsUnlocked)
				temp += "1:";
			else
				temp += "0:";
		}
		PlayerPrefs.SetString("OtherAchievements", temp);
	}

	/// <summary>
	/// A missing key returns the "-1" default and leaves that category untouched. Any token other
	/// than "1" locks its entry, and a string shorter than the array leaves the remaining entries
	/// as they were. The trailing colon gives Split an extra empty element, which the loop bound
	/// ignores.
	/// </summary>
	public static void LoadAchievements()
	{
		string temp = PlayerPrefs.GetString("PenaltyAchievements", "-1");
		Debug.Log(LogTag + "Loading achievements, champions state: " + temp);
		if(temp != "-1")
		{
			string[] array = temp.Split(':');
			for(int i=0; i<penalty.Length; i++)
			{
				if(i >= array.Length)
					break;

				if(array[i] == "1")
					penalty[i].IsUnlocked = true;
				else
					penalty[i].IsUnlocked = false;
			}
		}
		
		temp = PlayerPrefs.GetString("ChallengeAchievements", "-1");
		if(temp != "-1")
		{
			string[] array = temp.Split(':');
			for(int i=0; i<challenge.Length; i++)
			{
				if(i >= array.Length)
					break;
				
				if(array[i] == "1")
					challenge[i].IsUnlocked = true;
				else
					challenge[i].IsUnlocked = false;
			}
		}

		temp = PlayerPrefs.GetString("OtherAchievements", "-1");
		if(temp != "-1")
		{
			string[] array = temp.Split(':');
			for(int i=0; i<other.Length; i++)
			{
				if(i >= array.Length)
					break;
				
				if(array[i] == "1")
					other[i].IsUnlocked = true;
				else
					other[i].IsUnlocked = false;
			}
		}
		
	}

	/// <summary>
	/// Being static, this loads the card from Resources instead of using the achievementPrefab
	/// field; zero scale lets ShowNotification grow the card from nothing.
	/// </summary>
	public static void UnlockAchievement(Achievement achievement)
	{
		GameObject obj = Resources.Load("Prefabs/Achievement") as GameObject;
		GameObject prefab = Instantiate(obj);
		prefab.transform.parent = null; 
		prefab.transform.localScale = Vector3.zero;
		AchievementPrefab view = prefab.GetComponent<AchievementPrefab>();
		view.closeButton.SetActive(true); 
		view.achievementName.text = achievement.AchievementName;
		view.description.text = achievement.Description;
		// Marks the shared catalog entry and saves before showing, so the unlock persists even
		// while its notification waits in the queue.
		view.isUnlocked = achievement.IsUnlocked = true;
		SaveAchievements();
		view.StartInScene();
	}

	/// <summary>
	/// Returns true only if the named entry was already unlocked. A first unlock returns false, and
	/// so does a name not found in that category.
	/// </summary>
	public static bool UnlockAchievement(TypeOfAchievement type, string achievementName)
	{
		switch(type)
		{
		case TypeOfAchievement.Penalty:
			foreach(Achievement ach in penalty)
			{
				if(ach.AchievementName == achievementName)
				{
					if(ach.IsUnlocked == false)
					{
						UnlockAchievement(ach);
						return false;
					}
					return true;
				}
			}
			break;
		case TypeOfAchievement.Challenge:
			foreach(Achievement ach in challenge)
			{
				if(ach.AchievementName == achievementName)
				{
					if(ach.IsUnlocked == false)
					{
						UnlockAchievement(ach);
						return false;
					}
					return true;
				}
			}
			break;
		case TypeOfAchievement.Other:
			foreach(Achievement ach in other)
			{ 
				if(ach.AchievementName == achievementName)
				{
					if(ach.IsUnlocked == false)
					{
						UnlockAchievement(ach);
						return false;
					}
					return true;
				}
			}
			break;
		} 
		return false;
	}
}

/// <summary>
/// Catalog entry whose name, description, category and award are fixed at construction; IsUnlocked
/// is its only settable property.
/// </summary>
public class Achievement
{
	private string achievementName;
	private string description;
	private TypeOfAchievement typeOfAchievement;
	private int award;
	private bool isUnlocked;

	public Achievement(TypeOfAchievement type, string achievementName, string description, int award)
	{
		this.typeOfAchievement = type;
		this.achievementName = achievementName;
		this.description = description;
		this.isUnlocked = false;
		this.award = award;
	}

	public Achievement(TypeOfAchievement type, string achievementName, string description, int award, bool isUnlocked)
	{
		this.typeOfAchievement = type;
		this.achievementName = achievementName;
		this.description = description;
		this.isUnlocked = isUnlocked;
		this.award = award;
	}

	public TypeOfAchievement Type { get { return typeOfAchievement; } } 
	public int Award { get { return award; } }
	public string Description { get { return description; } }
	public bool IsUnlocked { get { return isUnlocked; } set { isUnlocked = value; } }
	public string AchievementName { get { return achievementName; } } 
}
