/*
 * Each time the object is enabled, waits delay seconds and then tweens its local position to
 * positionTarget with iTween, either once or ping-ponging endlessly when shouldLoop is set. The
 * local position recorded in Awake is restored on disable when shouldResetOnDisable is set.
 */
using UnityEngine;
using System.Collections;

public class AnimatedMoveToPosition : MonoBehaviour
{
	public Vector3 positionTarget;
	private Vector3 positionOrignal;
	public float time=1f;
	public float delay=.1f;
	
	public bool shouldResetOnDisable=false;
	public bool shouldAnimate=true;
	public bool shouldLoop=false;
	public iTween.EaseType easetype=iTween.EaseType.linear;
	// Use this for initialization
	void Awake()
	{
		
		positionOrignal=transform.localPosition;
		
		
	}
	
	
	void OnEnable ()
	{

		// Without animation, the object jumps straight to the target, but only when
		// reset-on-disable is also set.
		if(shouldAnimate)
			StartCoroutine(startAfterDelay());
		else if(shouldResetOnDisable)
			transform.localPosition=positionTarget;
	}
	
	void OnDisable ()
	{
			if(shouldResetOnDisable)
				transform.localPosition=positionOrignal;
		
	}
	
	IEnumerator startAfterDelay()
	{
		yield return new WaitForSeconds(delay);
		if(!shouldLoop)
			iTween.MoveTo(this.gameObject,iTween.Hash("position",positionTarget,"time",time,"islocal",true,"easetype",easetype));
		else
			iTween.MoveTo(this.gameObject,iTween.Hash("position",positionTarget,"time",time,"islocal",true,"easetype",easetype,"looptype",iTween.LoopType.pingPong));
	}
	
	
}
