/*
 * Soldier enemy built on EnemyScript. It adds step and fire sounds and a head area that is
 * switched on at spawn and off at death. Each shot squashes the gun and tweens it back. Death adds
 * a kill bonus of 5 or 6 and counts a soldier kill.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
	public GameObject gunObject;
	
	Vector3 baseGunScale;
	
	public AudioSource fireSound;
	public AudioSource stepsSound;
	
	public GameObject HeadArea;
	
	public void playStepSound()
	{
		Methods.playSound(stepsSound);
	}
	
	public void onSoldierSpawnSAD(EnemyDO pData)
	{
		// Stops any fire sound still playing from an earlier life before the soldier respawns.
		fireSound.Stop();
		
		HeadArea.SetActive(true);
		
		onSpawn(pData,null);
	}
	
	public void onSoldierSpawnPAB(EnemyDO pData, Transform et)
	{
		fireSound.Stop();
		
		HeadArea.SetActive(true);
		
		onSpawn(pData,et);
	}
	
	public override void OnStartingFire ()
	{
		stepsSound.Stop();
		
		// Rest scale that every OnGunFired tweens back to; for example, (1,1,1) is squashed to
		// (0.7,1.3,1).
		baseGunScale = gunObject.transform.localScale;
		
		if(animScript!=null)
		{
			animScript.playAnim(ANIMSTATES.Infantry.FIRE);
		}
	}
	
	
	public override void OnGunFired ()
	{
		base.OnGunFired();
		
		Methods.playSound(fireSound);
		
		gunObject.transform.localScale = new Vector3(baseGunScale.x*0.7f, baseGunScale.y*1.3f,baseGunScale.z);
		
		LeanTween.scale(gunObject,baseGunScale,0.3f);
	}
	
	public override void playDeathAnimation()
	{
		fireSound.Stop();
		
		base.playDeathAnimation();
		
		// Hidden at death and shown again at the next spawn.
		HeadArea.SetActive(false);
		
		Constants.killBonus += Methods.getRandomNumber(5,7);
		Constants.kill_count_soldier++;
		
		if(animScript!=null)
		{
			animScript.playAnim(ANIMSTATES.Infantry.DEATH);
		}
	}
}
