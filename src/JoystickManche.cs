using UnityEngine;

/// <summary>
/// The on-screen joystick of the aircraft, shown or hidden as the player switches the controls.
/// </summary>
public class JoystickManche : MonoBehaviour
{
    public GameObject joystick;

    public void setJoystickOnScreen(bool visible)
    {
        if (joystick != null)
            joystick.SetActive(visible);
    }
}
