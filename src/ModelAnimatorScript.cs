/*
 * Shows either the cop or the gangster model at Awake, depending on eClass, and keeps the matching
 * Animator. playAnim writes the state number into that Animator's State integer, but only for
 * soldiers. stopAnim freezes the Animator by setting its speed to zero.
 */
using UnityEngine;

public class ModelAnimatorScript : MonoBehaviour {

	public LMC.EnemyClass eClass;
	public LMC.EnemyType type;
	
	ANIMSTATES.Infantry prevState = ANIMSTATES.Infantry.RUNNING;
	public GameObject copModel, gangsterModel;
	
	public Animator cop,gangster;
	private Animator animator;
	
	void Awake()
	{
		if(eClass == LMC.EnemyClass.POLICE)
		{
			animator = cop;
			copModel.SetActive(true);
			gangsterModel.SetActive(false);
			
		}
		else
		{
			animator = gangster;
			copModel.SetActive(false);
			gangsterModel.SetActive(true);	
		}
		
		
	}
	
	

	public void playAnim(ANIMSTATES.Infantry anim)
	{	
		if(type != LMC.EnemyType.SOLDIER)
		{
			return;
		}
	
		
		if(animator != null)
		{	
			animator.SetInteger("State",(int)anim);
		}
		prevState = anim;
	}	
	
	public void stopAnim()
	{
		if(animator != null)
		{
			animator.speed = 0;
		}
	}
}
