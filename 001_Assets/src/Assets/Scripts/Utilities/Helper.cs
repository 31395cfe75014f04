/*
 * Interpolates Euler angles per axis, taking the shorter way around the circle.
 */
using UnityEngine;

public static class Helper
{
	public static Vector3 RotLerp(Vector3 from, Vector3 to, float t)
	{
		return new Vector3(AngleLerp(from.x, to.x, t), AngleLerp(from.y, to.y, t), AngleLerp(from.z, to.z, t));
	}

	static float AngleLerp(float from, float to, float t)
	{
		// Wraps the difference into [-180, 180): going from 350 to 10 gives a delta of 20, not
		// -340.
		float delta = ((to - from) % 360f + 540f) % 360f - 180f;
		return from + delta * t;
	}
}
