/*
 * Moves an object along the sibling transforms named WayPoint under its parent. FixedUpdate turns
 * the object toward each target and raises its speed from zero to the set Speed. A Bus loops the
 * route and pauses while the player's aircraft is farther than 400 units, unless IgnorePlayerDist
 * is set. Once the grounded aircraft has touched the bus for a second, it is pulled in and carried
 * as a child. An Airplane brakes to a stop at its last waypoint and ignores triggers. DestroyThis
 * stops movement, hands the body to physics, spawns a series of explosions and reports an
 * objective to the parent's FSMissionController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FSWayPointFollow : MonoBehaviour
{
    private Transform WaypointsParent;
    private Transform MyTransform;
    /// <summary>
    /// Filled once in Start in sibling order, which sets the order of the route.
    /// </summary>
    List<Transform> Waypoints = new List<Transform>();
    int CurrentWaypoint = 0;
    public bool Stop = false;

    public float Speed = 10f;
    private bool NeedRotation = true;
    public float RotationDamping = 2;
    public bool Bus = false;
    public bool Airplane = false;

    private bool AirplaneAppeared;
    public bool IgnorePlayerDist;

    public bool IsDestroyed;
    /// <summary>
    /// Counts physics steps so that the distance to the aircraft is checked only on every tenth
    /// one.
    /// </summary>
    private int ctd;
    private bool SlowDone;
    /// <summary>
    /// Target speed. Speed starts at zero and climbs toward this value.
    /// </summary>
    private float SavedSpeed;
    private float Timer;
    /// <summary>
    /// Set once the aircraft has landed on this object. It keeps the distance check from clearing
    /// Stop and blocks any further trigger handling.
    /// </summary>
    private bool Locking = false;
    private bool DoVelocitySlow = false;
    private bool StartFall = false;

    public GameObject Explosion;

    private void Start()
    {
        WaypointsParent = transform.parent;
        for (var i = 0; i < WaypointsParent.childCount; i++)
        {
            if (WaypointsParent.GetChild(i).name.StartsWith("WayPoint"))
                Waypoints.Add(WaypointsParent.GetChild(i));
        }
        MyTransform = GetComponent<Transform>();
        SavedSpeed = Speed;
        Speed = 0f;
    }

    private void FixedUpdate()
    {
        // Adds 5 per second each step, so a Speed of 10 is reached in about two seconds; the last
        // step can go slightly past SavedSpeed.
        if (Speed < SavedSpeed)
            Speed += Time.deltaTime * 5;

        if (DoVelocitySlow && !SlowDone && Bus)
            ReduceAirplaneVelocity();

        if (!AirplaneAppeared && Bus && !IgnorePlayerDist)
        {
            ctd++;
            if (ctd % 10 == 0)
            {
                // The first time the aircraft is within 400 units, the bus may move and the check
                // never runs again.
                if (Vector3.Distance(TGAircraft.aircraftTransform.position, MyTransform.position) > 400)
                    Stop = true;
                else
                {
                    if (!Locking)
                        Stop = false;
                    AirplaneAppeared = true;
                }
            }
        }

        if (StartFall)
        {
            // Falling tilt after DestroyThis. It comes before the Stop return, so it keeps running
            // while movement is stopped.
            MyTransform.Rotate(0f, -10f * Time.deltaTime, 10f * Time.deltaTime);
        }

        if (Stop)
            return;
       
        // Moves at most Speed times the step toward the current waypoint and never past it.
        MyTransform.position = Vector3.MoveTowards(MyTransform.position, Waypoints[CurrentWaypoint].position, Time.deltaTime * Speed);

        // Skipped when the object sits exactly on the waypoint, where LookRotation would get a
        // zero direction.
        if (NeedRotation && Waypoints[CurrentWaypoint].position != MyTransform.position)
        {
            var targetRot = Quaternion.LookRotation(Waypoints[CurrentWaypoint].position - MyTransform.position);
            MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, targetRot, Time.deltaTime * RotationDamping);

            // Below one degree, the object snaps exactly onto the target and stops turning until
            // the next waypoint.
            if (Quaternion.Angle(MyTransform.rotation, targetRot) < 1)
            {
                MyTransform.LookAt(Waypoints[CurrentWaypoint]);
                NeedRotation = false;
            }
        }
       
        if (Vector3.Distance(MyTransform.position, Waypoints[CurrentWaypoint].position) < 1f)
        {
            CurrentWaypoint++;
            // Past the end of the route, a Bus wraps to the first waypoint and an Airplane stays
            // on the last one.
            if (CurrentWaypoint > Waypoints.Count - 1)
            {
                if (Bus)
                    CurrentWaypoint = 0;
                else if (Airplane)
                    CurrentWaypoint = Waypoints.Count-1; //stop airplane
            }
            // This block runs only on steps spent within one unit of a waypoint. Once the last
            // waypoint is current, the Airplane loses 3 speed per second on each such step until
            // it stops. SavedSpeed follows Speed down, so the ramp at the top cannot speed it up
            // again.
            if (Airplane && CurrentWaypoint > Waypoints.Count - 2)
            {
                Speed = Speed - Time.deltaTime * 3; //3 = deacceleration force
                SavedSpeed = Speed; // braking: no more speeding up
          
                if (Speed <= 0)
                {
                    Stop = true;
                    Speed = 0;
                }
            }
            // Each new waypoint makes the object turn again.
            NeedRotation = true;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (Airplane)
        {
            return;
        }

        // The aircraft's contact time adds up to one second in total, and the aircraft must also
        // be grounded on two wheels or more.
        if (!Locking && other.name.IndexOf("MissionCheck") >= 0)
        {
            Timer += Time.deltaTime;
            if (Timer >= 1 && TGAircraft.aircraft.wheelsManager.isGroundedTwoWheelsOrMore())
            {
                if (TGAircraft.aircraftTransform.position.y >= MyTransform.position.y) //on high speed due to framerate sometimes player is already beyond the MyTransform.position.y and desired effect needs to be recorded
                {
                    DoVelocitySlow = true;
                    Locking = true;
                }
            }
        }
    }

    private void ReduceAirplaneVelocity()
    {
        // A kinematic body and parenting make the aircraft ride with this object while its
        // position eases, 2 per second, toward a point 10 units above it.
        TGAircraftFacade.aircraftRigidBody.isKinematic = true;
        TGAircraft.aircraftTransform.rotation = MyTransform.rotation;
        TGAircraft.aircraftTransform.SetParent(MyTransform, true);

        TGAircraft.aircraftTransform.position = Vector3.Lerp(TGAircraft.aircraftTransform.position, MyTransform.position + Vector3.up * 10f, 2 * Time.deltaTime);

        if (Vector3.Distance(TGAircraft.aircraftTransform.position, MyTransform.position) < 1.0f)
        {
            SlowDone = true;
        }
    }

    public void DestroyThis()
    {
        if (IsDestroyed)
            return;

        // Turns off the collider and lets physics move the body, and StartFall adds the tilt in
        // FixedUpdate.
        GetComponent<SphereCollider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = false;
        StartCoroutine(ExplosionEnum());
        IsDestroyed = true;
        StartFall = true;
        Stop = true;
        // A FSMissionController must sit on the waypoint parent.
        WaypointsParent.GetComponent<FSMissionController>().OnCompleteTrigger(false);
    }

    private IEnumerator ExplosionEnum()
    {
        // Spawns 25 explosions half a second apart, the last about 12 seconds after the first.
        for (var i = 0; i < 25; i++)
        {
            var myRandomPos = transform.position;
            // These random values replace the position read above. SetParent with
            // worldPositionStays false keeps them as local offsets around this object.
            myRandomPos = new Vector3(Random.Range(-70f, 70f), Random.Range(-50f, 50f), Random.Range(-100f, 100f));
            var newExpl = Instantiate(Explosion, myRandomPos, Quaternion.identity);
            newExpl.transform.SetParent(transform, false);
            var particles = newExpl.GetComponentsInChildren<ParticleSystem>();
            for (var p=0;p<particles.Length;p++)
            {
                var s = particles[p].main;
                // Each particle starts at a random size between 35 and 60.
                s.startSize = new ParticleSystem.MinMaxCurve(35, 60);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}
