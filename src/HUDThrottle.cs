using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The throttle lever of the HUD; its value is the aircraft's throttle, down to the aircraft's reverse.
/// </summary>
public class HUDThrottle : MonoBehaviour
{
    public Slider slider;

    void Start()
    {
        slider.minValue = TGAircraftFacade.MAX_POWER_REVERSE;
    }

    public void onValueChange()
    {
        TGAircraftFacade.changeThrottle(slider.value);
    }
}
