using UnityEngine;

/// <summary>
/// The cockpit control column, turned by the elevator and aileron inputs, and the on-screen
/// joystick shown or hidden.
/// </summary>
public class JoystickManche : MonoBehaviour
{
    public Transform manche;
    public float maxAngle = 20f;
    public GameObject joystick;

    [HideInInspector]
    public bool joystickOnScreen;

    private Quaternion rest;
    private bool restTaken;

    public void setJoystickOnScreen(bool b)
    {
        joystickOnScreen = b;
        if (joystick != null)
            joystick.SetActive(b);
    }

    private void Update()
    {
        if (manche == null || TGAircraft.aircraft == null || TGAircraft.aircraft.airplaneController == null)
            return;
        if (!restTaken)
        {
            rest = manche.localRotation;
            restTaken = true;
        }
        manche.localRotation = rest * Quaternion.Euler(TGAircraftFacade.getElevatorInput() * maxAngle, 0f, -TGAircraftFacade.getAileronInput() * maxAngle);
    }
}
