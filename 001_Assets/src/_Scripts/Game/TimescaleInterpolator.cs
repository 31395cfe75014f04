/*
 * After BringTimescaleToNormal, eases Time.timeScale back to 1 over 0.3 s of real time, unless
 * Stop is called first.
 */
using UnityEngine;

public class TimescaleInterpolator : MonoBehaviour
{
	const float Duration = 0.3f;

	float startTimescale;
	float progress;
	bool interpolating;

	public static TimescaleInterpolator Create()
	{
		return new GameObject("TimescaleInterpolator").AddComponent<TimescaleInterpolator>();
	}

	public void BringTimescaleToNormal()
	{
		startTimescale = Time.timeScale;
		progress = 0f;
		// A time scale already at 1 leaves nothing to do.
		interpolating = startTimescale != 1f;
	}

	public void Stop()
	{
		interpolating = false;
	}

	void Update()
	{
		if (!interpolating)
			return;

		// Uses unscaled time, so the ramp takes 0.3 s whatever the current scale, even 0.
		progress = Mathf.Clamp01(progress + Time.unscaledDeltaTime / Duration);
		// A linear ramp: starting from 0.2, halfway gives 0.6.
		Time.timeScale = startTimescale + (1f - startTimescale) * progress;
		interpolating = progress < 1f;
	}
}
