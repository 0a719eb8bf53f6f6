using UnityEngine;

/// <summary>
/// References from the HUD root to the HUD parts the game switches.
/// </summary>
public class HUDReferenceToDisables : MonoBehaviour
{
    public HUDFadeOut hudFadeOut;
}
