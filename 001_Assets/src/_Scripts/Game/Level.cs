/*
 * Describes one challenge level through parallel arrays: each obstacle's type, position and
 * optional movement. From these, SetupParameters derives every obstacle's scale and coin reward,
 * and both constructors call it. The second constructor fills delegates with nulls, so every
 * obstacle counts as static. SetBias is called separately and turns the average non-box reward
 * into copper, silver and gold targets, but only in OnlyTimeMode; in other modes the three stay 0.
 */
using UnityEngine;

public class Level
{
    //names
    private int level;
    //general parameters
    private ObstacleType[] obstacles;
    /// <summary>
    /// Indexed in step with obstacles. An entry is read only for a shield whose movement is set, to
    /// decide between the centre and corner rewards.
    /// </summary>
    private Vector3[] position;
    private Vector3[] scale;
    /// <summary>
    /// One coin value per obstacle, filled by SetupParameters.
    /// </summary>
    private int[] reward;
    //special parameters
    private bool useKeeper;     //do we want to make keeper? make sure that we have 5 balls for that
    private bool booster;       //do we want to use booster
    //bias parameters
    private int copper;
    private int silver;
    private int gold;
    //moving
    public Movement[] delegates;
    public LevelMode levelMode;

    public Level(ObstacleType[] o, Vector3[] p, Movement[] d, LevelMode m, bool uk, bool b, int n)
    {
        obstacles = o;
        position = p;
        delegates = d;
        useKeeper = uk;
        booster = b;
        level = n;
        levelMode= m;
        SetupParameters();
    }

    public Level(ObstacleType[] o, Vector3[] p, LevelMode m, bool uk, bool b, int n)
    {
        obstacles = o;
        position = p;
        useKeeper = uk;
        booster = b;
        level = n;
        levelMode = m;
        // A new Movement array already holds only nulls, so every shield gets the static reward.
        delegates = new Movement[obstacles.Length];
        for (int i = 0; i < obstacles.Length; i++)
        {
            delegates[i] = null;
        }
        SetupParameters();
    }
        
    //PARAMETERS
    private static Vector3 BigShield = Vector3.one;
    private static Vector3 MediumShield = Vector3.one * 0.75f;
    private static Vector3 SmallShield = Vector3.one * 0.5f;
    private static Vector3 TinyShield = Vector3.one * 0.25f;
    private static Vector3 NormalCan = Vector3.one;
    private static Vector3 boxSize = Vector3.one * 0.4f;

    //reward table
    private static int rBigSN = 100;
    private static int rBigSM1 = 125;
    private static int rBigSM2 = 150;

    private static int rMediumSN = 200;
    private static int rMediumSM1 = 250;
    private static int rMediumSM2 = 300;

    private static int rSmallSN = 300;
    private static int rSmallSM1 = 375;
    private static int rSmallSM2 = 450;

    private static int rTinySN = 500;
    private static int rTinySM1 = 625;
    private static int rTinySM2 = 750;

    private static int rBox = 0;
    private static int rCanN = 1000;
    private static int rCanM1 = 1500;

