/// <summary>
/// Kinds of GPS fixes. Waypoint is 0, as route points of type 0 in the missions file.
/// </summary>
public enum FixTypes
{
    Waypoint,
    AirportHard,
    AirportNonHard,
    Heliport
}
