using UnityEngine;

public class HintsSerialActivation : MonoBehaviour {

	public HintDesc[] Hints;
	public int currentHintnumber;

	private bool flag = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Each frame, the current hint's object is shown once that hint is flagged active and the
		// session's kills reach its required count.
		if (Hints [currentHintnumber].IsAcTive) {
			
			if (Hints [currentHintnumber].enemiesNeedtokilled <= Constants.enemieskilledinSession) {
				if(Hints [currentHintnumber].gameObject.activeSelf == false){
				Hints [currentHintnumber].gameObject.SetActive (true);
				}

			}
		}

	}
}
