/*
 * Moves a slider knob along local X between startX and endX to show the music or sound volume. It
 * reads that value from Options and writes each change back to it, by button steps or by dragging.
 */
using UnityEngine;

public class VolumeSlider : MonoBehaviour
{
	public float startX;
	public float endX;
	public bool isMusic;

	float length;
	float currentVolume;
	
	Transform indicator;
	Camera mainCam;

	public void Awake()
	{
		indicator = transform;

		length = endX - startX;
		currentVolume = isMusic ? Options.musicVolume : Options.soundVolume;

        mainCam = Camera.main;

		SetIndicatorForCurrentVolume();
	}

	public void ChangeVolume(bool up)
	{
		// Steps of 0.05 are clamped to 0..1, so stepping up from 0.98 gives 1.
		currentVolume += up ? 0.05f : -0.05f;
		currentVolume = Mathf.Clamp01(currentVolume);

		SetIndicatorForCurrentVolume();

		if (isMusic)
			Options.musicVolume = currentVolume;
		else
			Options.soundVolume = currentVolume;
	}

	void ChangeVolume(float vol)
	{
		currentVolume = vol;

		SetIndicatorForCurrentVolume();

		if (isMusic)
			Options.musicVolume = currentVolume;
		else
			Options.soundVolume = currentVolume;
	}

	void SetIndicatorForCurrentVolume()
	{
		// Volume 0 sits at startX and volume 1 at endX.
		indicator.SetLocalPositionX(currentVolume*length + startX);
	}

	void OnTouchDrag()
	{
		Vector3 mousePos = mainCam.ScreenToWorldPoint(Input.mousePosition);
		// Maps world x from -15..15 onto 0..1, so x = 0 gives 0.5 and x = 20 clamps to 1.
		float vol = Mathf.Clamp01((mousePos.x + 15) / 30);
		ChangeVolume(vol);
	}
}
