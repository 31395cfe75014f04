/*
 * Drives the referee's coin-flip animation through the Animator's "AnimNum" integer; a queued
 * number is applied a second later unless SetAnim cancels it first. Init must run first.
 */
using UnityEngine;

public class CoinFlipAnim : MonoBehaviour {

	public Animation coinFlipAnim;
	private Animator animator;
	private int animID = Animator.StringToHash("AnimNum");
	private int queuedAnimNum;

	public void Init () {
		animator = GetComponent<Animator>();
	}

	public void SetAnim (int animNum) {
		CancelInvoke("FireQueuedAnim");
		animator.SetInteger(animID, animNum);
		coinFlipAnim.Play();
	}

	public void SetQueuedAnim (int animNum) {
		queuedAnimNum = animNum;
		this.Reinvoke("FireQueuedAnim", 1f);
	}

	public void FireQueuedAnim () {
		animator.SetInteger(animID, queuedAnimNum);
	}
}
