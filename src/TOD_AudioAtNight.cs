using UnityEngine;

/// <summary>
/// Plays audio when it is night and fades to/from day. Requires an Audio Source component.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class TOD_AudioAtNight : MonoBehaviour
{
    /// <summary>
    /// Number of seconds to fade from night to day/day to night.
    /// </summary>
    public float fadeTime = 1.0f;

    /// <summary>
    /// Starts at zero, so a scene that begins at night still fades its sound up from silence over
    /// fadeTime seconds.
    /// </summary>
    private float lerpTime = 0f;
    private AudioSource audioComponent;
    private float audioVolume;

    // Use this for initialization
    protected void Start()
    {
        audioComponent = GetComponent<AudioSource>();
        audioVolume = audioComponent.volume;
        audioComponent.enabled = TOD_Sky.Instance.IsNight;
    }
    
    // Update is called once per frame
    protected void Update()
    {
        int lerpDirection = TOD_Sky.Instance.IsNight ? 1 : -1;
        // Moves 1/fadeTime per second toward 1 at night and toward 0 by day. With fadeTime 2, a
        // 0.5 s frame steps it by 0.25.
        lerpTime = Mathf.Clamp01(lerpTime + lerpDirection * Time.deltaTime / fadeTime);

        audioComponent.volume = Mathf.Lerp(0, audioVolume, lerpTime);

        audioComponent.enabled = (audioComponent.volume > 0);
    }
}
