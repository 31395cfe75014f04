/*
 * Scrolls the achievement list by touch drag. The drag handlers store the pointer movement, and
 * Update moves the bars by a tenth of it, clamped to 5.46 and up.
 */
using UnityEngine;

public class AchievementRoller : MonoBehaviour {

	public AchievementsController control;

	private Vector2 position;
	private Vector2 delta;
	private bool touchedDown = false;


	private void Update()
	{ 
		if(delta.y != 0 && control.ListCount > 1)
		{
			transform.Translate(0, delta.y, 0);
			transform.localPosition = new Vector3(0, Mathf.Clamp(transform.localPosition.y, 5.46f, 6.33f * (control.ListCount - 2)), 0);
		}
	}

	private void OnTouchDown()
	{
		touchedDown = true;
	}

	private void OnTouchDrag()
	{
		if(touchedDown)
		{
			position = Input.mousePosition;
			touchedDown = false;
		}

		delta = ((Vector2)Input.mousePosition - position )/ 10;
		position = Input.mousePosition;
	} 

	private void OnTouchUp()
	{
		touchedDown = false;
		delta = Vector2.zero;
	}
}
