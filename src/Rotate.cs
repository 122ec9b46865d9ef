/*
 * Spins the object about a chosen local axis every physics step and, for first-aid bags, also
 * pulses its scale. Direction picks the axis; ALL uses the diagonal (1,1,1).
 */
using UnityEngine;
public class Rotate : MonoBehaviour
{

	public enum Directions{UP,DOWN,LEFT,RIGHT,FORWARD,BACK,ALL};

	public Directions Direction;

	public bool isFirstAidBag;

	/// <summary>
	/// The pulse grows to 1.3 times the starting local scale over 0.5 seconds, then ping-pongs
	/// back.
	/// </summary>
	float AnimationScale = 1.3f;
	float AnimationSpeed = 0.5f;

	void Start(){
		if(isFirstAidBag){

			LeanTween.scale(gameObject,gameObject.transform.localScale * AnimationScale,AnimationSpeed).setLoopPingPong();
		}
	}

	void FixedUpdate ()
	{


		if (Direction == Directions.UP) {		
			// Rotation is 100 degrees per second: Time.deltaTime inside FixedUpdate is the fixed
			// step, so a 0.02 s step turns the object 2 degrees.
			transform.localRotation *= Quaternion.AngleAxis (100 * Time.deltaTime, Vector3.up);
		} else if (Direction == Directions.DOWN) {		
			transform.localRotation *= Quaternion.AngleAxis (100 * Time.deltaTime, Vector3.down);
		} else if (Direction == Directions.LEFT) {		
			transform.localRotation *= Quaternion.AngleAxis (100 * Time.deltaTime, Vector3.left);
		} else if (Direction == Directions.RIGHT) {		
			transform.localRotation *= Quaternion.AngleAxis (100 * Time.deltaTime, Vector3.right);
		} else if (Direction == Directions.FORWARD) {		
			transform.localRotation *= Quaternion.AngleAxis (100 * Time.deltaTime, Vector3.forward);
		} else if (Direction == Directions.BACK) {		
			transform.localRotation *= Quaternion.AngleAxis (100 * Time.deltaTime, Vector3.back);
		} else if (Direction == Directions.ALL) {		
			transform.localRotation *= Quaternion.AngleAxis (100 * Time.deltaTime, Vector3.one);
		}
	}

}
