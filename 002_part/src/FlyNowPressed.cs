using UnityEngine;

/// <summary>
/// The fly-now button: holds the mission button last selected and whether the selected airplane is owned.
/// </summary>
public class FlyNowPressed : MonoBehaviour
{
    public bool isAirplanePurchased;

    [HideInInspector]
    public FlightMissionButton lastMissionSelected;
}
