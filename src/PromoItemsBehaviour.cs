using UnityEngine;

/// <summary>
/// A promotion of an aircraft family that unlocks with flight hours; its object name starts with the
/// family's bundle.
/// </summary>
public class PromoItemsBehaviour : MonoBehaviour
{
    public float hoursToUnlock;

    public string GetHoursText()
    {
        return "FLY " + TGGameManager.GetFormattedTime(hoursToUnlock) + " TO UNLOCK";
    }
}
