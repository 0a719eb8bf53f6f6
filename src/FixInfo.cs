using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fix on the GPS map (airport, heliport or waypoint). Its object name is the ICAO code or fix id;
/// an airport lists its runway ends.
/// </summary>
public class FixInfo : MonoBehaviour
{
    public string descriptiveName;
    public float latitude;
    public float longitude;
    public FixTypes type;
    public List<GPSRunwayInfo> runways = new List<GPSRunwayInfo>();
}
