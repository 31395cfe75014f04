/*
 * Cues the keeper start clip and each frame sets its playback time from animTime.
 */
using UnityEngine;

public class AnimTest : MonoBehaviour {

	Animation anim;
	public float animTime;
	
	void Awake () {
		anim = GetComponent<Animation>();
	}
	
	void Start () {
		anim.Play("keeper_start_possition");
	}
	
	void Update ()
	{
		anim["keeper_start_possition"].time = animTime;
	}
}
