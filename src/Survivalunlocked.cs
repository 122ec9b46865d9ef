/*
 * On start, raises the stored survival best to the last survival result if that is higher, then
 * shows both values; Tweena starts an endless scale pulse.
 */
using UnityEngine;

public class Survivalunlocked : MonoBehaviour {

	// Use this for initialization
	public GameObject locked;
	public GameObject unlocked;
	public TextMesh survmax;
	public TextMesh survLast;
	void Start () {
		// Updating the maximum before reading it means the displayed best is never below the last
		// result.
		if (PreferenceManager.getSurvLast () > PreferenceManager.getSurvivalMax ()) {
			PreferenceManager.setSurvivalMax(PreferenceManager.getSurvLast());		
		}
	survmax.text = PreferenceManager.getSurvivalMax ().ToString();
	survLast.text = PreferenceManager.getSurvLast().ToString();
		}

	
	// Update is called once per frame
	void Update () {
	
	}
	public void Tweena()
	{
		// Ping-pong looping swings the scale between its current size and 1.05 without end.
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale",new Vector3(1.05f,1.05f,1.05f),"time",0.5f,"looptype",iTween.LoopType.pingPong));

	}
}
