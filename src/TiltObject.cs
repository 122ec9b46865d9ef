/*
 * On start, iTween rotates this object toward z = zValue over the set time, repeating with the
 * chosen loop and ease types.
 */
using UnityEngine;

public class TiltObject : MonoBehaviour {

	public float time  = 1.7f;
	public float zValue  = -800;
	public iTween.EaseType ease = iTween.EaseType.easeInOutBounce;
	public iTween.LoopType looptype = iTween.LoopType.pingPong;
	// Use this for initialization
	void Start () {
		iTween.RotateTo(gameObject, iTween.Hash("z", zValue , "time", time, "looptype", looptype, "easetype", ease  ));	
	}  

}
