/*
 * On touch, calls the MMControl method named in methodToCall, by name and with no delay.
 */
using UnityEngine;

public class MMButton : MonoBehaviour {
	
	public MMControl control;
	public string methodToCall;

	private void OnTouchDown()
	{
		control.Invoke(methodToCall,0f);
	}
}
