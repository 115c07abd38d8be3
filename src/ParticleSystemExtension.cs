/*
 * Adds extension methods that switch a particle system's emission on or off, and read or write its
 * rate through the constantMax value of the emission rate curve.
 */
using UnityEngine;

public  static class ParticleSystemExtension {
    public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
    {
        var emission = particleSystem.emission;
        emission.enabled = enabled;
    }

    public static float GetEmissionRate(this ParticleSystem particleSystem)
    {
        return particleSystem.emission.rate.constantMax;
    }

    public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
    {
        var emission = particleSystem.emission;
        // The rate curve is a struct, so the edited copy must be assigned back to emission.rate
        // for the change to apply.
        var rate = emission.rate;
        rate.constantMax = emissionRate;
        emission.rate = rate;
    }
}
