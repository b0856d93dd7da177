/*
 * Extension methods that let a GameObject call the matching static PoolingSystem method directly,
 * passing itself as the first argument and forwarding any other argument unchanged.
 */
using UnityEngine;

public static class PoolingSystemExtensions
{
    public static void DestroyAPS(this GameObject myobject, Transform x)
    {
        PoolingSystem.DestroyAPS(myobject, x);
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
