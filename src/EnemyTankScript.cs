/*
 * Tank enemy built on EnemyScript. When it starts firing, it turns its turret toward the target.
 * Each shot plays a sound, squashes the barrel and pushes the tank back, and both are tweened
 * back. Death adds a kill bonus of 10 to 15, counts a tank kill and turns on particles, which
 * spawning turns off.
 */
using UnityEngine;
using System.Collections;

public class EnemyTankScript : EnemyScript
{
	const float animZ = 1;
	
	const float speed  = 200;
	
	public GameObject tankBarrel;
	public GameObject tankTop;
	
	Vector3 barrelBaseScale;
	
	Vector3 basePosition;
	
	public ParticleEmitter particles;
	
	public AudioSource fireSound;
	
	public void onTankSpawnSAD(EnemyDO pData)
	{
		onSpawn(pData,null);
		particles.emit = false;
	}
	
	public void onTankSpawnPAB(EnemyDO pData, Transform et)
	{
		onSpawn(pData,et);
		particles.emit = false;
	}
	
	public override void OnGunFired()
	{
		base.OnGunFired();
		
		Methods.playSound(fireSound);
		
		// Read again before every shot, so the tween always returns the barrel to the scale it had
		// just before this shot.
		barrelBaseScale = tankBarrel.transform.localScale;
		basePosition = transform.position;
		
		// A barrel of (1,1,1) becomes (2,0.5,1); z is set to animZ and is not scaled, then tweened
		// back over 0.3 seconds.
		tankBarrel.transform.localScale = new Vector3(barrelBaseScale.x*2, barrelBaseScale.y/2,animZ);
		
		// Pushes the tank half a unit backward along its facing, then moves it back to
		// basePosition over 1 second.
		transform.position = basePosition -  transform.forward* animZ/2;
		
		LeanTween.scale(tankBarrel,barrelBaseScale,0.3f);
		LeanTween.move(gameObject,basePosition,1);
	}
	
	public override void OnStartingFire ()
	{
		StartCoroutine("moveTankHead");
	}
	
	IEnumerator moveTankHead()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			Quaternion targetRotation = Quaternion.LookRotation(getTarget().transform.position - tankTop.transform.position);
			// Only the turret turns, at up to 200 degrees per second.
			tankTop.transform.rotation = Quaternion.RotateTowards(tankTop.transform.rotation, targetRotation, speed*Time.deltaTime);
			
			yield return Methods._sync(this);
		}
	}
	
	public override void playDeathAnimation ()
	{
		base.playDeathAnimation();
		
		Constants.killBonus += Methods.getRandomNumber(10,16);
		Constants.kill_count_tank++;
		
		particles.emit = true;
	}
}
