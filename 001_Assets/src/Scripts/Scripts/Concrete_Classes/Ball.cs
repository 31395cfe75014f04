using UnityEngine;

/// <summary>
/// Moves either by its own rigidbody physics or, once enabled by SetNextPos, by interpolating
/// toward positions received as data.
/// </summary>
public class Ball : MonoBehaviour
{	
	// Position, scale and rotation of the ball when the match started
	protected Vector3 initialPosition;
	protected Vector3 initialScale;
	protected Quaternion initialRotation;

	protected Transform t; // Local transform of the ball
	protected Rigidbody rb; // Rigidbody component of the ball
	protected Vector3 velocity = Vector3.zero; // used to store velocity when pausing physics because unity has a bug where rb.velocity always returns Vector3.zero when physics are paused
	protected Vector3 angVelocity; // Same as comment above (was needed at some point but could in the future be safely removed and replaced with 'rb.velocity')
	
	private TrailRenderer tr;
    // Layer of the keeper GameObject
    private int keeperLayer;
    // Flag set once the ball has been pushed back by the keeper
    private bool keeperHit = false;

	// Seconds remaining until the physics will be in sync (used when enabling physics)
	private float interpolationTime;
	// Variables for remote ball interpolation
	private Vector3 lastPos;
	private Vector3 newPos;
	private Vector3 lastRot;
	private Vector3 newRot;

	public bool playerBall;
	public bool isFired;

	void Awake()
	{
		t = transform;
		rb = GetComponent<Rigidbody>();
		tr = GetComponent<TrailRenderer>();
        keeperLayer = LayerMask.NameToLayer("Keeper");
		rb.isKinematic = false;

		initialPosition = lastPos = newPos = t.position;
		initialScale = t.localScale;
		initialRotation = t.rotation;
		lastRot = newRot = initialRotation.eulerAngles;

		rb.Sleep();
	}

	void Start()
	{
		// The component stays off so FixedUpdate does not interpolate until SetNextPos turns it
		// on; physics still runs while it is disabled.
		enabled = false;
	}

	public void Fire(ShotInfo shotInfo)
	{
		// The shot direction's length sets the speed. For example, a 275-unit shot direction
		// becomes an instant velocity change of 22.
		rb.AddForce(shotInfo.direction * 0.08f, ForceMode.VelocityChange);
		rb.AddTorque(Random.insideUnitSphere * 500f);
        isFired = true;
	}

	public void Reset()
	{
        isFired = false;
		tr.enabled = false;
		// The trail is off while the ball jumps back to its start point, and it is turned on again
		// 0.5 s later.
		this.Reinvoke("ReenableTrailRenderer", 0.5f);		
		enabled = false;
        keeperHit = false;
		
		// Set rotation to (0f, 0f, 0f)
		t.rotation = Quaternion.identity;
		// Detach from any parent first so that scale, position and rotation below are set in world
		// terms.
		t.parent = null;
		t.localScale = initialScale;
		t.position = initialPosition;
		t.rotation = initialRotation;
		
		// Put ball to sleep
		rb.Sleep();		
		GetComponent<Collider>().enabled = true;	
		rb.isKinematic = false;		
		rb.angularVelocity = rb.velocity = Vector3.zero;
		rb.interpolation = RigidbodyInterpolation.Interpolate;
		
		// Reset position
		lastPos = newPos = initialPosition;

		// Reset rotation
		lastRot = newRot = initialRotation.eulerAngles;
	}

	void ReenableTrailRenderer()
	{
		tr.enabled = true;
	}

	public void PushBack()
	{
        // This is an opposite-sign z push against the shot, which always has a positive z from
        // CreateShotInfo.
        rb.AddForce(0f, 0f, -20f, ForceMode.VelocityChange);
        keeperHit = true;
	}

    private void OnTriggerEnter(Collider col)
    {
        // keeperHit limits this to one push-back per shot, until Reset clears it.
        if (!keeperHit && col.gameObject.layer == keeperLayer)
        {
            this.PushBack();
        }
    }

	public void FixedUpdate()
	{
		interpolationTime -= Time.fixedDeltaTime;
		// When time runs out the component disables itself, and this last step uses progress 1 so
		// the ball lands exactly on newPos.
		if (interpolationTime <= 0f) {
			enabled = false;
			interpolationTime = 0f;
		}

		// Store interpolation progress from 0 (start) to 1 (end)
		float progress = 1f - interpolationTime / 0.09f;

		t.position = Vector3.Lerp(lastPos, newPos, progress);
		t.eulerAngles = Helper.RotLerp(lastRot, newRot, progress);
	}

	/// <summary>
	/// Expects at least 27 characters: three 5-character positions in hundredths, then three
	/// 4-character rotations in whole degrees. "00150" gives 1.5. int.Parse throws on short or
	/// non-numeric data.
	/// </summary>
	public void SetNextPos(string data)
	{
		Vector3 pos, rot;

		// Userd for MP remote ball
		pos.x = 0.01f * int.Parse(data.Substring(0, 5));
		pos.y = 0.01f * int.Parse(data.Substring(5, 5));
		pos.z = 0.01f * int.Parse(data.Substring(10, 5));

		int i = 15;
		rot.x = int.Parse(data.Substring(i, 4));
		rot.y = int.Parse(data.Substring(i + 4, 4));
		rot.z = int.Parse(data.Substring(i + 8, 4));

		SetNextPos(pos, rot);
	}

	public void SetNextPos(Vector3 nextPos, Vector3 nextRot)
	{
		enabled = true;
		interpolationTime = 0.09f;
		// Starts from the current pose, so a new packet arriving mid-glide continues smoothly
		// instead of jumping.
		lastPos = t.position;
		newPos = nextPos;
		lastRot = t.eulerAngles;
		newRot = nextRot;
	}

	public void Pause()
	{
		// Velocities are captured before the body becomes kinematic.
		velocity = rb.velocity;
		angVelocity = rb.angularVelocity;	
		rb.isKinematic = true;
	}

	public void Resume()
	{
		rb.isKinematic = false;
		// Velocities are restored only after the body is non-kinematic and awake again.
		rb.WakeUp();
		rb.velocity = velocity;
		rb.angularVelocity = angVelocity;
	}

	public void SwitchToPhysicsMode()
	{
		GetComponent<Collider>().enabled = true;
		rb.isKinematic = false;
        rb.useGravity = true;
		rb.interpolation = RigidbodyInterpolation.Interpolate;
	}

	public void SwitchToKinematicMode()
	{
		GetComponent<Collider>().enabled = false;
		rb.isKinematic = true;
        rb.useGravity = false;
		rb.interpolation = RigidbodyInterpolation.None;
	}

	public string StateToString()
	{
		return transform.SerializeLocal();
	}

    public void StringToState(string stateString)
	 {
		transform.DeserializeLocal(stateString);
	}

	public void Hide()
	{
		enabled = false;
		gameObject.SetActive(false);
	}

	public void Show()
	{
		enabled = true;
		gameObject.SetActive(true);
	}
}
