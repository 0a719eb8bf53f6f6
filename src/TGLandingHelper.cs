using UnityEngine;

/// <summary>
/// The landing aid at the destination. The helper itself stays put (the game hangs it under the
/// world, with the mission's waypoint markers inside it at their world positions); the runway
/// approach guide or, for helicopters, the helipad marker is placed on the landing threshold.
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
        if (runwayGuide != null)
            runwayGuide.SetActive(!isHelicopter);
        if (helipadGuide != null)
            helipadGuide.SetActive(isHelicopter);
        GameObject guide = isHelicopter ? helipadGuide : runwayGuide;
        if (guide != null)
        {
            guide.transform.position = thresholdLandingPosition;
            guide.transform.rotation = thresholdLandingRotation;
        }
    }
}
