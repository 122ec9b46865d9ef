using UnityEngine;

/// <summary>
/// Two-joystick tank control: the move joystick drives and steers the tank, the turret joystick's
/// sideways push turns the turret.
/// </summary>
public class DoubleJoyStickController : MonoBehaviour
{
	public ShipController Tank;
	public CNAbstractController MoveJoystick;
	public CNAbstractController TurretJoystick;

	void Update()
	{
		Tank.ControlChanged(new Vector3(MoveJoystick.GetAxis("Horizontal"), MoveJoystick.GetAxis("Vertical"), 0f));

		float turn = TurretJoystick.GetAxis("Horizontal");
		if (turn > 0)
			Tank.turnTurretRight(turn);
		else if (turn < 0)
			Tank.turnTurretLeft(-turn);
	}
}
