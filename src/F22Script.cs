using UnityEngine;

public class F22Script : MonoBehaviour
{
	public Transform [] WayPoints;

	// Use this for initialization
	System.Collections.IEnumerator Start ()
	{
	
		while (true) {
			iTween.PutOnPath (gameObject, WayPoints, 1);
			yield return null;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
