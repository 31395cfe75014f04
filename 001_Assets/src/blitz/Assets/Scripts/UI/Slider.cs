/*
 * Slides itself between local hidden and shown positions with iTween, either in and out again
 * after a pause, or straight back out.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
	public Vector3 shownPosition;
	public Vector3 hiddenPosition;
	public float slideTime = 0.3f;

	public void SlideAndPause(float time)
	{
		Debug.Log("[Slider] In");
		// Stops any running tweens, so a new call starts from a clean state.
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("position", shownPosition, "time", slideTime, "islocal", true, "easetype", iTween.EaseType.linear));
		// The return tween starts after slideTime + time: with 0.3 s slides and a 2 s pause it
		// starts at 2.3 s and ends at 2.6 s.
		iTween.MoveTo(gameObject, iTween.Hash("position", hiddenPosition, "time", slideTime, "delay", slideTime + time, "islocal", true, "easetype", iTween.EaseType.linear));
	}

	public void SlideBack(float delay)
	{
		Debug.Log("[Slider] Back");
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("position", hiddenPosition, "time", slideTime, "delay", delay, "islocal", true, "easetype", iTween.EaseType.linear));
	}
}
