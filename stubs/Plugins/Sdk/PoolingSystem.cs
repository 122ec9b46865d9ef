// Stand-in for the Advanced Pooling System (PoolingSystem) calls that PoolingSystemExtensions
// wraps: they act on an object taken from the pool. DestroyAPS returns it to the pool (inactive,
// kept for reuse, as the system pools by SetActive); PlaySound plays its AudioSource; PlayEffect
// plays its particle systems (the engine stand-in simulates no single particles, so the amount
// is not modelled).
using UnityEngine;

public static class PoolingSystem
{
    public static void DestroyAPS(GameObject myobject)
    {
        if (myobject != null) myobject.SetActive(false);
    }

    public static void PlayEffect(GameObject particleEffect, int particlesAmount)
    {
        if (particleEffect == null || particlesAmount <= 0) return;
        if (!particleEffect.activeSelf) particleEffect.SetActive(true);
        foreach (ParticleSystem ps in particleEffect.GetComponentsInChildren<ParticleSystem>()) ps.Play();
    }

    public static void PlaySound(GameObject soundSource)
    {
        if (soundSource == null) return;
        if (!soundSource.activeSelf) soundSource.SetActive(true);
        AudioSource source = soundSource.GetComponent<AudioSource>();
        if (source != null) source.Play();
    }
}
