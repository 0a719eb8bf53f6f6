using UnityEngine;

/// <summary>
/// Enables particle emission at certain times of the day. Requires a Particle System component.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class TOD_ParticleAtTime : MonoBehaviour
{
    /// <summary>
    /// Particle emission over 24 hours.
    /// </summary>
    public AnimationCurve Emission = new AnimationCurve(new Keyframe(0, 0), new Keyframe(12, 1), new Keyframe(24, 0));

    private ParticleSystem particleComponent;

    // Use this for initialization
    protected void Start()
    {
        particleComponent = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    protected void Update()
    {
		// The curve value for the current hour, 0 to 24, is set as the rate itself, replacing the
		// rate the system had.
		particleComponent.SetEmissionRate(Emission.Evaluate(TOD_Sky.Instance.Cycle.Hour));
    }
}
