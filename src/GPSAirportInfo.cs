using System.Collections.Generic;

/// <summary>
/// The runways of one airport on the GPS, keyed by ICAO in GPSMissionsManager.airportInfos.
/// </summary>
[System.Serializable]
public class GPSAirportInfo
{
    public List<GPSRunwayInfo> runways = new List<GPSRunwayInfo>();
}
