using UnityEngine;

/// <summary>
/// The menu's buy button; the mission list only shows or hides it.
/// </summary>
public class TGMenuBuyButton : MonoBehaviour
{
}
