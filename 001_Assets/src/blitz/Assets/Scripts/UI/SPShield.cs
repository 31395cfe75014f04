/*
 * Drives a scoring shield that the player's ball or the opponent's ball can hit. An active shield
 * gives the reward on a hit, then switches to a "used" material and goes inactive. A hit on an
 * inactive shield subtracts the reward instead. A child named "Booster" doubles both amounts. In
 * time-only levels the shield turns back on 3 s later through RestartMat. Every hit spawns a
 * floating points label that follows the path transforms and destroys itself.
 */
using UnityEngine;

public class SPShield : MonoBehaviour 
{
	public GameControllerChallenge control;
    public AudioSource shieldHit;
    public GameObject shieldPrefab;
	public Material shieldMat;
	public Transform points;
    public Renderer mr;
    public int reward;
    public Material pointsMat;
    public Material opponentPointsMat;
    public Transform[] path;
    public int positionInList = -1; // for multiplayer purposes – to identify the shield
	
    private Vector3 startPosition;
    private Material startMaterial;
	/// <summary>
	/// Updated every frame in Update, so a Booster child added or removed at runtime changes the
	/// payout from the next collision on.
	/// </summary>
	private bool boosterActive;	
	/// <summary>
	/// Set true in Start and false by the first scoring hit. After that, only RestartMat sets it
	/// back to true.
	/// </summary>
	private bool isActive;
	
	void Start()
	{
		isActive = true;
		// Stores the material the shield starts with so that RestartMat can restore it after a hit
		// has replaced it.
		startMaterial = mr.material;
        // The first path point's local position is where each points label starts, placed in this
        // shield's local space.
        startPosition = path[0].localPosition;
        boosterActive = false;
	}

    void Update()
    {
        // Transform.Find looks for a direct child by name, so the booster must be parented
        // straight under this shield and named exactly "Booster".
        if (transform.Find("Booster"))
        {
            boosterActive = true;
        }
        else
            boosterActive = false;
    }
	
	void OnCollisionEnter(Collision collision)
    {
        // The static flag is cleared on every collision, including ones that are not with a ball,
        // and is set again below only when the player's ball hits an already used shield.
        GameControllerChallenge.wasNotActive = false;
        // The spin plays for any collider while the shield is active, before the object's name is
        // checked.
        if (isActive)
        {
            iTween.RotateBy(shieldPrefab, iTween.Hash("amount", new Vector3(0, -2, 0), "isLocal", true, "time", 3, "easetype", iTween.EaseType.easeOutBack));
        }
		if(collision.collider.name == "Ball")
		{
            
            if (!isActive)
            {
                GameControllerChallenge.wasNotActive = true;
                
                // Penalty for hitting a used shield. With reward 5, this is -5, or -10 when a
                // Booster child is present.
                control.IncreaseScore(boosterActive ? -2 * reward : -reward);
                ShowText(boosterActive ? -2*reward : -reward, false);
                
            }
            else
            {
                isActive = false;

                // Scoring hit: with reward 5 this adds 5, or 10 with a booster. isActive was
                // cleared just above, so a second hit lands in the penalty branch.
                control.IncreaseScore(boosterActive ? 2 * reward : reward);
                
                shieldHit.Play();

                ShowText(boosterActive ? 2 * reward : reward, false);
                // A new instance of shieldMat is assigned, leaving the shared asset unchanged;
                // RestartMat later puts back the stored starting material.
                mr.material = Instantiate(shieldMat);

                // Only time-only levels bring the shield back after 3 s. In the other modes it
                // stays used for the rest of the match.
                if (control.levelController.currentLevelMode == LevelMode.OnlyTimeMode)
                     Invoke("RestartMat", 3f);

            }

            if (control.IsMp())
            {
                string shieldHit =positionInList.ToString() + ":Ball";
            }

            
        }
        else if (collision.collider.name == "BallOpponent")
        {
            // The same rules as for the player's ball, but credited through IncreaseMinionScore
            // and labelled with the opponent's material.
            if (!isActive)
            {
                control.IncreaseMinionScore(boosterActive ? -2 * reward : -reward);
                ShowText(boosterActive ? -2 * reward : -reward, true);

            }
            else
            {
                isActive = false;
                control.IncreaseMinionScore(boosterActive ? 2 * reward : reward);
                                
                ShowText(boosterActive ? 2*reward : reward, true);
                mr.material = Instantiate(shieldMat);

                if (control.levelController.currentLevelMode == LevelMode.OnlyTimeMode)
                    Invoke("RestartMat", 3f);

            }

            if (control.IsMp())
            {
                string shieldHit = positionInList.ToString() + ":Opponent";
            }
        }
        
    }
    /// <summary>
    /// Plays a ball hit on this shield without calling any score method: spin, sound, points label
    /// and deactivation, following the same active or inactive rules as OnCollisionEnter.
    /// </summary>
    public void CollisionWithBall()
    {
        if (isActive)
        {
            iTween.RotateBy(shieldPrefab, iTween.Hash("amount", new Vector3(0, -2, 0), "isLocal", true, "time", 3, "easetype", iTween.EaseType.easeOutBack));
        }
        if (!isActive)
        {
            ShowText(boosterActive ? -2 * reward : -reward, false);
        }
        else
        {
            isActive = false;
                        
            shieldHit.Play();
            ShowText(boosterActive ? 2 * reward : reward, false);
            mr.material = Instantiate(shieldMat);

            if (control.levelController.currentLevelMode == LevelMode.OnlyTimeMode)
                Invoke("RestartMat", 3f);

        }
    }

