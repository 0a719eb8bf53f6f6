using UnityEngine;

/// <summary>
/// The landing aid at the destination: the runway approach guide or, for helicopters, the helipad
/// marker, placed on the landing threshold.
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
        // The helper itself stays where the HUD put it: the waypoint markers under it are placed by
        // their world coordinates. Only the guides go to the threshold.
        foreach (GameObject guide in new[] { runwayGuide, helipadGuide })
        {
            if (guide == null)
                continue;
            guide.transform.position = thresholdLandingPosition;
            guide.transform.rotation = thresholdLandingRotation;
            guide.SetActive(isHelicopter == (guide == helipadGuide));
        }
    }
}
