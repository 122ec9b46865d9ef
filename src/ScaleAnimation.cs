using UnityEngine;

public class ScaleAnimation : MonoBehaviour {

	private float offset = -1f;
	public float intensity = 1f;
	public float limit = 1f;

	private float sc;

	void Start () {
		sc = transform.localScale.x;
	}

	/// <summary>
	/// Shrinks first, then bounces between 1 - limit and 1 + limit; z always stays 1.
	/// </summary>
	void Update () {
		sc += offset * intensity * Time.deltaTime;

		if (sc > 1f + limit) {
			sc = 1f + limit;
			offset = -1f;
		} else if (sc < 1f - limit) {
			sc = 1f - limit;
			offset = 1f;
		}

		transform.localScale = new Vector3 (sc, sc, 1f);
	}

	/// <summary>
	/// Resets to unit scale, not to the scale read in Start.
	/// </summary>
	void OnDisable () {
		transform.localScale = new Vector3(1f,1f,1f);
	}
}
