using UnityEngine;

/// <summary>
/// The aircraft's sounds: the RC crash sounds; after a view change, every turbine sets its engine
/// sound's volume for the view at once.
/// </summary>
public class TGPlaneSoundControl : MonoBehaviour
{
    public AudioSource rcCrash1;
    public AudioSource rcCrash2;
    public AudioSource rcCrash3;

    public void updateAudios()
    {
        TGTurbineManager.forceExecutionNow = true;
    }
}
