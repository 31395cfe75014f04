/*
 * Shows one nation's flag as a touchable tile that selects the nation, or opens the unlock window
 * while the nation is locked. Touches are tracked from OnTouchDown. A horizontal drag past 5% of
 * the screen width pages the list and cancels the tap. A release within 1.5% of the start counts
 * as a tap. Lock state is refreshed on Paint and on every unlock event, and the subscription is
 * removed in OnDestroy.
 */
using UnityEngine;

public class NationPicker : MonoBehaviour
{
	public NationPickPages control;
	
	public int nationNum;
	public GameObject padlock;

	bool unlocked;
	bool validTouch;

	float horizontalSwipeTreshold;
	float horizontalTouchTreshold;
	
	Vector2 initialPosition;
	
	void Awake()
	{
		horizontalSwipeTreshold = Screen.width*0.05f;
		horizontalTouchTreshold = Screen.width*0.015f;
		padlock.transform.SetPositionXY(transform.position);

		Unlockables.ItemUnlockedEvent += RefreshLockStatus;
	}

	void Start()
	{
		// When lastPlayedNationNum is -1, tile 0 selects itself at start.
		if (Global.lastPlayedNationNum == -1 && nationNum == 0)
			control.SetNation(this);
	}

	void OnDestroy()
	{
		Unlockables.ItemUnlockedEvent -= RefreshLockStatus;
	}

	public void Paint(int nationNum)
	{
		// Indexes at or past Nations.count hide the tile and disable its collider, and nationNum
		// keeps its old value.
		if (nationNum < Nations.count)
		{
			this.nationNum = nationNum;
			Nationality curNation = Global.nations[nationNum];

			RefreshLockStatus();
			transform.SetEulerY(curNation.displayRotation);

			GetComponent<Renderer>().material.mainTexture = 
				curNation.GetFlagTexture();

			GetComponent<Collider>().enabled = true;
			GetComponent<Renderer>().enabled = true;
		}
		else
		{
			GetComponent<Collider>().enabled = false;
			GetComponent<Renderer>().enabled = false;
		}
	}
	
	public void RefreshLockStatus()
	{
		unlocked = Unlockables.teams[nationNum];
		
		padlock.SetActive(!unlocked);
		// Locked flags get 0.5 instead of 1.
		GetComponent<Renderer>().material.SetGray(unlocked ? 1 : 0.5f);
	}
	
	public void Depaint()
	{
		padlock.SetActive(false);
	}
	
	void OnTouchDown()
	{
		validTouch = true;
		initialPosition = Input.mousePosition;
	}
	
	void OnTouchDrag()
	{
		float x = Input.mousePosition.x - initialPosition.x;
		// Resetting initialPosition lets one long drag page again after each further threshold. On
		// a 1000 px screen, that is every 50 px.
		if (x >= horizontalSwipeTreshold)
		{
			control.PageDown();
			initialPosition = Input.mousePosition;
			validTouch = false;
		}
		else if (x <= -horizontalSwipeTreshold)
		{
			control.PageUp();
			initialPosition = Input.mousePosition;
			validTouch = false;
		}
	}
	
	void OnTouchUp()
	{
		if(validTouch)
		{
			// On a 1000 px screen, a release that drifted between 15 and 50 px does nothing.
			if(Mathf.Abs(Input.mousePosition.x - initialPosition.x) <= horizontalTouchTreshold) 
			{
				if(unlocked)
					control.SetNation(this);
				else
					UnlockWindow.OpenFor(UnlockableType.Team, nationNum);
			}
			
			validTouch = false;
		}
	}
}
