using UnityEngine;

/// <summary>
/// Camera follow: keeps the camera distance behind the target and height above it, easing into
/// the target's heading and height, and looking at the target. distance and height are shared, so
/// the debug buttons can tune them.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public static float distance = 10.0f;
	public static float height = 5.0f;

	public Transform target;

	private const float heightDamping = 2.0f;
	private const float rotationDamping = 3.0f;

	void LateUpdate()
	{
		if (target == null)
			return;

		float yaw = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
		float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);

		Vector3 position = target.position - Quaternion.Euler(0f, yaw, 0f) * Vector3.forward * distance;
		position.y = y;
		transform.position = position;
		transform.LookAt(target);
	}
}
