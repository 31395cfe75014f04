/*
 * Each frame, takes the string from keeper.StateToString() and applies it to this armature.
 * StateToString joins each bone's SerializeLocal with '.' and puts the root transform last.
 * StringToState splits on '.', gives the pieces to the bones in order and the final piece to the
 * root. The pieces hold only digits and signs, so '.' never occurs inside one. Both sides need the
 * same bone count and order.
 */
using UnityEngine;

public class SeriTest : MonoBehaviour
{
	public Keeper keeper;
	Transform t;
	
	public Transform armature;
	Transform[] armatureStructure;
	
	void Awake ()
	{
		t = transform;
		
		armatureStructure = armature.GetComponentsInChildren<Transform>();
	}
	
	void Update ()
	{
		StringToState( keeper.StateToString() );
	}
	
	public string StateToString()
	{
		string stateString = string.Empty;
		
		foreach( Transform bone in armatureStructure ) {
			stateString += bone.SerializeLocal() + ".";
		}
		
		stateString += t.SerializeLocal();
		
		return stateString;
	}
	
	public void StringToState(string stateString)
	{
		string[] strings = stateString.Split( '.' );
		
		for( int i = 0; i < strings.Length - 1; ++i ) {
			armatureStructure[i].DeserializeLocal( strings[i] );
		}
		
		t.DeserializeLocal( strings[strings.Length - 1] );
	}
}
