/*
 * Activates the child objects one after another, delayInterval seconds apart. It immediately fires
 * CanAttack on the first animator. RandomSelect fires the same trigger on one animator chosen at
 * random; the integer Random.Range excludes its upper bound, so indices run from 0 to Length-1.
 */
using UnityEngine;
using System.Collections;

public class DragonDelayedActivate : MonoBehaviour {
	
	public Animator[] animModels;
	public float delayInterval = 2f;
	private int Size;
	private int RandomSelectNumber;
	
	void Start () {
		StartCoroutine(StartAfterDelay());
		animModels[0].SetTrigger("CanAttack");
	}
	
	public void RandomSelect()
	{
		Debug.Log("RandonSelect()");
		Size = animModels.Length;
		RandomSelectNumber = UnityEngine.Random.Range(0, Size);
		animModels[RandomSelectNumber].SetTrigger("CanAttack");
	}
	
	IEnumerator StartAfterDelay(){
		for(int i=0; i<transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActive(true);
			yield return new WaitForSeconds(delayInterval);
		}
	}
}
