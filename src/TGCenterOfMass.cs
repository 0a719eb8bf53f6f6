using UnityEngine;

/// <summary>
/// Marks the point of the aircraft used as its rigidbody's centre of mass.
/// </summary>
public class TGCenterOfMass : MonoBehaviour
{
}
