using UnityEngine;

/// <summary>
/// Plays audio at certain times of the day. Requires an Audio Source component.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class TOD_AudioAtTime : MonoBehaviour
{
    /// <summary>
    /// Audio volume over 24 hours.
    /// </summary>
    public AnimationCurve Volume = new AnimationCurve(new Keyframe(0, 0), new Keyframe(12, 1), new Keyframe(24, 0));

    private AudioSource audioComponent;

    // Use this for initialization
    protected void Start()
    {
        audioComponent = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    protected void Update()
    {
        // The curve is keyed by hour, 0 to 24. The default is 0 at midnight and 1 at noon, and it
        // replaces the Inspector volume every frame.
        audioComponent.volume = Volume.Evaluate(TOD_Sky.Instance.Cycle.Hour);

        audioComponent.enabled = (audioComponent.volume > 0);
    }
}
