/*
 * Wraps two static calls on an Android Java class; Init must run before WakeUp or GoToSleep.
 */
using UnityEngine;

public class WakeAndCall : MonoBehaviour {

	AndroidJavaClass javaClass;

	public void Init()
	{
		javaClass = new AndroidJavaClass("com.tb.wakeandcall.WakeAndCall");
	}

	public void WakeUp()
	{ 
		javaClass.CallStatic("WakeUp");
	}

	public void GoToSleep()
	{
		javaClass.CallStatic("GoToSleep");
	}
}
