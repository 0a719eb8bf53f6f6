using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A flight-school mission. Its objectives are its Targets, or else its waypoints (children named
/// "WayPoint..." with a trigger) other than WayPointLast, the landing that ends it. Waypoints are
/// shown one at a time, in child order, as objectives are completed.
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
    [HideInInspector]
    public bool missionCompleted;

    private bool hasLastWayPoint;

    private void Awake()
    {
        TGAircraftFacade.fsM = this;
        if (WayPoint.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.name.StartsWith("WayPoint") && child.GetComponent<FSTriggerController>() != null)
                    WayPoint.Add(child);
            }
        }
        for (int i = 0; i < WayPoint.Count; i++)
        {
            if (WayPoint[i].name == "WayPointLast")
                hasLastWayPoint = true;
            // Only missions with a landing box give the slow down hint.
            if (WayPoint[i].GetComponent<BoxCollider>() != null)
                AllowHelpMessage = true;
        }
        if (TotalObjectives == 0)
            TotalObjectives = Targets.Count > 0 ? Targets.Count : WayPoint.Count - (hasLastWayPoint ? 1 : 0);
    }

    /// <summary>
    /// Runs once the aircraft stands at its departure: moves it to the mission's start point, gives
    /// it flying speed and throttle when the mission starts in the air, and shows the first
    /// waypoint.
    /// </summary>
    public void DelayedStart()
    {
        TGAircraftFacade.fsM = this;
        CountOfObjectives = 0;
        missionCompleted = false;

        if (TGAircraft.aircraft != null)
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
        ShowCurrentWayPoint();
    }

    private void ShowCurrentWayPoint()
    {
        if (Targets.Count > 0)
            return;
        for (int i = 0; i < WayPoint.Count; i++)
        {
            if (WayPoint[i] != null)
                WayPoint[i].gameObject.SetActive(i == CountOfObjectives);
        }
    }

    /// <summary>
    /// missionEnd: the final waypoint was reached and the mission is done. Otherwise one more
    /// objective is done: the next waypoint shows, and a mission without a final waypoint
    /// completes with its last objective.
    /// </summary>
    public void OnCompleteTrigger(bool missionEnd)
    {
        if (missionCompleted)
            return;
        if (missionEnd)
        {
            missionCompleted = true;
            return;
        }

        CountOfObjectives++;
        ShowCurrentWayPoint();
        if (CountOfObjectives >= TotalObjectives && !hasLastWayPoint)
        {
            missionCompleted = true;
            if (TGAircraftFacade.hudControls != null)
                TGAircraftFacade.setMissionComplete();
        }
    }

    /// <summary>
    /// Moves the aircraft to teleportDistance before the current waypoint, facing it, at the
    /// same speed.
    /// </summary>
    public void TeleportToNextWayPoint()
    {
        if (TGAircraft.aircraft == null || CountOfObjectives >= WayPoint.Count)
            return;
        Transform plane = TGAircraft.aircraftTransform;
        Vector3 next = WayPoint[CountOfObjectives].position;
        Vector3 dir = next - plane.position;
        if (dir.sqrMagnitude < 0.01f)
            dir = plane.forward;
        plane.position = next - dir.normalized * teleportDistance;
        plane.LookAt(next);

        Rigidbody body = TGAircraftFacade.aircraftRigidBody;
        if (body != null)
            body.velocity = plane.forward * body.velocity.magnitude;
    }
}
