/*
 * Turns on the arrows in array order, one every 0.1 s, then hides them all at once and restarts
 * the coroutine, so the path animation loops for as long as the object runs.
 */
using UnityEngine;
using System.Collections;

public class ArrowPathScript : MonoBehaviour {

	// Use this for initialization
	public Transform[] arrows; 
	void Start () 
	{
		StartCoroutine(ShowPath());
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	IEnumerator ShowPath()
	{
		for(int i = 0 ; i < arrows.Length ; i ++)
		{
			yield return new WaitForSeconds(0.1f);
			arrows[i].gameObject.SetActive (true);
		}

		for(int i = 0 ; i < arrows.Length ; i ++)
		{
			arrows[i].gameObject.SetActive (false);
		}

		StartCoroutine (ShowPath ());

	}
}
