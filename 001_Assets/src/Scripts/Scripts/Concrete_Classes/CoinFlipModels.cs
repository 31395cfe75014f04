using UnityEngine;

public class CoinFlipModels : MonoBehaviour {

	// Player and opponent materials
	public Material coinFlipPlayerMat;
	public Material coinFlipOpponentMat;

	// Referee anim component
	public CoinFlipAnim refereeAnim;

	/// <summary>
	/// Must run before the referee animation is used, since it looks up the Animator.
	/// </summary>
	public void Init () {
		refereeAnim.Init();
	}

	// Enables or disables models
	public void Toggle (bool enable) {
		gameObject.SetActive(enable);
	}
}
