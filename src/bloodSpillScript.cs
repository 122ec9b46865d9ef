/*
 * Hides a blood pool at start with zero scale; on request it waits one second, then grows it to a
 * random size over three to six seconds.
 */
using UnityEngine;
using System.Collections;

public class bloodSpillScript : MonoBehaviour 
{	
	public GameObject bloodSpill;

    // Use this for initialization
	void Start () 
	{
        bloodSpill.transform.localScale = Vector3.zero;
	}
	
	public void spillBloodHandler()
	{
		StartCoroutine(spillBlood());
	}

    public IEnumerator spillBlood()
    {		
		yield return new WaitForSeconds(1);
		Vector3 scaleTo=new Vector3(Random.Range(0.2f,0.4f),Random.Range(0.2f,0.4f),Random.Range(0.2f,0.4f));
	    LeanTween.scale(bloodSpill, scaleTo, Random.Range(3.0f,6.0f));
    }
}
