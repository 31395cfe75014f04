/*
 * Moves the goalkeeper in a half-second dive toward a target taken from a shot position, and can
 * reset to the pose saved in Awake. MoveToShotPosition sets the start and target of the dive.
 * Update then moves position linearly and rotation through Helper.RotLerp until progress reaches
 * 1. StateToString and StringToState carry the transform's local state as a string, and applying a
 * state stops any dive in progress.
 */
using UnityEngine;

public class Keeper : MonoBehaviour
{
	public Transform hips;
	public bool moved;

	/// <summary>
	/// Reach and JumpHeight scale the x and y of the shot position, and DiveAngle is the largest
	/// tilt around z.
	/// </summary>
	const float Reach = 3.66f;
	const float JumpHeight = 1.2f;
	const float DiveAngle = 80f;
	const float DiveTime = 0.5f;

	Transform t;
	Vector3 initialPosition;
	Vector3 initialRotation;
	Vector3 diveStartPosition;
	Vector3 diveTargetPosition;
	Vector3 diveStartRotation;
	Vector3 diveTargetRotation;
	float diveProgress;
	bool diving;

	void Awake()
	{
		t = transform;
		initialPosition = t.position;
		initialRotation = t.eulerAngles;
	}

	public void MoveToShotPosition(float x, float y)
	{
		Debug.Log("[Keeper] Dive to " + x + ", " + y);
		moved = true;
		diving = true;
		diveProgress = 0f;
		diveStartPosition = t.position;
		diveStartRotation = t.eulerAngles;
		// y is clamped to [0, 1] but x is not: x = 0.5 and y = 2 give an offset of (1.83, 1.2, 0)
		// from the initial position.
		diveTargetPosition = initialPosition + new Vector3(x * Reach, Mathf.Clamp01(y) * JumpHeight, 0f);
		// Rotation uses x clamped to [-1, 1] and negated, so x = 0.5 tilts the keeper by -40
		// degrees around z.
		diveTargetRotation = initialRotation + new Vector3(0f, 0f, -Mathf.Clamp(x, -1f, 1f) * DiveAngle);
	}

	void Update()
	{
		if (!diving)
			return;

		// Uses scaled time, so a dive takes 0.5 s at time scale 1 and longer when time is slowed.
		diveProgress = Mathf.Clamp01(diveProgress + Time.deltaTime / DiveTime);
		t.position = Vector3.Lerp(diveStartPosition, diveTargetPosition, diveProgress);
		t.eulerAngles = Helper.RotLerp(diveStartRotation, diveTargetRotation, diveProgress);
		// Updates stop once progress reaches 1, leaving the keeper at the target.
		diving = diveProgress < 1f;
	}

	public void Reset()
	{
		diving = false;
		moved = false;
		t.position = initialPosition;
		t.eulerAngles = initialRotation;
	}

	public string StateToString()
	{
		return t.SerializeLocal();
	}

	public void StringToState(string s)
	{
		// The dive is stopped first, so Update does not overwrite the received transform.
		diving = false;
		t.DeserializeLocal(s);
	}
}
