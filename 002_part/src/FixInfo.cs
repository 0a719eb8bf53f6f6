using UnityEngine;

/// <summary>
/// A fix on the GPS map (airport, heliport or waypoint). Its object name is the ICAO code or fix id.
/// </summary>
public class FixInfo : MonoBehaviour
{
    public string descriptiveName;
    public float latitude;
    public float longitude;
    public FixTypes type;
}
