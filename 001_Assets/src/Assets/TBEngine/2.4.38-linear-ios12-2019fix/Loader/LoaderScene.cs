/*
 * Show logs the load and activates its GameObject.
 */
using UnityEngine;

public class LoaderScene : MonoBehaviour
{
	public void Show()
	{
		Debug.Log("[LoaderScene] Loading");
		gameObject.SetActive(true);
	}
}
