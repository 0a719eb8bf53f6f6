using UnityEngine;

/// <summary>
/// Emission rate and particle size of a particle system as plain numbers.
/// </summary>
public static class ParticleSystemExtensions
{
    public static float GetEmissionRate(this ParticleSystem ps)
    {
        return ps.emission.rateOverTime.constant;
    }

    public static void SetEmissionRate(this ParticleSystem ps, float rate)
    {
        ParticleSystem.EmissionModule emission = ps.emission;
        emission.rateOverTime = rate;
    }

    public static void SetEmissionSize(this ParticleSystem ps, float size)
    {
        ParticleSystem.MainModule main = ps.main;
        main.startSize = size;
    }
}
