using UnityEngine;

public class AnimSet : MonoBehaviour
{

	public float animTime;

	// Use this for initialization
	void Awake ()
	{
		// Speed 0 freezes the clip so Update can scrub it manually through animTime.
		GetComponent<Animation>()["right_high_catch"].speed = 0.0f;
		GetComponent<Animation>().Play();
	}
	
	// Update is called once per frame
	void Update ()
	{
		GetComponent<Animation>()["right_high_catch"].time = animTime;
	}
}
