/*
 * Once a second, turns this waypoint toward the player's aircraft and then 180 degrees about world
 * up, so its back faces the aircraft. Between updates it keeps its last heading.
 */
using UnityEngine;

public class FSWaypointLookToPlayer : MonoBehaviour
{
    private const float Delay = 1;
    private float timerD;

    private Transform MyTransform;

    // Use this for initialization
    private void Start()
    {
        MyTransform = GetComponent<Transform>();
    }

    // Update is called once per frame
    private void Update()
    {
        timerD += Time.deltaTime;
        if (timerD > Delay)
        {
            MyTransform.LookAt(TGAircraft.aircraftTransform);
            MyTransform.Rotate(0, 180, 0, Space.World);
            timerD = 0;
        }
    }
}
