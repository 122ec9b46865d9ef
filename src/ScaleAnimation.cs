/*
 * Pulses x and y scale between 1 - limit and 1 + limit at intensity units per second, starting
 * downward from the current x scale, and resets to 1 on disable.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {

	private float direction = -1f;
	public float intensity = 1f;
	public float limit = 1f;

	private float scale;

	void Start () {
		scale = transform.localScale.x;
	}

	void Update () {
		scale += direction * intensity * Time.deltaTime;

		if (scale > 1f + limit) {
			scale = 1f + limit;
			direction = -1f;
		} else if (scale < 1f - limit) {
			scale = 1f - limit;
			direction = 1f;
		}

		transform.localScale = new Vector3 (scale, scale, 1f);
	}

	void OnDisable () {
		transform.localScale = new Vector3(1f,1f,1f);
	}
}
