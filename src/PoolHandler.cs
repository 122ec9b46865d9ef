/*
 * Scene-wide access point, published as Instance in Awake. It creates pools of five blood splats,
 * shell casings and fire effects, and it spawns from them. The show and spawn methods also start
 * the spawned object's own animation, and objects such as FireEffectParticleScript return
 * themselves to the pool.
 */
using UnityEngine;

public class PoolHandler : MonoBehaviour {

	public static PoolHandler Instance { get; private set; }
	public FireEffectParticleScript fireEffectPrefab;
	public BloodSplatScript bslpatPrefab;
	public DestroyBullet bulletPrefab;
	int rocketQuantity;
	int fireEffectQuantity;
	void Awake () {
		Instance = this;
		ObjectPool.CreatePool<BloodSplatScript> (bslpatPrefab, 5);
		ObjectPool.CreatePool<DestroyBullet> (bulletPrefab, 5);
		ObjectPool.CreatePool<FireEffectParticleScript> (fireEffectPrefab, 5);
	}
	
	/// <summary>
	/// Unlike spawnFireEffect, this only spawns the effect, so the caller must call fire to move it
	/// and recycle it.
	/// </summary>
	public FireEffectParticleScript getFireEffect(Vector3 position){
		return ObjectPool.Spawn<FireEffectParticleScript> (fireEffectPrefab, position);
	}

	public void showSplat(Vector3 pos){
		BloodSplatScript bslpat = ObjectPool.Spawn<BloodSplatScript> (bslpatPrefab, pos);
		bslpat.playSplat ();
	}

	public void spawnShell(Vector3 pos){
		DestroyBullet bullet = ObjectPool.Spawn<DestroyBullet> (bulletPrefab, pos);
		bullet.playAnim ();
	}

	public void spawnFireEffect(Vector3 pos, Vector3 angle,int matId){
		FireEffectParticleScript fireEffect = ObjectPool.Spawn<FireEffectParticleScript> (fireEffectPrefab, pos);
		fireEffect.fire (angle,matId);
	}
	
}
