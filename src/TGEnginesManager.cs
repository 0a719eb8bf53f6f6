using UnityEngine;

/// <summary>
/// The aircraft's engines: the share of engine power available to the thrust.
/// </summary>
public class TGEnginesManager : MonoBehaviour
{
    public float engineOnMultiplier = 1f;
}
