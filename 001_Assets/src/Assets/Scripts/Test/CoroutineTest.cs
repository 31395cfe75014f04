/*
 * Logs Update, FixedUpdate and a coroutine resumed by WaitForFixedUpdate, so their relative order
 * per frame shows in the console.
 */
using UnityEngine;
using System.Collections;

public class CoroutineTest : MonoBehaviour
{
	void Awake()
	{
		StartCoroutine( "Rawr" );
	}
	
	void Update()
	{
		Debug.Log ("Update");
	}
	
	void FixedUpdate()
	{
		Debug.Log ("FixedUpdate");
	}
	
	IEnumerator Rawr()
	{
		while( true ) {
			Debug.Log ("FastCoroutine");
			yield return new WaitForFixedUpdate();
		}
	}
}
