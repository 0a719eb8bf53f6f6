/// <summary>
/// One runway end: Number is the heading in tens of degrees, FullNumber its name ("09L").
/// </summary>
[System.Serializable]
public class GPSRunwayInfo
{
    public int Number;
    public string FullNumber;
    public float Latitude;
    public float Longitude;
}
