/*
 * A trophy cup that shows a lock sign and is grayed out when its number is above
 * Global.unlockedTrophy.
 */
using UnityEngine;

public class Cup : MonoBehaviour
{
	public int cupNum;
	public GameObject sign;

	Material mat;

	/// <summary>
	/// Caches the renderer's material, so SetLock works only after Init.
	/// </summary>
	public void Init()
	{
		mat = GetComponent<Renderer>().material;
	}

	public void SetLock()
	{
		// Cups numbered up to and including unlockedTrophy count as unlocked; cup 2 with
		// unlockedTrophy 2 is unlocked.
		bool unlocked = cupNum <= Global.unlockedTrophy;
		sign.SetActive(!unlocked);
		mat.SetGray(unlocked ? 1f : 0.5f);
	}

	public void DisableSign()
	{
		sign.SetActive(false);
	}
}
