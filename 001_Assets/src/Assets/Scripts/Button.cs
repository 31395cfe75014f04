/*
 * On OnTouchDown, schedules control's method named methodToCall with zero delay.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public MonoBehaviour control;
	public string methodToCall;
	
	void OnTouchDown (){
		control.Invoke(methodToCall, 0);
	}
}
