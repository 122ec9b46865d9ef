using UnityEngine;

/// <summary>
/// On the main camera: turns the rig the camera hangs from (or the camera itself when it has no
/// parent) so the level is seen from the side its definition chose in Constants.SelectedCamAngle.
/// DEFAULT keeps the rig as placed in the scene.
/// </summary>
public class CameraSecondOption : MonoBehaviour
{
	public void setCamAngle()
	{
		float yaw;
		switch (Constants.SelectedCamAngle)
		{
		case Constants.CAMERA_ANGLE.FORWARD:
			yaw = 0f;
			break;
		case Constants.CAMERA_ANGLE.BACKWARD:
			yaw = 180f;
			break;
		case Constants.CAMERA_ANGLE.LEFT_RIGHT:
			yaw = 90f;
			break;
		case Constants.CAMERA_ANGLE.RIGHT_LEFT:
			yaw = 270f;
			break;
		default:
			return;
		}

		Transform rig = (transform.parent != null) ? transform.parent : transform;
		Vector3 angles = rig.eulerAngles;
		rig.eulerAngles = new Vector3(angles.x, yaw, angles.z);
	}
}
