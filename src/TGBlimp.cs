using UnityEngine;

/// <summary>
/// Marks a helicopter-type aircraft as a blimp.
/// </summary>
public class TGBlimp : MonoBehaviour
{
}
