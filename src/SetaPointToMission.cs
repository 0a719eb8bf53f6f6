using UnityEngine;

/// <summary>
/// The HUD arrow: turns in the screen plane toward toLook as seen from the aircraft's heading
/// (straight up when it is dead ahead).
/// </summary>
public class SetaPointToMission : MonoBehaviour
{
    public Transform toLook;

    [HideInInspector]
    public float angle;

    private void Update()
    {
        if (toLook == null || TGAircraft.aircraft == null)
            return;
        Vector3 local = TGAircraft.aircraftTransform.InverseTransformPoint(toLook.position);
        angle = Mathf.Atan2(local.x, local.z) * 180f / Mathf.PI;
        transform.localEulerAngles = new Vector3(0f, 0f, -angle);
    }
}
