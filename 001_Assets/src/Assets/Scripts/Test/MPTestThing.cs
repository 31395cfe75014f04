/*
 * Drags its object by mapping the mouse's screen position linearly onto the rectangle from
 * minX,minY to maxX,maxY, so a pointer at mid-screen lands at the rectangle's centre. Screen size
 * is read only once, in Awake.
 */
using UnityEngine;

public class MPTestThing : MonoBehaviour
{
	float boundX, boundY;
	public float minX, minY, maxX, maxY;
	float width, height;

	void Awake ()
	{
		boundX = Screen.width;
		boundY = Screen.height;
		
		width = maxX - minX;
		height = maxY - minY;
	}
	
	
	void OnTouchDown()
	{
	}
	void OnTouchDrag()
	{
		Vector2 pos = Input.mousePosition;
		
		float xNorm = pos.x / boundX;
		float yNorm = pos.y / boundY;
		
		transform.position = new Vector3( minX + width * xNorm, minY + height * yNorm, 0 );
	}
	void OnTouchUp()
	{
	}
}