    /// <summary>
    /// The opponent counterpart of CollisionWithBall, also without changing scores. Its label
    /// always shows the plain reward, whether or not a booster is present.
    /// </summary>
    public void CollisionWithMinion()
    {
        

            if (isActive)
            {
                iTween.RotateBy(shieldPrefab, iTween.Hash("amount", new Vector3(0, -2, 0), "time", 3, "easetype", iTween.EaseType.easeOutBack));
            }
            if (!isActive)
                ShowText(-reward, true);
            else
            {
                isActive = false;

                ShowText(reward, true);
                mr.material = Instantiate(shieldMat);

                if (control.levelController.currentLevelMode == LevelMode.OnlyTimeMode)
                    Invoke("RestartMat", 3f);

            }  

        
    }

    /// <summary>
    /// Spawns a floating score label. The prefix gives "+10" for positive amounts, while zero and
    /// negative amounts print as-is, such as "0" or "-5".
    /// </summary>
    void ShowText(int amount, bool opponent)
    {

        Transform pointsRef = Instantiate(points);
        if (amount > 0)
            pointsRef.GetComponent<TextMesh>().text = "+" + amount.ToString();
        else
            pointsRef.GetComponent<TextMesh>().text = amount.ToString();

        if (opponent)
            pointsRef.GetComponent<Renderer>().material = opponentPointsMat;
        else
            pointsRef.GetComponent<Renderer>().material = pointsMat;

        // Parenting to the shield before setting localPosition puts the label at startPosition in
        // the shield's space.
        pointsRef.parent = this.transform;
        pointsRef.localPosition = startPosition;

        iTween.FadeTo(pointsRef.gameObject, iTween.Hash("alpha", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Over 2 s the label follows the path transforms and grows by 0.1 on each axis. It fades
        // in over the first 0.5 s, and the fade-out starts at 1 s and ends at 2 s.
        iTween.MoveTo(pointsRef.gameObject, iTween.Hash("path", path, "movetopath", false, "time", 2f, "easetype", iTween.EaseType.easeInSine));
        iTween.ScaleAdd(pointsRef.gameObject, iTween.Hash("amount", new Vector3(.1f, .1f, .1f), "time", 2f, "easetype", iTween.EaseType.linear));
        // When the fade-out completes, iTween calls RemoveText by name on this shield and passes
        // the label object, so each label removes itself.
        iTween.FadeTo(pointsRef.gameObject, iTween.Hash("alpha", 0f, "time", 1f, "easetype", iTween.EaseType.linear,
                "delay", 1f, "oncompletetarget", this.gameObject, "oncompleteparams", pointsRef.gameObject, "oncomplete", "RemoveText"));
        

    }

    void RemoveText(GameObject pointsText)
    {

        Destroy(pointsText);

    }

    /// <summary>
    /// Turns the shield back on and restores its original material. It runs through Invoke by name
    /// 3 s after a hit in time-only levels.
    /// </summary>
    public void RestartMat()
    {
        isActive = true;
        mr.material = startMaterial;
    }
}
