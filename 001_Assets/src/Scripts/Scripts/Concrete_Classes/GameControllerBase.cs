using UnityEngine;
using MIVEFEN.MoPubLib;

public class GameControllerBase : MonoBehaviour
{
	public ResultsModels resultsModels; // Results Models  
    public Material resultsMaterial; // Material that stores generated texture
    public GameSceneCameras cams; // GameController cameras
	public Ball ball; // Ball on the lawn
	public Keeper keeper; // Keeper on the lawn
	public AudioControl audioControl; // Class for playing sounds
    public bool isReadyForSwipe; // Flag to determine if the ball is ready for swipe

	// Fixed delta time may be modified during the match so it is stored here and updated
	protected float baseFixedDeltaTime = 0.01f; // Game physics are updated 100 times per second

	public virtual void InitMatch(MatchInfo matchInfo)
	{
		Debug.Log("[GC] InitMatch: Base");
		AdManagerBase<AdManager200>.Instance.wasInGame = true;
		// Time scale and fixed step are reset on every match, because either may have been changed
		// during the previous one.
		SetTimescale(1f);
		Time.fixedDeltaTime = baseFixedDeltaTime;
	}

	public virtual bool SwipeStarted()
	{
		return false;
    }

	public virtual void Swipe(Vector2 swipeVector, float swipeTime)
	{

	}

	public virtual void SwipeCancelled()
	{
		
	}

	// Timescale for game
	private void SetTimescale(float newTimescale)
	{
		Time.timeScale = newTimescale;
	}

	#region Multiplayer Game Data Related
	public void RegisterForChallengeEvents()
	{
		Debug.Log("[GC] Registering for challenge events");

		//Ball fired event
		GameTrigger.TriggerFiredEvent += BallHit;
	}

	#region Multi Listeners
	public void RegisterForMultiEvents()
	{
		Debug.Log("[GC] Registering for multi events");
        
		//Ball fired event
		GameTrigger.TriggerFiredEvent += BallHit;
	}

	public void UnregisterFromMultiEvents()
	{
		Debug.Log("[GC] Unregistering from events");
		
		//Ball fired event
		GameTrigger.TriggerFiredEvent -= BallHit;

	}
	#endregion

	public void UnregisterFlurry(string obj)
	{
		Debug.Log("FLURRY: " + obj);
    }
	void OnDestroy()
	{
		// The event is static, so the subscription would outlive this object unless it is removed
		// here.
		UnregisterFromMultiEvents();
	}

	protected virtual void MPChallengeMessageReceived(Message message)
	{
		// Only ChallengeReceived is handled; all other ids are ignored.
		switch(message.id)
		{
		case MessageID.ChallengeReceived:
			MPChallengeReceived(message.data);
			break;
		}
	}

	protected virtual void MPChallengeReceived(string challengeString)
	{
	}

	protected virtual void MPChallengeTerminated()
	{
	}

	protected virtual void MPMessageReceived(Message message)
	{
	    // With no cases here, every message logs a warning unless a subclass overrides this.
	    switch(message.id)
		{
			default:
				Debug.LogWarning("[GC.MP] Unknown message");
				break;
		}
	}

	protected virtual void MPConnectionTerminated()
	{
	}
	#endregion

	#region Virtual methods (these are being executed in subclasses)
	public virtual void BallHit(GameTrigger.Type type)
	{		
	}

	public virtual void MPSendStateString()
	{
    }

	protected virtual void opponentLoadedLevel()
	{
	}
	#endregion
}
