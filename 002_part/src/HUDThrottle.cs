using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The throttle lever of the HUD; its value is the aircraft's throttle.
/// </summary>
public class HUDThrottle : MonoBehaviour
{
    public Slider slider;

    public void onValueChange()
    {
        TGAircraftFacade.changeThrottle(slider.value);
    }
}
