using UnityEngine;

public class StartKeyBlinking : MonoBehaviour {

	public bool is_hammer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
		void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (is_hammer) {
				GameObject hmr = GameObject.FindGameObjectWithTag ("hammerBtn");
				if ((other.tag == Constants.TANK3D_TAG_PLAYER) && (hmr) && (hmr.activeSelf)) {
						hmr.GetComponent<KeyBlinking> ().makeItBlink ();
				}
		} else {
				GameObject go = GameObject.FindGameObjectWithTag ("KeyToOpen");

				if ((other.tag == Constants.TANK3D_TAG_PLAYER) && (go) && (go.activeSelf)) {
						go.GetComponent<KeyBlinking> ().makeItBlink ();
				}
		}
	}
}
