/*
 * Marks a mission waypoint that reports progress to an FSMissionController when a collider named
 * with MissionCheck touches it. aircraftOnScene from the TGAircraftDependency base runs Init,
 * which finds the controller and this object's sphere or box collider; until then OnTriggerEnter
 * ignores every contact. Fade and ordinary waypoints complete on entry and then deactivate
 * themselves. WayPointLast ends the mission in OnTriggerStay once all objectives are counted: a
 * box trigger needs the aircraft grounded for five seconds, while a sphere trigger ends the
 * mission at once. Both endings move the main camera into a detached view, hide HUD panels and
 * call setMissionComplete.
 */
using UnityEngine;

public class FSTriggerController : TGAircraftDependency
{
    private FSMissionController fsMission;

    private SphereCollider Sphere;
    private BoxCollider Box;
    /// <summary>
    /// Grows only while the aircraft is grounded inside a box-shaped last waypoint, and is compared
    /// with timeMax.
    /// </summary>
    private float timer;
    private const float timeMax = 5;

    /// <summary>
    /// Set once every aircraft reference used below is non-null, so the long null check runs only
    /// until that first success.
    /// </summary>
    private bool verifiedOnce;

    private void Init()
    {
        // A controller on the parent is preferred; otherwise any controller in the scene is used.
        if (transform.parent.GetComponent<FSMissionController>() != null)
            fsMission = transform.parent.GetComponent<FSMissionController>();
        if (fsMission == null)
            fsMission = FindObjectOfType<FSMissionController>();

        if (GetComponent<SphereCollider>() != null)
        {
            Sphere = GetComponent<SphereCollider>();
        }

        if (GetComponent<BoxCollider>() != null)
        {
            Box = GetComponent<BoxCollider>();
            // A box trigger turns on the landing tip that OnTriggerEnter shows before the final
            // objective.
            fsMission.AllowHelpMessage = true;
        }
    }

    private void CheckHidePanels()
    {
        var HidePanelsForScreenshot = FindObjectOfType<HUDHidePanels>();

        // Called before the end-of-mission camera view; it does nothing when no HUDHidePanels
        // exists or isToHide is already true.
        if (HidePanelsForScreenshot != null && !HidePanelsForScreenshot.isToHide)
            HidePanelsForScreenshot.onClick();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (fsMission == null)
            return;

        // Names are matched case-insensitively. A fade waypoint also moves the aircraft on to the
        // next waypoint instead of showing a tip.
        if (((gameObject.name.IndexOf("WayPointFade", System.StringComparison.OrdinalIgnoreCase)) >= 0) && (other.name.IndexOf("MissionCheck", System.StringComparison.OrdinalIgnoreCase) >= 0))
        {
            fsMission.OnCompleteTrigger(false);
            fsMission.TeleportToNextWayPoint();
            gameObject.SetActive(false);
        }
        else if ((other.name.IndexOf("MissionCheck", System.StringComparison.OrdinalIgnoreCase) >= 0) && gameObject.name != "WayPointLast")
        {
            // The unlock flag is written when any objective is reached, not only at the end of the
            // mission.
            PlayerPrefs.SetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION", 1);
            PlayerPrefs.Save();

            fsMission.OnCompleteTrigger(false);

            // Checked after OnCompleteTrigger, so with TotalObjectives 5 the tip appears when
            // CountOfObjectives reads 4.
            if (fsMission.AllowHelpMessage && fsMission.CountOfObjectives == fsMission.TotalObjectives - 1)
            {
                FSHudTip.FSsetText("Slow down, increase flaps and prepare for landing!");
            }

            gameObject.SetActive(false);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (!verifiedOnce)
        {
            if (fsMission == null || TGAircraft.aircraft == null || TGAircraft.aircraft.wheelsManager == null || TGAircraft.aircraft.destroyAircraft == null || TGAircraft.aircraft.cameraManager == null
                || TGAircraft.aircraft.cameraManager.mainCamera == null || TGAircraft.aircraftTransform == null || TGAircraft.aircraft.airplaneController == null)
                return;

            verifiedOnce = true;
        }

        // Only a last waypoint can end the mission, and only once CountOfObjectives has reached
        // TotalObjectives.
        if (((gameObject.name.IndexOf("WayPointLast", System.StringComparison.OrdinalIgnoreCase)) >= 0) && (other.name.IndexOf("MissionCheck", System.StringComparison.OrdinalIgnoreCase) >= 0) && fsMission.CountOfObjectives >= fsMission.TotalObjectives)
        {
            if (Box != null && TGAircraft.aircraft.wheelsManager.isGroundedTwoWheelsOrMore())
            {
                timer += Time.deltaTime;

                // With timeMax 5, the aircraft must spend five seconds in total grounded on two
                // wheels or more inside the box.
                if (timer >= timeMax)
                {
                    if (!TGAircraft.aircraft.destroyAircraft.isAirplaneDead)
                    {
                        PlayerPrefs.SetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION", 1);
                        PlayerPrefs.Save();

                        var myCam = TGAircraft.aircraft.cameraManager.mainCamera.transform;

                        TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex((int)TGAircraftFacade.Cameras.orbit, false);

                        // Unparenting with worldPositionStays true keeps the camera's pose.
                        // Disabling the camera manager's GameObject stops that object's scripts
                        // from updating.
                        myCam.SetParent(null, true);
                        TGAircraft.aircraft.cameraManager.gameObject.SetActive(false);
                        myCam.position = TGAircraft.aircraftTransform.position;
                        myCam.rotation = TGAircraft.aircraftTransform.rotation;
                        // Moves the camera in the aircraft's own axes, 20 units left, 20 up and 50
                        // ahead, before it is turned back to face the aircraft.
                        myCam.Translate(-20, 20, 50, Space.Self);
                        myCam.LookAt(TGAircraft.aircraftTransform);
                        myCam.gameObject.AddComponent<FSCameraLookAt>();

                        CheckHidePanels();

                        fsMission.OnCompleteTrigger(true);

                        TGAircraftFacade.setMissionComplete();
                    }

                    // Runs even when the aircraft is dead, so a crashed landing ends this trigger
                    // without completing the mission.
                    gameObject.SetActive(false);
                }
            }
            else if (Sphere != null)
            {
                var myCam = TGAircraft.aircraft.cameraManager.mainCamera.transform;

                TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex((int)TGAircraftFacade.Cameras.orbit, false);

                TGAircraft.aircraft.airplaneController.hudElevatorTrim = 0.3f;

                myCam.SetParent(null, true);
                TGAircraft.aircraft.cameraManager.gameObject.SetActive(false);
                myCam.position = new Vector3(transform.position.x, transform.position.y + 30, transform.position.z);
                myCam.rotation = transform.rotation;
                myCam.gameObject.AddComponent<FSCameraLookAt>();

                CheckHidePanels();

                fsMission.OnCompleteTrigger(true);

                TGAircraftFacade.setMissionComplete();

                gameObject.SetActive(false);
            }
        }
    }

    //only works if the object is on scene
    public override void aircraftOnScene()
    {
        Init();
    }
}
