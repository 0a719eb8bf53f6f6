using UnityEngine;

/// <summary>
/// Enables lights when it is night and fades to/from day. Requires a Light component.
/// </summary>
[RequireComponent(typeof(Light))]
public class TOD_LightAtNight : MonoBehaviour
{
    /// <summary>
    /// Number of seconds to fade from night to day/day to night.
    /// </summary>
    public float fadeTime = 1.0f;

    /// <summary>
    /// Starts at zero, so a light that begins at night still fades up from dark over fadeTime
    /// seconds.
    /// </summary>
    private float lerpTime = 0f;
    private Light lightComponent;
    private float lightIntensity;

    // Use this for initialization
    protected void Start()
    {
        lightComponent = GetComponent<Light>();
        lightIntensity = lightComponent.intensity;
        lightComponent.enabled = TOD_Sky.Instance.IsNight;
    }
    
    // Update is called once per frame
    protected void Update()
    {
        int lerpDirection = TOD_Sky.Instance.IsNight ? 1 : -1;
        // Moves 1/fadeTime per second toward 1 at night and toward 0 by day. With fadeTime 2, a
        // 0.5 s frame steps it by 0.25.
        lerpTime = Mathf.Clamp01(lerpTime + lerpDirection * Time.deltaTime / fadeTime);

        lightComponent.intensity = Mathf.Lerp(0, lightIntensity, lerpTime);

        lightComponent.enabled = (lightComponent.intensity > 0);
    }
}
