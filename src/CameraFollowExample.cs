using UnityEngine;

/// <summary>
/// Lets the player swing the camera round: while the screen is held, a sideways drag turns this
/// object about the up axis.
/// </summary>
public class CameraFollowExample : MonoBehaviour
{
	public float rotationSpeed = 5f;

	void Update()
	{
		if (Input.GetMouseButton(0))
			transform.Rotate(0f, Input.GetAxis("Mouse X") * rotationSpeed, 0f, Space.World);
	}
}
