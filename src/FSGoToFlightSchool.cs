using UnityEngine;

/// <summary>
/// Going to flight school from the menu; backFromFS is true while the menu is being returned to.
/// </summary>
public class FSGoToFlightSchool : MonoBehaviour
{
    public static bool backFromFS;
}
