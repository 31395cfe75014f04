/*
 * A stadium ball that turns grey and shows a padlock while locked, and spins only while selected.
 * When touched, it either reports itself to the pane or opens the unlock window with type 1.
 */
using UnityEngine;

public class StadiumPickBall : MonoBehaviour {

	public StadiumPickPane control;
	public int stadiumNum;
	private Transform tf;
	public Vector3 rotSpeed;
	public GameObject padlock;
	private bool unlocked = true;

	void Awake () {
		tf = transform;
		// Disabling the component stops Update, so the ball spins only after ToggleSelected(true).
		enabled = false;
		
		if(padlock != null)
			padlock.transform.SetPositionXY(transform.position);
		
		RefreshLockStatus();
		Unlockables.ItemUnlockedEvent += RefreshLockStatus;
	}
	
	void OnDestroy ()
	{
		Unlockables.ItemUnlockedEvent -= RefreshLockStatus;
	}
	
	public void RefreshLockStatus ()
	{
		unlocked = Unlockables.stadiums[stadiumNum];
		GetComponent<Renderer>().material.SetGray(unlocked ? 1.0f : 0.5f);
		
		if(padlock != null)
			padlock.SetActive(!unlocked);
	}
	
	public void Depaint ()
	{
		if(padlock != null)
			padlock.SetActive(false);
	}

	void OnTouchDown ()
	{
		if(unlocked)
			control.StadiumPicked(this);
		else
			UnlockWindow.OpenFor(1, stadiumNum);
		
	}
	
	public void ToggleSelected (bool e)
	{
		enabled = e;
	}

	void Update () {
		tf.Rotate(rotSpeed);
	}
}
