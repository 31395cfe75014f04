/*
 * Stores the payload passed to Create, then destroys its own GameObject after simulatedPing
 * seconds, counted down in fixed steps. With 0.3 s and a 0.02 s fixed step, that is about 15 fixed
 * updates.
 */
using UnityEngine;
using System.Collections;

public class DelayedMessage : MonoBehaviour
{
	public static float simulatedPing = 0.300f;
	
	byte[] bytes;
	
	public void Create(byte[] bytes)
	{
		this.bytes = bytes;
		StartCoroutine( "Coro" );
	}
	
	IEnumerator Coro()
	{
		float timeLeft = simulatedPing;
		
		while( timeLeft > 0.0f ) {
			timeLeft -= Time.fixedDeltaTime;
			yield return new WaitForFixedUpdate();
		}
		
		Pop();
		
		yield return null;
	}
	
	void Pop()
	{
		Destroy( gameObject );
	}
}
