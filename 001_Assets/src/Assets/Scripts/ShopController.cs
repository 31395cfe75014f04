/*
 * Shows or hides the shop by activating or deactivating its own GameObject.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
	public void Toggle(bool on)
	{
		gameObject.SetActive(on);
	}
}
