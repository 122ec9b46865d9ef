/*
 * Moves this object in local space to one of the positions in positionTarget with an iTween tween,
 * either at once or after a delay in a coroutine. Both paths stop any iTween already running on
 * the object first, and either can deactivate the object once the move ends.
 */
using UnityEngine;
using System.Collections;

public class AnimateTweenUsingPositionArray : MonoBehaviour
{
	public Vector3[] positionTarget;
	public float time=0.7f;
	public iTween.EaseType easetype=iTween.EaseType.linear;
	
	public 	void MoveToPostion(int i)
	{
		MoveToPostion(i,false,0f);
	
	}
	
	
	public 	void MoveToPostion(int i,bool shouldDisableAfterFinish,float delay)
	{
		// Indexes at or past the array length are ignored without any effect.
		if(i<positionTarget.Length)
		{
			// A zero delay takes the direct path, which disables through iTween's oncomplete
			// message; any other delay uses the coroutine.
			if(delay==0f)
				startWithoutDelay(i,shouldDisableAfterFinish);
			else
				StartCoroutine(startAfterDelay(i,shouldDisableAfterFinish,delay,()=>{}));
			
		}
	}
	
	/// <summary>
	/// Unlike the overload above, this one always uses the coroutine, even for a zero delay, so
	/// onComplete runs after the wait.
	/// </summary>
	public 	void MoveToPostion(int i,bool shouldDisableAfterFinish,float delay,System.Action onComplete)
	{
		if(i<positionTarget.Length)
		{
			StartCoroutine(startAfterDelay(i,shouldDisableAfterFinish,delay,onComplete));
		}
	}
	
	
	IEnumerator startAfterDelay(int i,bool shouldDisable,float delay,System.Action onComplete)
	{
		yield return new WaitForSeconds(delay);
		iTween.Stop(this.gameObject);
		iTween.MoveTo(this.gameObject,iTween.Hash("position",positionTarget[i],"time",time,"islocal",true,"easetype",easetype));
		// Waits the tween's duration rather than an iTween callback, so onComplete and the
		// deactivation follow after time seconds.
		yield return new WaitForSeconds(time);
		onComplete();
		if(shouldDisable)
			this.gameObject.SetActive(false);
		
	}
	
	void startWithoutDelay(int i,bool shouldDisable)
	{
		iTween.Stop(this.gameObject);
		
		// The oncomplete value names disable below, which iTween calls by message on this object
		// when the move finishes.
		if(shouldDisable)
			iTween.MoveTo(this.gameObject,iTween.Hash("position",positionTarget[i],"time",time,"islocal",true,"easetype",easetype,"oncomplete","disable"));
		else
			iTween.MoveTo(this.gameObject,iTween.Hash("position",positionTarget[i],"time",time,"islocal",true,"easetype",easetype));
		
	}
	
	void disable()
	{
		this.gameObject.SetActive(false);
	}
	
}
