/*
 * Turns horizontal drags into page changes. A drag more than 5% of the screen width to the right
 * pages up, and one to the left pages down. The start point resets after each turn, so a long drag
 * can turn several pages.
 */
using UnityEngine;

public class NationPickSwiper : MonoBehaviour
{
	public NationPickPages control;
	float horizontalTreshold;
	Vector2 initialPosition = new Vector2();
	
	void Awake()
	{
		horizontalTreshold = Screen.width * .05f;
	}
	
	void OnTouchDown()
	{
		initialPosition = Input.mousePosition;
	}
	
	void OnTouchDrag()
	{
		float dif = Input.mousePosition.x - initialPosition.x;
		
		if (dif > horizontalTreshold)
		{
			control.PageUp();
			OnTouchDown();
		}
		else if (dif < -horizontalTreshold)
		{
			control.PageDown();
			OnTouchDown();
		}
	}

	void OnTouchUp()
	{

	}
}
