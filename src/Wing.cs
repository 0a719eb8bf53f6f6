using UnityEngine;

/// <summary>
/// Marks a wing part of the aircraft; the crash sequence switches it off.
/// </summary>
public class Wing : MonoBehaviour
{
}
