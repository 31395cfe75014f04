/*
 * Shows a tick mark for a boolean option. A touch calls the named OptionsWindow method, then flips
 * and redraws its own state.
 */
using UnityEngine;

public class Checkbox : MonoBehaviour
{
	public OptionsWindow control;
	public string callbackMethod;
	public GameObject tickmark;
	
	bool on;
	
	public void Init(bool on)
	{
		this.on = on;
		Refresh();
	}
	
	void Refresh()
	{
		tickmark.SetActive(on);
	}
	
	void OnTouchDown()
	{
		control.Invoke(callbackMethod, 0);
		on = !on;
		Refresh();
	}
}
