using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A flight-school mission (the root of its prefab). Its objectives are its Targets, or else its
/// WayPoint triggers in order; the last waypoint (WayPointLast) ends the mission once the
/// TotalObjectives others are done. Every trigger or target done counts one objective.
/// </summary>
public class FSMissionController : MonoBehaviour
{
    public List<Transform> Targets = new List<Transform>();
    public List<Transform> WayPoint = new List<Transform>();
    public int TotalObjectives;
    public Transform startPoint;
    public bool AccelerateAirplaneOnAir;
    public float startSpeed = 70f;
    public float startThrottle = 0.8f;
    public float teleportDistance = 200f;

    [HideInInspector]
    public int CountOfObjectives;
    [HideInInspector]
    public bool AllowHelpMessage;

    private void Awake()
    {
        TGAircraftFacade.fsM = this;
    }

    /// <summary>
    /// Runs once the aircraft stands at its departure: moves it to the mission's start point and,
    /// for a mission that starts in the air, gives it flying speed (from its release) and throttle.
    /// </summary>
    public void DelayedStart()
    {
        Transform plane = TGAircraft.aircraftTransform;
        if (startPoint != null)
        {
            plane.position = startPoint.position;
            plane.rotation = startPoint.rotation;
        }
        if (AccelerateAirplaneOnAir)
        {
            TGAircraft.aircraft.startVelocity = plane.forward * startSpeed;
            TGAircraftFacade.changeThrottle(startThrottle);
        }
    }

    /// <summary>
    /// missionEnd: the last waypoint was reached (the caller reports the mission complete).
    /// Otherwise one more objective is done.
    /// </summary>
    public void OnCompleteTrigger(bool missionEnd)
    {
        if (!missionEnd)
            CountOfObjectives++;
    }

    /// <summary>
    /// Moves the aircraft to teleportDistance before the current waypoint, facing it, at the same
    /// speed.
    /// </summary>
    public void TeleportToNextWayPoint()
    {
        if (CountOfObjectives >= WayPoint.Count)
            return;
        Transform plane = TGAircraft.aircraftTransform;
        Vector3 next = WayPoint[CountOfObjectives].position;
        plane.position = next - (next - plane.position).normalized * teleportDistance;
        plane.LookAt(next);
        Rigidbody body = TGAircraftFacade.aircraftRigidBody;
        body.velocity = plane.forward * body.velocity.magnitude;
    }
}
