using UnityEngine;

/// <summary>
/// Keeps a camera aimed at the aircraft (or at target when set).
/// </summary>
public class FSCameraLookAt : MonoBehaviour
{
    public Transform target;

    private void LateUpdate()
    {
        if (target == null && TGAircraft.aircraft != null)
            target = TGAircraft.aircraftTransform;
        if (target != null)
            transform.LookAt(target);
    }
}
