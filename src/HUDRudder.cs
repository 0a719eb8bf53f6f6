using UnityEngine;

/// <summary>
/// The rudder control of the HUD: its slider's onValueChanged calls onValueChange, and the value
/// goes to the aircraft's rudder.
/// </summary>
public class HUDRudder : MonoBehaviour
{
    public float rudderValue;

    public void onValueChange(float value)
    {
        rudderValue = value;
        if (TGAircraft.aircraft != null && TGAircraft.aircraft.airplaneController != null)
            TGAircraftFacade.setRudderInput(rudderValue);
    }
}
