using UnityEngine;

public class critical_shot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnEnable() {

        // No second pulse starts while any tween runs on this object; it does six ping-pong loops
        // of half a second.
        if (!LeanTween.isTweening(gameObject))
            LeanTween.scale(gameObject, new Vector3(1.412360f, 1.412360f, 1.412360f), 0.5f).setLoopPingPong().setLoopCount(6);
    }



}
