/*
 * Keeps a flat shadow object under each registered transform by copying its x and z every frame at
 * the height floorY. AddShadow registers a transform and spawns a ball or player shadow as a
 * child, which keeps the two lists aligned by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShadowController : MonoBehaviour
{
	public List<Transform> shadowedObjects;
	public List<Transform> shadows;
	public Transform ballShadow;
	public Transform playerShadow;
	int shadowNum;
	public float floorY;
	bool isInitialized = false;
	
	void Init(){
		shadowNum = 0;
		this.enabled = false;
		isInitialized = true;
	}
	
	/// <summary>
	/// When nothing was added before Start, shadowNum becomes 3, so the serialized lists must
	/// already hold three pairs.
	/// </summary>
	void Start()
	{
	if(!isInitialized){
		Init();
		shadowNum = 3;
		this.enabled = true;
		}
	}
	
	public void AddShadow(Transform tf, bool largeShadow){
		if(!isInitialized){
			Init();
		}
		
		shadowedObjects.Add(tf);
		
		Transform obj;
		
		if(largeShadow){
			obj = Instantiate(playerShadow);
		}else{
			obj = Instantiate(ballShadow);
		}
		
		obj.parent = transform;
		
		shadows.Add(obj);
		shadowNum = shadowedObjects.Count;
		this.enabled = true;
	}
	
	/// <summary>
	/// Transforms that were never registered are ignored.
	/// </summary>
	public void ToggleShadowFor(Transform shadowedObject, bool enable){
		int index = shadowedObjects.IndexOf(shadowedObject);
		if(index != -1){
			shadows[index].gameObject.SetActive(enable);
		}
	}
	
	void Update()
	{
		for(int i = 0; i < shadowNum; i++){
			Vector3 pos = shadowedObjects[i].position;
			shadows[i].position = new Vector3(pos.x, floorY, pos.z);
		}
	}
}