    public void SetupParameters()
    {
        // New arrays are built on each call, so calling this again after changing Position
        // recomputes every scale and reward.
        reward = new int[obstacles.Length];
        scale = new Vector3[obstacles.Length];
        for (int i = 0; i < obstacles.Length; i++)
        {
            if (obstacles[i] == ObstacleType.BigShield)
            {
                scale[i] = BigShield;
                if (delegates == null)        //no movements, static
                {
                    reward[i] = rBigSN;
                }
                else
                {
                    if (delegates[i] == null)
                    {
                        reward[i] = rBigSN;//static
                    }
                    else
                    {
                        // A moving shield counts as a corner when x is beyond 2.5 either way or y
                        // is above 1.2. At x = 3, y = 0.5 it pays 150; at x = 1, y = 1 it pays
                        // 125.
                        if (position[i].x > 2.5f || position[i].x<-2.5f || position[i].y > 1.2f)    //corner case
                        {
                            reward[i] = rBigSM2;
                        }
                        else      //central case
                        {
                            reward[i] = rBigSM1;
                        }
                    }
                }
            }
            else if (obstacles[i] == ObstacleType.MediumShield)
            {
                scale[i] = MediumShield;
                if (delegates == null)        //no movements, static
                {
                    reward[i] = rMediumSN;
                }
                else
                {
                    if (delegates[i] == null)
                    {
                        reward[i] = rMediumSN;//static
                    }
                    else
                    {
                        if (position[i].x > 2.5f || position[i].x < -2.5f || position[i].y > 1.2f)    //corner case
                        {
                            reward[i] = rMediumSM2;
                        }
                        else      //central case
                        {
                            reward[i] = rMediumSM1;
                        }
                    }
                }
            }
            else if (obstacles[i] == ObstacleType.SmallShield)
            {
                scale[i] = SmallShield;
                if (delegates == null)        //no movements, static
                {
                    reward[i] = rSmallSN;
                }
                else
                {
                    if (delegates[i] == null)
                    {
                        reward[i] = rSmallSN;//static
                    }
                    else
                    {
                        if (position[i].x > 2.5f || position[i].x < -2.5f || position[i].y > 1.2f)    //corner case
                        {
                            reward[i] = rSmallSM2;
                        }
                        else      //central case
                        {
                            reward[i] = rSmallSM1;
                        }
                    }
                }
            }
            else if (obstacles[i] == ObstacleType.TinyShield)
            {
                scale[i] = TinyShield;
                if (delegates == null)        //no movements, static
                {
                    reward[i] = rTinySN;
                }
                else
                {
                    if (delegates[i] == null)
                    {
                        reward[i] = rTinySN;//static
                    }
                    else
                    {
                        if (position[i].x > 2.5f || position[i].x < -2.5f || position[i].y > 1.2f)    //corner case
                        {
                            reward[i] = rTinySM2;
                        }
                        else      //central case
                        {
                            reward[i] = rTinySM1;
                        }
                    }
                }
            }
            else if (obstacles[i] == ObstacleType.Box)
            {
                // Boxes pay nothing and are left out of the SetBias average and of Count.
                scale[i] = boxSize;
                reward[i] = rBox;
            }
            else if (obstacles[i] == ObstacleType.Can)
            {
                scale[i] = NormalCan;
                // Cans have no corner case; any movement pays rCanM1, 1500 against 1000 when
                // static.
                if (delegates == null || delegates[i] == null)     //no movements, static
                {
                    reward[i] = rCanN;
                }
                else   //movements
                {
                    reward[i] = rCanM1;
                }
            }
        }
    }

    
    /// <summary>
    /// Only non-box obstacles count toward the average reward that sets the coin targets.
    /// </summary>
    public void SetBias()
    {
        if (levelMode == LevelMode.OnlyTimeMode)
        {
            float n = 0;
            float t = 0;
            for (int i = 0; i <obstacles.Length; i++)
            {
                if (obstacles[i] != ObstacleType.Box)
                {
                    n++;
                    t += reward[i];
                }
            }
            int avg = Mathf.RoundToInt(t / n);

            // baseCoin is avg × 30, reduced by (level × 5 + 30) percent. For level 4 with avg 200:
            // 6000 × (1 − 0.5) = 3000, giving copper 2100, silver 2400 and gold 2700. The factor
            // reaches 0 at level 14.
            int baseCoin = Mathf.CeilToInt(avg * 30 * (1 - ((level * 5 + 30) / 100f)));

            copper = Mathf.CeilToInt(baseCoin * 0.7f);
            silver = Mathf.CeilToInt(baseCoin * 0.8f);
            gold = Mathf.CeilToInt(baseCoin * 0.9f);
        }
    }
//getters/////////////////////////////////////////////////////////////////////////////
//values
public int Copper {
        get { return copper; }
    }
    public int Silver {
        get { return silver; }
    }
    public int Gold {
        get { return gold; }
    }

    //positions of obstacles
    public Vector3[] Position
    {
        get { return position; }
        set { position = value; }
    }

    //scale of obstacles
    public Vector3[] Scale
    {
        get { return scale; }
    }

    //reward
    public int[] Reward
    {
        get { return reward; }
    }
    public ObstacleType[] Obstacles
    {
        get { return obstacles; }
    }

    //do we want keeper
    public bool UseKeeper
    {
        get { return useKeeper; }
    }

    //match objects count
    public int Count
    {
        get
        {
            int n = 0;
            for (int i = 0; i < obstacles.Length; i++)
            {
                if (obstacles[i] == ObstacleType.BigShield || obstacles[i] == ObstacleType.MediumShield || obstacles[i] == ObstacleType.SmallShield || obstacles[i] == ObstacleType.TinyShield)
                {
                    n++;
                }
            }

            return n;
        }
    }

    //do we need booster
    public bool Booster
    {
        get { return booster; }
    }

    //level number
    public int LevelNumber
    {
        get { return level; }
    }
}
