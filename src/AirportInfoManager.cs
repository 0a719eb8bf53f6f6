/*
 * Holds an airport's runway list as a Unity component, a serializable airport name record, and
 * RunwayInfo, which describes both ends of one runway with a position, rotation, start position
 * and three int type codes per end.
 */
using UnityEngine;

public class AirportInfo : MonoBehaviour
{
    public RunwayInfo[] runways;
}

[System.Serializable]
public class AirportInfoSerializable
{
    public string airportName;
}

[System.Serializable]
public class RunwayInfo
{
    public bool centerlineLights;
    public bool edgeLights;

    public string threshold1;

    public Vector3 Threshold1Position;
    public float Threshold1Rotation;
    public Vector3 Threshold1StartPosition;

    public int threshold1lightingType;
    public int threshold1strobeType;
    public int threshold1papiType;

    public string threshold2;

    public Vector3 Threshold2Position;
    public float Threshold2Rotation;
    public Vector3 Threshold2StartPosition;

    public int threshold2lightingType;
    public int threshold2strobeType;
    public int threshold2papiType;
}
