/*
 * Keeps this object turned toward the main camera every frame; when isPointer is set, it also bobs
 * up by magnitude and back in a one-second ping-pong loop.
 */
using UnityEngine;

public class SceneToUIPosition : MonoBehaviour {
	Camera mainCam;
    [SerializeField]private bool isPointer;
    [SerializeField]private float magnitude=5.0f;
	// Use this for initialization
	void Start () {
		mainCam = Camera.main;
            if (isPointer)
            {
                LeanTween.moveLocalY(this.gameObject, this.transform.localPosition.y + magnitude, 1f).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
            }
	}
	// Update is called once per frame
	void Update () {
		this.transform.LookAt(mainCam.transform);
	}
}
