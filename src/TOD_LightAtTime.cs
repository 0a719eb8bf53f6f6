using UnityEngine;

/// <summary>
/// Enables a light at certain times of the day. Requires a Light component.
/// </summary>
[RequireComponent(typeof(Light))]
public class TOD_LightAtTime : MonoBehaviour
{
    /// <summary>
    /// Light intensity over 24 hours.
    /// </summary>
    public AnimationCurve Intensity = new AnimationCurve(new Keyframe(0, 0), new Keyframe(12, 1), new Keyframe(24, 0));

    private Light lightComponent;

    // Use this for initialization
    protected void Start()
    {
        lightComponent = GetComponent<Light>();
    }
    
    // Update is called once per frame
    protected void Update()
    {
        // The curve is keyed by hour, 0 to 24, and replaces the Inspector intensity every frame.
        // The light is disabled wherever the curve gives 0 or less.
        lightComponent.intensity = Intensity.Evaluate(TOD_Sky.Instance.Cycle.Hour);

        lightComponent.enabled = (lightComponent.intensity > 0);
    }
}
