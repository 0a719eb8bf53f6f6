/*
 * Moves this object in a loop through the sibling transforms whose names start with WayPoint, in
 * hierarchy order. Start collects them from the parent. Each physics step moves toward the current
 * point at Speed units per second. After a new point is chosen, the object turns smoothly toward
 * it until within one degree, then faces it exactly. Coming within one unit selects the next
 * point, wrapping back to the first.
 */
using System.Collections.Generic;
using UnityEngine;

public class WayPointsController : MonoBehaviour
{
    public float Speed = 10.0f;
    private Transform WaypointsParent;
    /// <summary>
    /// Filled once in Start; if it is empty, FixedUpdate's indexing throws.
    /// </summary>
    private List<Transform> Waypoints = new List<Transform>();
    private Transform MyTransform;
    private int CurrentWaypoint = 0;
    private bool NeedRotation = true;
    public float RotationDamping = 2.0f;

    // Use this for initialization
    void Start()
    {
        WaypointsParent = transform.parent;

        for (int i = 0; i < WaypointsParent.childCount; i++)
        {
            if (WaypointsParent.GetChild(i).name.StartsWith("WayPoint"))
                Waypoints.Add(WaypointsParent.GetChild(i));
        }

        MyTransform = GetComponent<Transform>();
    }

    void FixedUpdate()
    {
        MyTransform.position = Vector3.MoveTowards(MyTransform.position, Waypoints[CurrentWaypoint].position, Time.deltaTime * Speed);
        
        if(NeedRotation)
        {
            Quaternion rotation = Quaternion.LookRotation(Waypoints[CurrentWaypoint].position - MyTransform.position);
            // Each step turns by a fraction deltaTime × RotationDamping of the remaining angle;
            // with a 0.02 step and damping 2, that is 4%.
            MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, rotation, Time.deltaTime * RotationDamping);

            if(Quaternion.Angle(MyTransform.rotation, rotation) < 1)
            {
                MyTransform.LookAt(Waypoints[CurrentWaypoint]);
                // Turning stops until the next waypoint sets this flag again.
                NeedRotation = false;
            }
        }

        // MoveTowards never overshoots, so even a step of Speed * deltaTime longer than the
        // 1-unit arrival radius lands on the point and passes this check.
        if (Vector3.Distance(MyTransform.position, Waypoints[CurrentWaypoint].position) < 1)
        {
            // Index wraps: with three points, 2 goes to 0.
            CurrentWaypoint++;
            if (CurrentWaypoint > Waypoints.Count - 1)
            {
                CurrentWaypoint = 0;
            }
            NeedRotation = true;
        }
            
                
    }
}
