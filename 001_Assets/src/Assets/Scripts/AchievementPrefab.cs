/*
 * Drives one achievement card, either as a row in the achievements list or as a pop-up unlock
 * notification. Notifications take turns through the static AchievementsController.isUnlocking
 * flag. ShowNotification holds that flag while the card is on screen, then shrinks and destroys
 * the card; Close cuts the display short.
 */
using UnityEngine;
using System.Collections;

public class AchievementPrefab : MonoBehaviour {

	public TextMesh achievementName;
	public TextMesh description;
	public MeshRenderer icon;
	public MeshRenderer background;

	public bool isUnlocked = false;
	public GameObject closeButton;
	public GameObject tick;

	/// <summary>
	/// If no notification is showing, the card appears at once; otherwise it waits in WaitInQueue.
	/// </summary>
	public void StartInScene()
	{
		
		if(AchievementsController.isUnlocking == false)
		{
			StartCoroutine("ShowNotification");
		}
		else
		{
			WaitInQueue();
		}
	}
	
	/// <summary>
	/// Re-schedules itself every second, so a pending card keeps polling until the showing card
	/// clears the flag.
	/// </summary>
	private void WaitInQueue()
	{
		if(AchievementsController.isUnlocking == true)
		{
			Invoke("WaitInQueue" ,1.0f);
		}
		else
		{
			StartCoroutine("ShowNotification");
		}
	}

	private IEnumerator ShowNotification()
	{ 
		// Taking the flag before anything else makes any card started later queue behind this one.
		AchievementsController.isUnlocking = true;
		// The Menu scene places and scales the card in far larger units and moves it and its
		// direct children to the Default layer; every other scene uses the UI layer.
		if(Application.loadedLevelName == "Menu") 
		{
			transform.position = new Vector3(-24, 55, 360);
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(80, 25, 1), "time", 0.5f, "easetype", iTween.EaseType.linear));
			gameObject.layer = LayerMask.NameToLayer("Default"); 
			foreach( Transform tf in transform)
			{
				tf.gameObject.layer = LayerMask.NameToLayer("Default");
			}
		}
		else 
		{ 
			transform.position = new Vector3(0, 0.5f, 4); 
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(2, 0.5f, 1), "time", 0.5f, "easetype", iTween.EaseType.linear));
			gameObject.layer = LayerMask.NameToLayer("UI"); 
			foreach( Transform tf in transform)
			{
				tf.gameObject.layer = LayerMask.NameToLayer("UI");
			}
		}
		yield return new WaitForSeconds(8.0f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		AchievementsController.isUnlocking = false;
		Destroy(gameObject);
	}

	private void Close()
	{
		// Stopping the coroutine skips its own flag reset, so CleanUp must clear isUnlocking after
		// the 0.6 s shrink.
		StopCoroutine("ShowNotification");
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Invoke("CleanUp", 0.6f);
	}

	private void CleanUp()
	{
		AchievementsController.isUnlocking = false;
		Destroy(gameObject);
	}
}
