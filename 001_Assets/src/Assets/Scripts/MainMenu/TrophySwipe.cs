/*
 * Scrolls a row of cups horizontally by mouse drag, keeping it between the first cup and the last.
 */
using UnityEngine;

public class TrophySwipe : MonoBehaviour
{
	public Transform row;
	public float cupSpacing = 30f;
	public float dragScale = 0.1f;

	float lastX;

	public void Init()
	{
		row.SetLocalPositionX(0f);
	}

	void OnTouchDown()
	{
		lastX = Input.mousePosition.x;
	}

	void OnTouchDrag()
	{
		// Moves the row by the pointer change since the last event, scaled by dragScale.
		float x = row.localPosition.x + (Input.mousePosition.x - lastX) * dragScale;
		// The allowed range is [-(n-1)*cupSpacing, 0]; with 4 children and spacing 30 that is
		// [-90, 0].
		row.SetLocalPositionX(Mathf.Clamp(x, -(row.childCount - 1) * cupSpacing, 0f));
		lastX = Input.mousePosition.x;
	}
}
