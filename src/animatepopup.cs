using UnityEngine;
using System.Collections;

public class animatepopup : MonoBehaviour {


	public Vector3[] positions;

	int index=0;
	public float interval;
	// Use this for initialization
	void Start () {
		StartCoroutine (Animateflare ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator Animateflare(){
		while (true) {

			// Moves through positions in order and wraps with modulo, so the array must not be
			// empty.
			LeanTween.moveLocal (this.gameObject, positions [index % positions.Length], interval);
			// Waiting the tween's own duration starts each move just as the previous one ends.
			yield return new WaitForSeconds (interval);
			index++;
		}
	}

}
