using UnityEngine;

/// <summary>
/// Plays audio when it is day and fades to/from night. Requires an Audio Source component.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class TOD_AudioAtDay : MonoBehaviour
{
    /// <summary>
    /// Number of seconds to fade from night to day/day to night.
    /// </summary>
    public float fadeTime = 1.0f;

    /// <summary>
    /// Starts at zero, so a scene that begins by day still fades its sound up from silence over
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
        audioComponent.enabled = TOD_Sky.Instance.IsDay;
    }
    
    // Update is called once per frame
    protected void Update()
    {
        int lerpDirection = TOD_Sky.Instance.IsDay ? 1 : -1;
        // Moves 1/fadeTime per second toward 1 by day and toward 0 by night. With fadeTime 2, a
        // 0.5 s frame steps it by 0.25.
        lerpTime = Mathf.Clamp01(lerpTime + lerpDirection * Time.deltaTime / fadeTime);

        audioComponent.volume = Mathf.Lerp(0, audioVolume, lerpTime);

        audioComponent.enabled = (audioComponent.volume > 0);
    }
}
