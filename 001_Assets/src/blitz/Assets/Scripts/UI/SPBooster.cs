/*
 * A booster that rides on a shield by becoming its child at the shield's origin. Release returns
 * it to levelController and hides it.
 */
using UnityEngine;

public class SPBooster : MonoBehaviour
{
	public Transform levelController;

	public void Place(Transform shield)
	{
		transform.parent = shield;
		transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
		Debug.Log("[Booster] On " + shield.name);
	}

	public void Release()
	{
		// Reparenting it back keeps it alive when the shield it sat on is destroyed.
		transform.parent = levelController;
		gameObject.SetActive(false);
	}
}
