using UnityEngine;

/// <summary>
/// The aircraft's sounds: the RC crash sounds, and the engine sounds, quieter heard from the
/// cockpit.
/// </summary>
public class TGPlaneSoundControl : MonoBehaviour
{
    public AudioSource rcCrash1;
    public AudioSource rcCrash2;
    public AudioSource rcCrash3;
    public AudioSource[] engineSounds = new AudioSource[0];
    public float cockpitVolume = 0.4f;

    public void updateAudios()
    {
        for (int i = 0; i < engineSounds.Length; i++)
        {
            if (engineSounds[i] != null)
                engineSounds[i].volume = TGGameCamera.isCameraCockpit ? cockpitVolume : 1f;
        }
        TGTurbineManager.forceExecutionNow = true;
    }
}
