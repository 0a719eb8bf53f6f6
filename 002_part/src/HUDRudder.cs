using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rudder slider of the HUD; its value goes to the aircraft's rudder.
/// </summary>
public class HUDRudder : MonoBehaviour
{
    public Slider slider;
    public float rudderValue;

    public void onValueChange()
    {
        rudderValue = slider.value;
        if (TGAircraft.aircraft != null && TGAircraft.aircraft.airplaneController != null)
            TGAircraftFacade.setRudderInput(rudderValue);
    }
}
