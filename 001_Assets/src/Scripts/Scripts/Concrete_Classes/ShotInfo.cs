/*
 * Carries the direction vector of a shot.
 */
using UnityEngine;

public class ShotInfo
{
	public Vector3 direction;

	public ShotInfo(Vector3 direction)
	{
		this.direction = direction;
	}
}
