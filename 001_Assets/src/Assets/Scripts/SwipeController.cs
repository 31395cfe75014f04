/*
 * Turns one mouse press and release into a swipe: tracking starts only if the controller's
 * SwipeStarted agrees, and the release sends the screen vector and duration, or a cancel if too
 * short.
 */
using UnityEngine;

public class SwipeController : MonoBehaviour {

	public GameControllerBase control;
	public PowerIndicator powerIndicator;
	public float maxSwipeTime = 1.0f;
	public float minSwipeLength = 20.0f;

	bool swiping;
	Vector3 startPosition;
	float startTime;

	void Update () {
		if (Input.GetMouseButtonDown(0)){
			swiping = control.SwipeStarted();
			if (swiping){
				startPosition = Input.mousePosition;
				startTime = Time.time;
				powerIndicator.StartShot(maxSwipeTime);
			}
		}
		else if (swiping && Input.GetMouseButtonUp(0)){
			swiping = false;
			Vector2 swipeVector = new Vector2(Input.mousePosition.x - startPosition.x, Input.mousePosition.y - startPosition.y);
			float swipeTime = Time.time - startTime;
			// With minSwipeLength 20, a 12,15 drag of length 19.2 is cancelled, while 12,16, of
			// length exactly 20, goes through.
			if (Mathf.Sqrt(swipeVector.x * swipeVector.x + swipeVector.y * swipeVector.y) < minSwipeLength){
				Debug.Log("[Swipe] Cancelled");
				control.SwipeCancelled();
			}
			else {
				Debug.Log(string.Format("[Swipe] {0:0},{1:0} in {2:0.00}s", swipeVector.x, swipeVector.y, swipeTime));
				control.Swipe(swipeVector, swipeTime);
			}
		}
	}
}
