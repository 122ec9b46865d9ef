using UnityEngine;

// This script is used to simplify PoolingSystem script calls like PoolingSystem.DestroyAPS().

public static class PoolingSystemExtensions
{
    /// <summary>
    /// These extension wrappers let callers write obj.DestroyAPS() and pass arguments through
    /// unchanged.
    /// </summary>
    public static void DestroyAPS(this GameObject myobject)
    {
        PoolingSystem.DestroyAPS(myobject);
    }
	
	public static void PlayEffect(this GameObject particleEffect, int particlesAmount)
	{
		PoolingSystem.PlayEffect(particleEffect, particlesAmount);
	}
	
	public static void PlaySound(this GameObject soundSource)
	{
		PoolingSystem.PlaySound(soundSource);
	}
}
