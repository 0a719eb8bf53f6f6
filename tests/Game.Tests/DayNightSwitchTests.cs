using UnityEngine;
using Xunit;

// TOD_*AtDay / TOD_*AtNight: each switches its Light, AudioSource, ParticleSystem or Renderer on in its half of the day.
public class DayNightSwitchTests : SceneTest
{
    TOD_Sky sky;

    // A sky at the hour and one object per switch; what each drives is set to a full level other than the default.
    void Build(float hour, float fadeTime)
    {
        StandInHost.RegisterScene("Sky", () =>
        {
            sky = new GameObject("Sky").AddComponent<TOD_Sky>();
            sky.Cycle.Hour = hour;
            new GameObject("LightAtDay").AddComponent<TOD_LightAtDay>().fadeTime = fadeTime;
            new GameObject("LightAtNight").AddComponent<TOD_LightAtNight>().fadeTime = fadeTime;
            new GameObject("AudioAtDay").AddComponent<TOD_AudioAtDay>().fadeTime = fadeTime;
            new GameObject("AudioAtNight").AddComponent<TOD_AudioAtNight>().fadeTime = fadeTime;
            new GameObject("ParticleAtDay").AddComponent<TOD_ParticleAtDay>().fadeTime = fadeTime;
            new GameObject("ParticleAtNight").AddComponent<TOD_ParticleAtNight>().fadeTime = fadeTime;
            new GameObject("RenderAtDay").AddComponent<MeshRenderer>().gameObject.AddComponent<TOD_RenderAtDay>();
            new GameObject("RenderAtNight").AddComponent<MeshRenderer>().gameObject.AddComponent<TOD_RenderAtNight>();
            foreach (Light light in Object.FindObjectsOfType<Light>()) light.intensity = 3f;
            foreach (AudioSource audio in Object.FindObjectsOfType<AudioSource>()) audio.volume = 0.8f;
            foreach (ParticleSystem particles in Object.FindObjectsOfType<ParticleSystem>()) particles.SetEmissionRate(40f);
        });
        StandInHost.LoadScene("Sky");
    }

    // The fading ones stand at `day` / `night` of their full level (and are enabled while above 0); the renderers follow the sky at once.
    void Check(float day, float night)
    {
        foreach (string half in new[] { "Day", "Night" })
        {
            float level = half == "Day" ? day : night;
            Light light = GameObject.Find("LightAt" + half).GetComponent<Light>();
            AudioSource audio = GameObject.Find("AudioAt" + half).GetComponent<AudioSource>();
            Assert.Equal(level, light.intensity / 3f, 3);
            Assert.Equal(level > 0f, light.enabled);
            Assert.Equal(level, audio.volume / 0.8f, 3);
            Assert.Equal(level > 0f, audio.enabled);
            Assert.Equal(level, GameObject.Find("ParticleAt" + half).GetComponent<ParticleSystem>().GetEmissionRate() / 40f, 3);
            Assert.Equal(half == "Day" ? sky.IsDay : sky.IsNight, GameObject.Find("RenderAt" + half).GetComponent<Renderer>().enabled);
        }
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void EachSwitchIsOnInItsHalfOfTheDay()
    {
        Build(12f, 1f);
        StandInHost.RunSeconds(1.5f, 0.1f);
        Check(1f, 0f);

        sky.Cycle.Hour = 22f;
        StandInHost.RunSeconds(1.5f, 0.1f);
        Check(0f, 1f);
    }

    [Theory]
    [InlineData(12f, 18f)] // day, then sunset
    [InlineData(0f, 6f)]   // night, then sunrise
    public void SwitchesFadeOverFadeTimeAcrossTheChange(float start, float change)
    {
        Build(start, 2f);
        float day = start == 12f ? 1f : 0f;

        StandInHost.RunFrames(10, 0.1f); // the half that holds fades up from nothing at the start too
        Check(day / 2f, (1f - day) / 2f);
        StandInHost.RunFrames(20, 0.1f);
        Check(day, 1f - day);

        sky.Cycle.Hour = change;
        StandInHost.RunFrames(10, 0.1f);
        Check(0.5f, 0.5f);
        StandInHost.RunFrames(20, 0.1f);
        Check(1f - day, day);
    }
}
