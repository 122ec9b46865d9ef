/*
 * Spins the object in one of two modes. With isCircularRotate false, LeanTween swings it on Y to
 * angle and back over time seconds, looping from Awake. With it true, each physics step turns it
 * at 100 degrees per second about the local axis chosen by Direction.
 */
using UnityEngine;

public class RotationAnimScript : MonoBehaviour {
	public enum Directions : int{UP, DOWN, LEFT, RIGHT, FORWARD, BACK};
	public bool isCircularRotate;
	public Directions Direction = Directions.UP;
	public float angle = 400f;
	public float time = 2f;
	
	void  Awake (){
		if(!isCircularRotate)
			LeanTween.rotateY (gameObject,angle,time).setLoopPingPong();
	}

    void Start () {
    }
	
	void  FixedUpdate (){
		if(isCircularRotate)
			RotateStart ();
	}
	
	void RotateStart()
	{
		switch(Direction)
		{
			case Directions.UP:
				// Multiplying on the right turns about the object's own axes; DOWN, LEFT and BACK
				// spin opposite to UP, RIGHT and FORWARD.
				transform.localRotation *= Quaternion.AngleAxis(100.0f * Time.deltaTime, Vector3.up);	
				break;

			case Directions.DOWN:
				transform.localRotation *= Quaternion.AngleAxis(100.0f * Time.deltaTime, Vector3.down);	
				break;

			case Directions.LEFT:
				transform.localRotation *= Quaternion.AngleAxis(100.0f * Time.deltaTime, Vector3.left);	
				break;
			case Directions.RIGHT:
				transform.localRotation *= Quaternion.AngleAxis(100.0f * Time.deltaTime, Vector3.right);	
				break;
			case Directions.FORWARD:
				transform.localRotation *= Quaternion.AngleAxis(100.0f * Time.deltaTime, Vector3.forward);	
				break;
			case Directions.BACK:
				transform.localRotation *= Quaternion.AngleAxis(100.0f * Time.deltaTime, Vector3.back);	
				break;
		}
	}
}
