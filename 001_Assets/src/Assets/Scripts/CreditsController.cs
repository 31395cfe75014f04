/*
 * Shows or hides the credits; showing first rewinds the roller and restarts its auto-scroll.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour {

	public CreditsRoller roller;

	public void Toggle(bool enabled)
	{
		if(enabled)
		{
			roller.Reset();
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
