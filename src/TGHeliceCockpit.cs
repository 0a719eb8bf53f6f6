using UnityEngine;

/// <summary>
/// Marks a propeller seen from the cockpit; it keeps its own material and is hidden in a crash.
/// </summary>
public class TGHeliceCockpit : MonoBehaviour
{
}
