/*
 * Generates the single-player challenge levels once into a static table and builds the chosen one
 * in the scene. Init reads Global.matchInfo.challengeNum and copies that level's mode, Copper,
 * Silver and Gold values and keeper flag. It then removes the previous obstacles, instantiates new
 * ones from the box, can or shield templates, and places the booster on the first obstacle when
 * the level asks for it. After that, Update moves each obstacle that has a Movement delegate
 * around its base position.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour
{
	/// <summary>
	/// Built once when the class is initialized: 35 levels indexed by challenge number.
	/// </summary>
	public static Level[] Levels = CreateLevels();

	public GameControllerChallenge control;
	public Transform shield;
	public Transform box;
	public Transform can;
	public SPBooster booster;

	public LevelMode currentLevelMode;
	public int currentCopper;
	public int currentSilver;
	public int currentGold;
	public bool keeperEnabled;
	public List<GameObject> list = new List<GameObject>();

	private Level level;
	private int currentLevel;

	public int CurrentLevel
	{
		get { return currentLevel; }
	}

	public int LevelNumber
	{
		get { return level.LevelNumber; }
	}

	public int MaxLevel
	{
		// The highest valid index, 34.
		get { return Levels.Length - 1; }
	}

	public int ShieldsInLevel()
	{
		return level.Count;
	}

	public int BallsInLevel()
	{
		// Count plus 5 balls with a keeper, or plus 2 without; Count 3 with a keeper gives 8.
		return level.Count + (level.UseKeeper ? 5 : 2);
	}

	public void Init()
	{
		// The challenge number indexes Levels directly, so it must be between 0 and 34.
		currentLevel = Global.matchInfo.challengeNum;
		level = Levels[currentLevel];
		currentLevelMode = level.levelMode;
		currentCopper = level.Copper;
		currentSilver = level.Silver;
		currentGold = level.Gold;
		keeperEnabled = level.UseKeeper;
		control.ToggleKeeper(keeperEnabled);

		// The booster is moved back and hidden before the old obstacles are destroyed, so it is
		// not destroyed along with the obstacle it was parented to.
		booster.Release();
		foreach (GameObject o in list)
		{
			Destroy(o);
		}
		list.Clear();

		for (int i = 0; i < level.Obstacles.Length; i++)
		{
			ObstacleType type = level.Obstacles[i];
			// Box and Can use their own templates; every other type, meaning the four shield
			// sizes, uses the shield template.
			Transform t = Instantiate(type == ObstacleType.Box ? box : type == ObstacleType.Can ? can : shield);
			// Names such as BigShield0 or Box3 come from the type and the index.
			t.name = type.ToString() + i;
			t.parent = transform;
			t.localPosition = level.Position[i];
			t.localScale = level.Scale[i];

			// Cans get only a reward, shields get the controller, a reward and their index, and
			// boxes get nothing.
			if (type == ObstacleType.Can)
			{
				t.GetComponent<SPTrashcan>().reward = level.Reward[i];
			}
			else if (type != ObstacleType.Box)
			{
				SPShield s = t.GetComponent<SPShield>();
				s.control = control;
				s.reward = level.Reward[i];
				s.positionInList = i;
			}
			// The list index matches the obstacle index; Update depends on this to pair list[i]
			// with delegates[i] and Position[i].
			list.Add(t.gameObject);
		}

		if (level.Booster)
		{
			// CreateLevel always puts at least one shield first, so for generated levels list[0]
			// is a shield.
			booster.Place(list[0].transform);
		}

		Debug.Log("[Level] Challenge " + currentLevel + " " + currentLevelMode + ": " + ShieldsInLevel() + " shields, " + BallsInLevel() + " balls, " + list.Count + " obstacles, keeper " + keeperEnabled + ", booster " + level.Booster + ", bias " + currentCopper + "/" + currentSilver + "/" + currentGold);
	}

	void Update()
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (level.delegates[i] != null)
			{
				// The offset is added to the stored base position rather than the current one, so
				// the motion does not drift; all moving obstacles share Time.time and stay in
				// phase.
				list[i].transform.localPosition = level.Position[i] + level.delegates[i](Time.time);
			}
		}
	}

	static Level[] CreateLevels()
	{
		Level[] levels = new Level[35];
		for (int i = 0; i < 33; i++)
		{
			// With n challenges per mode, index i becomes mode i / n and difficulty k = i % n.
			levels[i] = CreateLevel((LevelMode)(i / Global.challengesInMode), i % Global.challengesInMode);
		}
		// The two extra levels reuse the generator with a fixed mode and k.
		levels[33] = CreateLevel(LevelMode.BallsAndTimeMode, 10);
		levels[34] = CreateLevel(LevelMode.OnlyTimeMode, 5);
		return levels;
	}

	static Level CreateLevel(LevelMode mode, int k)
	{
		// Counts grow with k: boxes are 0 below k 2, 1 below k 7 and 2 after that, and there is
		// one can from k 4. For k = 5 that gives 4 shields, 1 box and 1 can.
		int shields = 1 + (k + 1) / 2;
		int boxes = k < 2 ? 0 : (k < 7 ? 1 : 2);
		int cans = k < 4 ? 0 : 1;

		ObstacleType[] o = new ObstacleType[shields + boxes + cans];
		Vector3[] p = new Vector3[o.Length];
		Movement[] d = new Movement[o.Length];

		for (int i = 0; i < shields; i++)
		{
			// Shield size comes from k / 3: k 0 to 2 gives BigShield, 3 to 5 MediumShield, 6 to 8
			// SmallShield and 9 to 11 TinyShield.
			o[i] = (ObstacleType)(k / 3);
			// x cycles 0, +2.6, -2.6 through (i+1)%3-1, so i=0 gives 0, i=1 gives 2.6 and i=2
			// gives -2.6; the first three shields sit at height 0.8 and later ones at 1.8.
			p[i] = new Vector3(((i + 1) % 3 - 1) * 2.6f, i < 3 ? 0.8f : 1.8f, 0f);
			// From k 9 every shield moves, and from k 6 only the odd-indexed ones do; the rest
			// keep a null delegate and stay still.
			if (k >= 9 || (k >= 6 && i % 2 == 1))
			{
				d[i] = Sideways;
			}
		}
		for (int i = shields; i < shields + boxes; i++)
		{
			o[i] = ObstacleType.Box;
			// Boxes sit at z = -4, at x = -1.3 and then +1.3.
			p[i] = new Vector3((i - shields) * 2.6f - 1.3f, 0f, -4f);
		}
		if (cans > 0)
		{
			// The can takes the last slot, at (3.2, 0, -2).
			o[o.Length - 1] = ObstacleType.Can;
			p[o.Length - 1] = new Vector3(3.2f, 0f, -2f);
		}

		Level level = new Level(o, p, d, mode, k >= 8, k >= 3, k + 1);
		level.SetBias();
		return level;
	}

	/// <summary>
	/// Swings side to side by up to 0.8 units, with a period of 2π seconds.
	/// </summary>
	static Vector3 Sideways(float time)
	{
		return new Vector3(Mathf.Sin(time) * 0.8f, 0f, 0f);
	}
}
