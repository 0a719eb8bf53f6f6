// Stand-in for the Time of Day asset's cycle parameters: the hour of the day, 0 to 24.
[System.Serializable]
public class TOD_CycleParameters
{
    public float Hour = 12f;
}
