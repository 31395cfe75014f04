/*
 * Touch-up handler that shakes this object and adds 1000 currency.
 */
using UnityEngine;

public class Cheats : MonoBehaviour {

	void OnTouchUp() {
		Debug.Log("CHEATS");
		iTween.ShakeScale(gameObject, Vector3.one * 1.3f, 0.5f);
		Global.Currency += 1000;
	}
}
