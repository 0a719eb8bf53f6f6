using UnityEngine;

/// <summary>
/// Marks an engine part of the aircraft; the crash sequence switches it off.
/// </summary>
public class Engine : MonoBehaviour
{
}
