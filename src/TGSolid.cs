using UnityEngine;

/// <summary>
/// A part of the airframe: which kind of surface it is, its area and its mass once broken off.
/// </summary>
public class TGSolid : MonoBehaviour
{
    public enum Surface
    {
        NonLift,
        Wing,
        Elevator,
        Rudder
    }

    public Surface surface;
    public float area;
    public float mass = 1f;
}
