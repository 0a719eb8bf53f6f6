using UnityEngine;
using Xunit;

// TOD_LightAtTime, TOD_AudioAtTime, TOD_ParticleAtTime: each sets what it drives from its curve of the sky's hour.
public class TimeCurveTests : SceneTest
{
    [Fact]
    public void LightSoundAndParticlesFollowTheirCurveOfTheHour()
    {
        TOD_Sky sky = null;
        StandInHost.RegisterScene("Sky", () =>
        {
            sky = new GameObject("Sky").AddComponent<TOD_Sky>();
            sky.Cycle.Hour = 6f;
            new GameObject("Light").AddComponent<TOD_LightAtTime>();
            new GameObject("Audio").AddComponent<TOD_AudioAtTime>();
            new GameObject("Particles").AddComponent<TOD_ParticleAtTime>();
        });
        StandInHost.LoadScene("Sky");
        Light light = Object.FindObjectOfType<Light>();
        AudioSource audio = Object.FindObjectOfType<AudioSource>();
        ParticleSystem particles = Object.FindObjectOfType<ParticleSystem>();

        StandInHost.RunFrames(1); // 6 h: halfway up the default curve, 0 at midnight and 1 at noon
        Assert.Equal(0.5f, light.intensity, 4);
        Assert.Equal(0.5f, audio.volume, 4);
        Assert.Equal(0.5f, particles.GetEmissionRate(), 4);
        Assert.True(light.enabled && audio.enabled);

        sky.Cycle.Hour = 0f; // midnight: the curves give 0, so the light and sound go off
        StandInHost.RunFrames(1);
        Assert.Equal(0f, light.intensity);
        Assert.Equal(0f, particles.GetEmissionRate());
        Assert.False(light.enabled || audio.enabled);
        Assert.Empty(StandInHost.Exceptions);
    }
}
