/*
 * Holds two inspector-set transforms, an enter position and an exit point.
 */
using UnityEngine;

public class Switch_positions : MonoBehaviour {
	public Transform enter_position;
	public Transform exit_point;
}
