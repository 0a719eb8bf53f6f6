using UnityEngine;

/// <summary>
/// The landing aid at the destination: placed on the landing threshold, with the runway approach
/// guide or, for helicopters, the helipad marker.
/// </summary>
public class TGLandingHelper : MonoBehaviour
{
    public Vector3 thresholdLandingPosition;
    public Quaternion thresholdLandingRotation = Quaternion.identity;
    public GameObject runwayGuide;
    public GameObject helipadGuide;

    [HideInInspector]
    public bool isHelicopter;

    public void InitHelper(bool isHelicopter)
    {
        this.isHelicopter = isHelicopter;
        transform.position = thresholdLandingPosition;
        transform.rotation = thresholdLandingRotation;
        if (runwayGuide != null)
            runwayGuide.SetActive(!isHelicopter);
        if (helipadGuide != null)
            helipadGuide.SetActive(isHelicopter);
    }
}
