/*
 * Pulses a highlight over a picked nation. Over one second its alpha falls from 1 to 0 while its
 * scale grows from 1x to 2x; at 0.5 s it is at alpha 0.5 and 1.5x. It then pauses 0.5 s and
 * repeats. SetPosition moves it and restarts the pulse, and Reset returns it to where it started.
 */
using UnityEngine;

public class NationPickIndicator : MonoBehaviour
{
	Vector3 initialScale, initialPosition;
	Transform tf;
	Material mat;
	float time = 1f;
	public bool delayed;
	public bool initialized = false;
	
	void Awake()
	{
		if (!initialized)
			Init();
	}
	
	public void Init()
	{
		tf = transform;
		mat = GetComponent<Renderer>().material;
		initialPosition = tf.position;
		initialScale = tf.localScale;
		if (delayed)
		{
			// A delayed indicator begins its first pulse 0.75 s late.
			enabled = false;
			Invoke("Enable", .75f);
		}
		initialized = true;
	}
	
	public void Reset()
	{
		tf.position = initialPosition;
	}
	
	public void SetPosition(Vector3 newPos)
	{
		try
		{
			if (!initialized)
				Init ();
			tf.SetPositionXY(newPos);
			time = 1f;
			CancelInvoke("Enable");
			enabled = true;
		} catch 
		{
			Debug.LogWarning("Hack, fix asap");
		}
	}
	
	void Enable()
	{
		gameObject.SetActive(true);
		enabled = true;
	}
	
	void Update()
	{
		time -= Time.deltaTime;
		if (time < 0)
			time = 0f;
		mat.SetAlpha(time);
		tf.localScale = initialScale * (2-time);
		if (time <= 0)
		{
			time = 1;
			enabled = false;
			Invoke("Enable", .5f);
		}
	}
	
}
