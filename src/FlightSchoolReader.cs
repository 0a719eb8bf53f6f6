using UnityEngine;

/// <summary>
/// The flight-school screen; PreviousMissionsSelected is its button for the previous missions.
/// </summary>
public class FlightSchoolReader : MonoBehaviour
{
    public FlightSchoolMissionButton PreviousMissionsSelected;
}
