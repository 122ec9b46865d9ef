/*
 * Inspector data for a civilian: an ID from 0 to 4 and a walk or run movement type.
 */
using UnityEngine;

public class Civilians_requirements : MonoBehaviour {

	[Range (0, 4)]
	public int civID;

	public enum movement_type {
		WALK,
		RUN
	};

	public movement_type type;

}
