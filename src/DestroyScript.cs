/*
 * Destroys its game object timeOut seconds after Awake, first detaching children when
 * detachChildren is true.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour {
	public float timeOut = 1.0f;
	bool detachChildren = false; 

	void Awake () 
	{
		Invoke("DestroyNow", timeOut);
	}
	
	void DestroyNow () 
	{
		if (detachChildren) {
			transform.DetachChildren();
		}
		DestroyObject(gameObject);
	}
}
