/*
 * A vehicle enemy built on EnemyScript. Both spawn entry points call onSpawn and switch the
 * particles off, and firing also plays its sound. Death adds a random kill bonus, raises the cop
 * car kill count and turns the particles on.
 */
using UnityEngine;

public class EnemyHUMVScript : EnemyScript {

    private const float animZ = 1;
    private const float speed = 200;

    public ParticleEmitter particles;
    public AudioSource fireSound;
    public void onHUMVSpawnSAD(EnemyDO pData)
    {
        onSpawn(pData, null);
        particles.emit = false;
    }

    public void onHUMVSpawnPAB(EnemyDO pData, Transform et)
    {
        onSpawn(pData, et);
        particles.emit = false;
    }

    override public void OnGunFired()
    {
        base.OnGunFired();
        Methods.playSound(fireSound);
    }

    override public void OnStartingFire() { }

    override public void playDeathAnimation()
    {
        base.playDeathAnimation();

        Constants.killBonus += Methods.getRandomNumber(10, 16);

        Constants.kill_count_copCar++;


        particles.emit = true;
    }
}
