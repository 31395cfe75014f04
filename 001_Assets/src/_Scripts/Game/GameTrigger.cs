/*
 * Raises a static event with this trigger's Type when the player's ball enters or hits it. In
 * multiplayer challenge mode it also schedules the controller's BallMinionReset when the opponent
 * ball arrives: at once for a goal, one second later otherwise.
 */
using UnityEngine;

public class GameTrigger : MonoBehaviour
{
	[HideInInspector]
	public GameControllerChallengeMP control;
    public Type type;

    public delegate void TriggerFired (Type type);
    public static event TriggerFired TriggerFiredEvent;

    void Start()
    {
        if (Global.matchInfo.gameMode == MatchInfo.GameMode.ChallengeMP)
        {
            control = GameObject.Find("_GameController").GetComponent<GameControllerChallengeMP>();
        }
    }

	void OnTriggerEnter (Collider collider)
	{ 
		if (TriggerFiredEvent != null && collider.gameObject.name == "Ball")
        {
            TriggerFiredEvent(type);
        }
		if(collider.gameObject.name == "BallOpponent")
		{
			// OnTriggerEnter can fire before Start has found the controller, so the lookup is
			// repeated here when it is needed.
			if(control == null)
			{
				Start();
			}
			if(type == Type.Goal)
			{
				control.Invoke("BallMinionReset", 0f);	
			}
			else
			{
				control.Invoke("BallMinionReset", 1f);
			}
		}
	}	
	void OnCollisionEnter(Collision collision)
	{ 
		if (TriggerFiredEvent != null && collision.collider.gameObject.name == "Ball")
        {
            TriggerFiredEvent(type);
        }
		if(collision.collider.gameObject.name == "BallOpponent")
		{
			if(type == Type.Goal)
			{
				control.Invoke("BallMinionReset", 0f);
			}
			else
			{
				control.Invoke("BallMinionReset", 1f);
			}
		}
	}

    public enum Type
    {
        Miss,
		Gate,
        Keeper,
        Goal
    }
}
