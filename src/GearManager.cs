using UnityEngine;

/// <summary>
/// Raises and lowers the landing gear. A change takes gearTime seconds, with the gear sound at its
/// start and the end sound when it locks; while it moves, on the ground with the gear down, or on
/// an aircraft without retractable gear, the gear is blocked.
/// </summary>
public class GearManager : MonoBehaviour
{
    public AudioSource gearSound;
    public AudioSource gearSoundEnd;
    public float gearTime = 3f;
    public bool gearDown = true;

    [HideInInspector]
    public bool moving;

    private TGAircraft aircraft;

    private void Start()
    {
        aircraft = GetComponent<TGAircraft>();
        if (aircraft != null)
            aircraft.gearDown = gearDown;
    }

    public bool isBlocked()
    {
        if (moving)
            return true;
        if (aircraft == null)
            aircraft = GetComponent<TGAircraft>();
        if (aircraft == null)
            return false;
        if (aircraft.aircraftInfo != null && !aircraft.aircraftInfo.haveGear)
            return true;
        return gearDown && aircraft.wheelsManager != null && aircraft.wheelsManager.isGrounded();
    }

    public void tryingToSetGear()
    {
        if (isBlocked())
            return;

        gearDown = !gearDown;
        moving = true;
        if (aircraft != null)
            aircraft.gearDown = gearDown;
        if (gearSound != null)
            gearSound.Play();

        AirplaneController controller = GetComponent<AirplaneController>();
        if (controller != null && controller.aircraftAnimation != null && controller.aircraftAnimation["Gear"] != null)
        {
            // The clip raises the gear when played forward and lowers it played backward.
            controller.aircraftAnimation["Gear"].speed = gearDown ? -1f : 1f;
            controller.aircraftAnimation.Play("Gear");
        }
        Invoke("GearLocked", gearTime);
    }

    private void GearLocked()
    {
        moving = false;
        if (gearSoundEnd != null)
            gearSoundEnd.Play();
    }
}
