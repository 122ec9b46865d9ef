/*
 * Mirrors one TextMesh's text into another, once on enable and then every 0.3 seconds while
 * continous is set, until the object is disabled.
 */
using UnityEngine;
using System.Collections;

public class CopyTextOnEnable : MonoBehaviour {

	public TextMesh source, destination;
	public bool continous;

	void OnEnable () {	
		destination.text = source.text;
		if(continous)
			StartCoroutine(slowUpdate());
	}

	IEnumerator slowUpdate()
	{
		while( gameObject.activeSelf)
		{
			yield return new WaitForSeconds(0.3f);
			destination.text = source.text;
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}	

	/// <summary>
	/// Pushes source text into destination at once on every instance that FindObjectsOfType
	/// returns.
	/// </summary>
	public static void ForceUpdateAll()
	{
		CopyTextOnEnable[] allTexts = GameObject.FindObjectsOfType<CopyTextOnEnable>();
		for(int i = 0; i< allTexts.Length; i++)
			allTexts[i].destination.text = allTexts[i].source.text;
	}

}
