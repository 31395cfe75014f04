using UnityEngine;

public class StartAnim : MonoBehaviour
{
	public bool win;
	
	// Use this for initialization
	void Start ()
	{
		Animator a = gameObject.GetComponent<Animator>();
		
		// Sets only one of the two parameters; the other keeps its Animator default.
		if( win )
			a.SetBool( "Won", true );
		else
			a.SetBool( "Lost", true );
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
