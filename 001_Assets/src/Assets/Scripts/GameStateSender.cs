/*
 * Calls the controller's MPSendStateString every 0.1 seconds between Run and Stop, using Unity's
 * Invoke scheduling by method name.
 */
using UnityEngine;

public class GameStateSender : MonoBehaviour
{
	const float Interval = 0.1f;

	GameControllerBase control;

	/// <summary>
	/// Must be called before Run, or SendState has no controller to use.
	/// </summary>
	public void Init()
	{
		control = GetComponent<GameControllerBase>();
	}

	public void Run()
	{
		Debug.Log("[GameStateSender] Run");
		// Cancels first, so calling Run twice does not stack a second repeat.
		CancelInvoke("SendState");
		InvokeRepeating("SendState", 0f, Interval);
	}

	public void Stop()
	{
		Debug.Log("[GameStateSender] Stop");
		CancelInvoke("SendState");
	}

	void SendState()
	{
		control.MPSendStateString();
	}
}
