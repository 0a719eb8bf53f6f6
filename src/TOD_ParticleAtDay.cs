using UnityEngine;

/// <summary>
/// Enables particle emission during the day and fades to/from night. Requires a Particle System component.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class TOD_ParticleAtDay : MonoBehaviour
{
    /// <summary>
    /// Number of seconds to fade from night to day/day to night.
    /// </summary>
    public float fadeTime = 1.0f;

    private float lerpTime = 0f;
    private ParticleSystem particleComponent;
    private float particleEmission;

    // Use this for initialization
    protected void Start()
    {
        particleComponent = GetComponent<ParticleSystem>();
        // The rate the system has at Start is kept as the full daytime rate.
        particleEmission = particleComponent.GetEmissionRate();
        particleComponent.SetEmissionRate(TOD_Sky.Instance.IsDay ? particleEmission : 0);
    }
    
    // Update is called once per frame
    protected void Update()
    {
        int lerpDirection = TOD_Sky.Instance.IsDay ? 1 : -1;
        lerpTime = Mathf.Clamp01(lerpTime + lerpDirection * Time.deltaTime / fadeTime);

		// lerpTime starts at zero, so the first Update replaces Start's rate. Emission then ramps
		// up over fadeTime seconds.
		particleComponent.SetEmissionRate(Mathf.Lerp(0, particleEmission, lerpTime));
    }
}
