using UnityEngine;

/// <summary>
/// Turns the object with the mouse: Mouse X turns it about the up axis, Mouse Y tilts it within
/// minimumY..maximumY degrees. Nothing turns while isMovementDisabled is set.
/// </summary>
public class MouseLook : MonoBehaviour
{
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	public bool isMovementDisabled = false;

	void Update()
	{
		if (isMovementDisabled)
			return;

		Vector3 angles = transform.localEulerAngles;
		float pitch = (angles.x > 180f) ? angles.x - 360f : angles.x;
		pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * sensitivityY, minimumY, maximumY);
		transform.localEulerAngles = new Vector3(pitch, angles.y + Input.GetAxis("Mouse X") * sensitivityX, angles.z);
	}
}
