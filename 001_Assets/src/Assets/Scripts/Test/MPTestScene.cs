/*
 * Test scene that serializes one dragged object's local transform and applies received GameState
 * data to the other object. Awake treats two as the local object and one as the opponent, and
 * turns off the opponent's collider. OnGUI calls SendState on every GUI event until STOP is
 * pressed.
 */
using UnityEngine;

public class MPTestScene : MonoBehaviour
{
	public MPTestThing
	one,
	two;
	
	Transform
	mineTrans,
	opponentTrans;
	
	bool sendEveryFrame = true;
	
	void Awake ()
	{
		mineTrans = two.transform;
		opponentTrans = one.transform;
		
		one.GetComponent<Collider>().enabled = false;
	}
	
	void OnDestroy()
	{
	}
	
	
	void Update()
	{
	}
	
	
	void SendState()
	{
		string stateString = mineTrans.SerializeLocal();
	}
	
	void DataReceived(Message message)
	{
		if( message.id == MessageID.GameState ) {
			opponentTrans.DeserializeLocal( message.data );
		}
		else {
			Debug.Log ("WTF");
		}
	}
	
	void OnGUI()
	{
		if( sendEveryFrame ) SendState();
		
		if( GUI.Button( new Rect( 0, 0, 50, 50 ), "STOP" ) ) {
			sendEveryFrame = false;
			CancelInvoke( "SendState" );
		}
		
		if( GUI.Button( new Rect( 50, 0, 50, 50 ), "Start" ) ) {
			// The Start buttons repeat SendState every 17, 20, 25 or 33 ms. Each press adds
			// another repeat, and STOP's CancelInvoke by name cancels all of them together.
			InvokeRepeating( "SendState", 0.0f, 17.0f/1000.0f );
		}
		
		if( GUI.Button( new Rect( 100, 0, 50, 50 ), "Start2" ) ) {
			InvokeRepeating( "SendState", 0.0f, 20.0f/1000.0f );
		}
		
		if( GUI.Button( new Rect( 150, 0, 50, 50 ), "Start3" ) ) {
			InvokeRepeating( "SendState", 0.0f, 25.0f/1000.0f );
		}
		
		if( GUI.Button( new Rect( 200, 0, 50, 50 ), "Start4" ) ) {
			InvokeRepeating( "SendState", 0.0f, 33.0f/1000.0f );
		}
	}
}
