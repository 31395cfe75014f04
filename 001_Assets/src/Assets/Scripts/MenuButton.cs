/*
 * On OnTouchDown, schedules the UIControl method named methodToCall with zero delay.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {

	public UIControl control;
	public string methodToCall;

	void OnTouchDown (){
		control.Invoke(methodToCall, 0);
	}
}
