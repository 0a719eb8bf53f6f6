using UnityEngine;

/// <summary>
/// One turbine: its start and shut-down sounds, and a running sound whose pitch and volume follow
/// the throttle, checked every checkInterval seconds, or by every turbine at once after a view change.
/// </summary>
public class TGTurbineManager : MonoBehaviour
{
    public static bool forceExecutionNow;

    public AudioSource engineSound;
    public float checkInterval = 0.5f;
    public float cockpitVolume = 0.4f;

    private AudioSource starter;
    private AudioSource turningOff;
    private float timer;

    public void createSounds()
    {
        starter = gameObject.AddComponent<AudioSource>();
        turningOff = gameObject.AddComponent<AudioSource>();
    }

    public AudioSource getStarter()
    {
        return starter;
    }

    public AudioSource getTurningOff()
    {
        return turningOff;
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (!forceExecutionNow && timer < checkInterval)
            return;
        timer = 0f;

        if (engineSound == null)
            return;
        float power = Mathf.Clamp01(Mathf.Abs(TGAircraftFacade.getThrottle()));
        engineSound.pitch = 0.8f + power * 0.6f;
        engineSound.volume = (TGGameCamera.isCameraCockpit ? cockpitVolume : 1f) * (0.3f + 0.7f * power);
    }

    // Every turbine has run its Update by now: the forced check is done for all of them.
    private void LateUpdate()
    {
        forceExecutionNow = false;
    }
}
