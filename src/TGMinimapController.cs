using UnityEngine;

/// <summary>
/// The HUD minimap: the player icon turns with the aircraft's heading and the airport icon sits
/// where the destination lies from the aircraft, metersPerUnit metres to a map unit, kept within
/// radius of the centre.
/// </summary>
public class TGMinimapController : MonoBehaviour
{
    public RectTransform PlayerMinimapIcon;
    public RectTransform AirportMinimapIcon;
    public float metersPerUnit = 50f;
    public float radius = 100f;

    [HideInInspector]
    public Vector3 toAirport;
    [HideInInspector]
    public string cityName;

    /// <summary>
    /// toAirport is in world coordinates before any floating-origin shift.
    /// </summary>
    public void Initialize(Vector3 toAirport, string cityName)
    {
        this.toAirport = toAirport;
        this.cityName = cityName;
    }

    public void UpdateMinimap(Vector3 worldOffset)
    {
        if (TGAircraft.aircraft == null)
            return;
        Transform plane = TGAircraft.aircraftTransform;
        if (PlayerMinimapIcon != null)
            PlayerMinimapIcon.localEulerAngles = new Vector3(0f, 0f, -plane.eulerAngles.y);
        if (AirportMinimapIcon != null)
        {
            Vector3 d = toAirport - (plane.position + worldOffset);
            Vector2 p = new Vector2(d.x, d.z) / metersPerUnit;
            if (p.magnitude > radius)
                p = p / (p.magnitude / radius);
            AirportMinimapIcon.anchoredPosition = p;
        }
    }
}
