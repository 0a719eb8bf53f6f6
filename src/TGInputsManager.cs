/// <summary>
/// The tilt and joystick sensitivities the player set.
/// </summary>
public static class TGInputsManager
{
    public static float horizontalTilt = 1f;
    public static float verticalTilt = 1f;
    public static float sensivityJoystick = 1f;
}
