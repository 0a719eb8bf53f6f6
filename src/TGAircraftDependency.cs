using UnityEngine;

/// <summary>
/// A script that needs the aircraft. TGAircraftFacade tells every one in the scene once the
/// aircraft is set up; one that comes into the scene later (a mission loaded after the aircraft, a
/// camera first switched on) is told when it wakes.
/// </summary>
public abstract class TGAircraftDependency : MonoBehaviour
{
    [HideInInspector]
    public bool aircraftStarted;

    protected void Awake()
    {
        if (!aircraftStarted && TGAircraft.aircraft != null)
        {
            aircraftOnScene();
            confirmStarted();
        }
    }

    public virtual void aircraftOnScene()
    {
    }

    public void confirmStarted()
    {
        aircraftStarted = true;
    }
}
