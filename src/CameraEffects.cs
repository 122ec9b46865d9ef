using UnityEngine;
using System.Collections;

/// <summary>
/// On the camera holder: a short shake when the tank fires, and a zoom button that switches the
/// camera's field of view between its own value and zoomedFieldOfView.
/// </summary>
public class CameraEffects : MonoBehaviour
{
	public float shakeTime = 0.2f;
	public float shakeAmount = 0.1f;
	public float zoomedFieldOfView = 30f;

	private Vector3 restPosition;
	private Camera cam;
	private float normalFieldOfView;
	private bool isZoomed = false;

	void Start()
	{
		restPosition = transform.localPosition;
		cam = GetComponentInChildren<Camera>();
		normalFieldOfView = cam.fieldOfView;
	}

	/// <summary>
	/// A new shake restarts the running one; every shake ends back at the rest position.
	/// </summary>
	public void fireShakeCamera()
	{
		StopCoroutine("shake");
		StartCoroutine("shake");
	}

	IEnumerator shake()
	{
		float time = 0f;
		while (time < shakeTime)
		{
			transform.localPosition = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
			time += Time.deltaTime;
			yield return null;
		}
		transform.localPosition = restPosition;
	}

	public void changeZoom()
	{
		isZoomed = !isZoomed;
		cam.fieldOfView = isZoomed ? zoomedFieldOfView : normalFieldOfView;
	}
}
