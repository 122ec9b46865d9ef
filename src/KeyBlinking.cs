/*
 * Pulses the object's scale to (X,Y,Z) and back for six ping-pong loops; calls made while a tween
 * is running are ignored.
 */
using UnityEngine;

public class KeyBlinking : MonoBehaviour {

	public float X;
	public float Y;
	public float Z;
	private int id;
	public float TimeToCompleteTween;

	public void makeItBlink()
	{
		if (!LeanTween.isTweening(this.gameObject))
		LeanTween.scale(this.gameObject, new Vector3(X, Y, Z), TimeToCompleteTween).setLoopPingPong().setLoopCount(6);

	}
}
