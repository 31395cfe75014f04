/*
 * Seeds both checkboxes from Options at start. The checkboxes call the Toggle methods by name, and
 * each one flips a static Options flag.
 */
using UnityEngine;

public class OptionsWindow : MonoBehaviour
{
	public Checkbox vibrationsCheckbox;
	public Checkbox autoAudioCheckbox;

	void Start()
	{
		vibrationsCheckbox.Init(Options.vibrationsEnabled);
		autoAudioCheckbox.Init(Options.wantsAudioConnection);
	}
	
	void ToggleVibrations()
	{
		Options.vibrationsEnabled = !Options.vibrationsEnabled;
	}
	
	void ToggleAutoAudio()
	{
		Options.wantsAudioConnection = !Options.wantsAudioConnection;
	}
}
