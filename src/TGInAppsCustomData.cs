/// <summary>
/// Extra data of an in-app item: the distance class of an aircraft family.
/// </summary>
[System.Serializable]
public class TGInAppsCustomData
{
    public enum MaxDistanceEnum
    {
        short_distance,
        medium_distance,
        long_distance,
        very_long_distance,
        Helicopter
    }

    public MaxDistanceEnum maxdistance;
}
