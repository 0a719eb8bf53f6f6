/*
 * Static facade that routes HUD and input requests to the aircraft held in TGAircraft.aircraft and
 * keeps the flight and mission state other code shares. Flap, gear, spoiler, camera, light, trim,
 * autopilot and control-surface calls are forwarded to that aircraft's managers and controller.
 * Throttle, speeds, wind, autopilot limits and mission flags live in static fields that outside
 * code reads and writes directly. Init resets that state and binds the HUD used for mission
 * status, and initFacade derives per-type limits from the current aircraft and notifies every
 * TGAircraftDependency in the scene. Many static methods dereference TGAircraft.aircraft without a
 * null check, so an aircraft must be set up before they are called.
 */
using UnityEngine;

public class TGAircraftFacade : MonoBehaviour {


    /// <summary>
    /// Member order matters: changeCamera casts the value to int and passes it on as a camera
    /// index, so clear is 0, cockpit 1 and tower 8. Inserting or reordering members shifts every
    /// index after the change.
    /// </summary>
    public enum Cameras
    {
        clear,
        cockpit,
        orbit,
        rudder,
        gear,
        cinematics,
        turbine,
        wing,
        tower
    }

    /// <summary>
    /// Matched against TGLight.lightGroup in changeLight, so each value selects a group of lights
    /// rather than a single one.
    /// </summary>
    public enum Lights
    {
        Landing,
        SeatBelt,
        Navigation,
        Transponder,
        Strobe,
        NoSmoke,
    }

    /// <summary>
    /// Static copy of the current aircraft's type, set by initFacade; typeAircraft below mirrors it
    /// on the instance.
    /// </summary>
    public static TGAircraftBuilder.AircraftPadrao aircraftType;
    public TGAircraftBuilder.AircraftPadrao typeAircraft;
    /// <summary>
    /// Copied into the static hudControls by Init, which setMissionComplete and setMissionFailed
    /// depend on.
    /// </summary>
    public HUDControls myHudControl;


    //----------------------------------------
    public static float MAX_POWER_REVERSE = 0.0f;
    public static float magnitudeRigidBody = 0.0f;
    /// <summary>
    /// Stays null until initFacade fills it, so getFlaps returns null before then.
    /// </summary>
    private static int[] flaps;
    /// <summary>
    /// Raw throttle as last set; it can be negative, which means reverse, and getThrottle scales it
    /// by the share of running engines.
    /// </summary>
    private static float throttle = 0.0f;
    public static Transform aircraftTransform;
    public static float verticalSpeed = 0.0f;
    public static Rigidbody aircraftRigidBody;
    public static float IAS = 0.0f;
    public static float altimeterAltitude = 0.0f;
    public static bool tiresBrake = false;
    /// <summary>
    /// getThrottle divides by qtdeEngines in float arithmetic, so a zero here yields infinity or
    /// NaN rather than an exception.
    /// </summary>
    public static int qtdeEngines = 1;
    public static int qtdeEnginesTurnedOn = 1;
    public static bool clickAbleToOrbit = false;
    public static string missionStartingAirport = "ASDFGH";
    public static string missionEndingAirport = "ASDFGH";

    /// <summary>
    /// Index 0 holds the minimum and index 1 the maximum; initFacade replaces these arrays with new
    /// ones.
    /// </summary>
    public static int[] autoPilotMinMaxAltitude = { 0, 0 };
    public static int[] autoPilotMinMaxSpeed = { 0, 0 };
    public static int[] autoPilotMinMaxVerticalSpeed = { 0, 0 };

    public static float distanceToAirport = 0;
    public static float windDirection = 0;
    public static float windSpeed = 0;
    public static float turbulence = 0;
    /// <summary>
    /// Once set, it makes setMissionFailed do nothing, so a completed mission cannot later be
    /// reported as failed; Init and initFacade clear it.
    /// </summary>
    private static bool missionCompleted = false;

    public static bool isCockpitCamera = false;
    public static bool isUsingAcelerometer = false;
    public static Cameras cameraSelected;
    /// <summary>
    /// Read only in FS missions by getDistanceToAirport, which returns 0 while it is null.
    /// </summary>
    public static FSMissionController fsM;

    public static HUDControls hudControls;

    // ==========================================================
    //                        GETTERS
    // ==========================================================
    public static int[] getFlaps()
    {
        // Returns the array itself, so a caller that changes its elements changes the shared copy.
        return flaps;
    }

    // ==========================================================
    //                        FLAPS
    // ==========================================================

    public static void setFlap(int value)
    {
        TGAircraft.aircraft.flapManager.setFlap(value);
    }


    public static void nextFlap()
    {
        TGAircraft.aircraft.flapManager.nextFlap();
    }

    public static void previousFlap()
    {
        TGAircraft.aircraft.flapManager.previousFlap();
    }

    // ==========================================================
    //                        GEAR
    // ==========================================================

    public static bool isGearBlocked()
    {
        return TGAircraft.aircraft.gearManager.isBlocked();
    }

    public static void setGearDown()
    {
        // Hands the request to gearManager.tryingToSetGear; isGearBlocked is not checked here
        // first.
        TGAircraft.aircraft.gearManager.tryingToSetGear();
    }

    // ==========================================================
    //                        SPOILER
    // ==========================================================

    public static void changeSpoiler()
    {
        // Toggles by reading spoilersON and passing its negation.
        TGAircraft.aircraft.airplaneController.setSpoilerOn(!TGAircraft.aircraft.airplaneController.spoilersON);
    }

    public static void setSpoiler(bool state)
    {
        TGAircraft.aircraft.airplaneController.setSpoilerOn(state);
    }

    // ==========================================================
    //                        CAMERA
    // ==========================================================

    public static void changeCamera(Cameras cameraToChange , bool PlayerChoice = false)
    {
        // The selection is stored first, so cameraSelected reflects the request; PlayerChoice is
        // passed through unchanged.
        cameraSelected = cameraToChange;
        TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex((int)cameraSelected , PlayerChoice);
    }

    // ==========================================================
    //                        LIGHT
    // ==========================================================

    public static void changeLight(Lights lightToChange, bool isOn)
    {
        // Every entry of lstLightsVetor needs a TGLight component, since the GetComponent result
        // is used without a null check.
        for (int i = 0; i < TGAircraft.aircraft.aircraftCreator.lstLightsVetor.Length; i++)
        {
            TGLight light = TGAircraft.aircraft.aircraftCreator.lstLightsVetor[i].GetComponent<TGLight>();
            if (light.lightGroup == lightToChange)
            {
                // Every light in the matching group is switched; lights in other groups are left
                // as they are.
                light.turnLightOnOff(isOn);
            }
        }
    }

    // ==========================================================
    //                        THROTTLE
    // ==========================================================


    public static float getThrottle()
    {
        // The float casts stop integer division: throttle 0.8 with 2 of 4 engines running gives
        // 0.8 * 0.5 = 0.4.
        return throttle * ((float)qtdeEnginesTurnedOn / (float)qtdeEngines);
    }

    public static void changeThrottle(float value)
    {
        // The value is stored before the null check, so it is kept even without an aircraft, in
        // which case reverse status is left untouched.
        throttle = value;
        if (TGAircraft.aircraft == null)
        {
            return;
        }
        if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Helicopter)
        {
            // Helicopters are clamped to 0..1, so for them -0.2 becomes 0 and reverse is switched
            // off.
            throttle = Mathf.Clamp(throttle, 0, 1);
        }
        // Reverse status is set on every call: any negative throttle turns it on, and zero or
        // positive turns it off.
        if (throttle < 0)
        {
            TGAircraft.aircraft.reverseManager.setReverseStatus(true);
        }
        else
        {
            TGAircraft.aircraft.reverseManager.setReverseStatus(false);
        }
    }

    // ==========================================================
    //                        TRIM
    // ==========================================================


    public static void setTrim(float value)
    {
        // setElevatorInput adds this value to each elevator input, so a new trim takes effect at
        // the next setElevatorInput call.
        TGAircraft.aircraft.airplaneController.hudElevatorTrim = value;
    }
    // ==========================================================
    //                        INPUTS
    // ==========================================================

    public static void setRudderInput(float value)
    {
        // Rudder trim is added before clamping to -1..1: input 0.9 with trim 0.2 gives 1.1, stored
        // as 1.
        value = value + TGAircraft.aircraft.airplaneController.hudRudderAxisTrim;
        value = TGStaticsAndTools.clamp(value, -1, 1);
        TGAircraft.aircraft.airplaneController.inputRudder = value;
    }

    public static void setAileronInput(float value)
    {
        // Unlike rudder and elevator, aileron input gets no trim and no clamp.
        TGAircraft.aircraft.airplaneController.inputAileron = value;
    }

    public static void setElevatorInput(float value)
    {
        // Input -0.7 with trim -0.5 gives -1.2, which is clamped to -1.
        value = value + TGAircraft.aircraft.airplaneController.hudElevatorTrim;
        value = TGStaticsAndTools.clamp(value, -1, 1);
        TGAircraft.aircraft.airplaneController.inputElevator = value;
    }

    public static float getAileronInput()
    {
        // Without an aircraft these getters return 0; getElevatorInput also returns 0 when the
        // aircraft has no airplaneController.
        if (TGAircraft.aircraft == null)
        {
            return 0;
        }
        return TGAircraft.aircraft.airplaneController.inputAileron;
    }

    public static float getElevatorInput()
    {
        if (TGAircraft.aircraft == null)
        {
            return 0;
        }
        if (TGAircraft.aircraft.airplaneController == null)
        {
            return 0;
        }
        return TGAircraft.aircraft.airplaneController.inputElevator;
    }

    public static float getRudderInput()
    {
        if (TGAircraft.aircraft == null)
        {
            return 0;
        }
        return TGAircraft.aircraft.airplaneController.inputRudder;
    }

    public static float clamp(float value, float min, float max)
    {
        // A value at or below min gives min, and one at or above max gives max: clamp(5, 0, 3) is
        // 3. If min exceeds max, min wins, because it is tested first.
        value = (value <= min) ? min : (value >= max) ? max : value;
        return value;
    }

    // ==========================================================
    //                        AUTO PILOT
    // ==========================================================

    public static void turnAutoPilotOn(bool isOn)
    {
        TGAircraft.aircraft.autoPilot.autoPilotOn = isOn;
    }

    public static void setAutoSpeed(float value)
    {
        // These autopilot setters forward the value as given; it is not checked here against the
        // autoPilotMinMax ranges.
        TGAircraft.aircraft.autoPilot.updateAutoSpeed(value);
    }

    public static void setAutoAltitude(float value)
    {
        TGAircraft.aircraft.autoPilot.updateAutoAltitude(value);
    }


    public static void setAutoHeading(float value)
    {
        TGAircraft.aircraft.autoPilot.updateAutoHeading(value);
    }

    public static void setAutoVerticalSpeed(float value)
    {
        TGAircraft.aircraft.autoPilot.updateAutoVerticalSpeed(value);
    }

    // ==========================================================
    //                        CONTROL
    // ==========================================================

    public static void setUsingAcelerometer(bool acelerometer)
    {
        // The flag is stored even without an aircraft; the on-screen joystick is only updated when
        // the aircraft carries a JoystickManche component.
        isUsingAcelerometer = acelerometer;
        if (TGAircraft.aircraft != null)
        {
            JoystickManche joystick = TGAircraft.aircraft.GetComponent<JoystickManche>();
            if (joystick != null)
            {
                joystick.setJoystickOnScreen(isUsingAcelerometer);
            }
        }
    }

    public static void setHorizontalTilt(float value)
    {
        if (TGAircraft.aircraft != null)
        {
            // Tilt is damped by aircraft type: WW2 divides by 1.7 and Fighter by 1.2, so 0.85 on a
            // WW2 becomes 0.5. With no aircraft the value is stored unscaled.
            if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.WW2)
            {
                value /= 1.7f;
            }
            if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Fighter)
            {
                value /= 1.2f;
            }
        }
        TGInputsManager.horizontalTilt = value;
    }

    public static void setVerticalTilt(float value)
    {
        if (TGAircraft.aircraft != null)
        {
            // WW2 divides by 2.5 and Fighter by 1.5, so 1.0 on a Fighter is stored as about 0.667.
            if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.WW2)
            {
                value /= 2.5f;
            }
            if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Fighter)
            {
                value /= 1.5f;
            }

        }
        TGInputsManager.verticalTilt = value;
    }

    public static void setSensivityJoystick(float value)
    {
        TGInputsManager.sensivityJoystick = value;
    }

    public static float getVerticalTilt()
    {
        // The tilt getters return the stored, already scaled values, so passing one back to its
        // setter scales it again.
        return TGInputsManager.verticalTilt;
    }

    public static float getHorizontalTilt()
    {
        return TGInputsManager.horizontalTilt;
    }

    public static float getSensivityJoystick()
    {
        return TGInputsManager.sensivityJoystick;
    }

    // ==========================================================
    //                        OTHERS
    // ==========================================================

    public static void returnT0MainMenu()
    {
        // timeScale is restored before the scene loads so a paused or slowed game does not carry
        // into the menu. Clearing the aircraft makes the null-guarded getters fall back to their
        // defaults.
        Time.timeScale = 1f;
        TGAircraft.aircraft = null;
        TGTools.LoadScene("MenuScene");
    }

    public static void setMissionComplete()
    {
        // Set first so that any later setMissionFailed call is ignored.
        missionCompleted = true;
        if (!TGGameManager.isFsMission && !TGGameManager.isTutorial)
        {
            string selectedBundle = PlayerPrefs.GetString("SELECTED_MISSION_BUNDLE");
            string selectedFlight = PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER");
            // int.Parse throws FormatException if the stored flight number is not an integer.
            // Bundle "B" with flight "3" writes MISSION_UNLOCKED_B_4 = 1.
            int nextFlight = int.Parse(selectedFlight) + 1;
            PlayerPrefs.SetInt("MISSION_UNLOCKED_" + selectedBundle + "_" + nextFlight, 1);
        }

        // Needs hudControls, which is assigned only in Init.
        hudControls.setMissionStatus(true, false);

    }

    public static void setMissionFailed()
    {
        if (!missionCompleted)
        {
            hudControls.setMissionStatus(false, false);
        }
    }

    // ==========================================================
    //                        GPS
    // ==========================================================

    public static void setDistanceToAirport(float distance)
    {
        distanceToAirport = distance;
    }

    public static int getDistanceToAirport()
    {
        int distanceWP;

        // Outside FS missions the first remaining waypoint is measured; when none remain, the last
        // value given to setDistanceToAirport is used.
        if (!TGGameManager.isFsMission)
        {
            if (TGGameManager.Instance.waypointsToPass.Count > 0) {
                distanceWP = (int)Vector3.Distance(TGGameManager.Instance.waypointsToPass[0].transform.position, TGAircraft.aircraftTransform.position);

            }
            else
            {
                distanceWP = (int)distanceToAirport;
            }

            // Integer division by 1000 truncates to whole thousands of distance units, so 45678
            // gives 45; the result is clamped to 0..99999.
            distanceWP = (int)TGStaticsAndTools.clamp(distanceWP / 1000, 0, 99999);
            return distanceWP;
        }
        else
        {
            if (fsM == null)
            {
                return 0;
            }
            // The next unmet target, indexed by CountOfObjectives, takes priority. Once every
            // target is counted, the waypoint at the same index is used, provided TotalObjectives
            // is positive; otherwise the result is 0.
            if (fsM.Targets.Count > 0 && fsM.CountOfObjectives < fsM.Targets.Count)
            {
                distanceWP = (int)Vector3.Distance(TGAircraft.aircraftTransform.position, fsM.Targets[fsM.CountOfObjectives].position);
                distanceWP = (int)TGStaticsAndTools.clamp(distanceWP / 1000, 0, 99999);
                return distanceWP;
            }
            else if (fsM.TotalObjectives > 0 && fsM.CountOfObjectives < fsM.WayPoint.Count)
            {
                distanceWP = (int)Vector3.Distance(TGAircraft.aircraftTransform.position, fsM.WayPoint[fsM.CountOfObjectives].position);
                distanceWP = (int)TGStaticsAndTools.clamp(distanceWP / 1000, 0, 99999);
                return distanceWP;
            }
            else
            {
                return 0;
            }
        }
    }

    public static string getETA() {

        // With no aircraft the ETA text is empty.
        if (TGAircraft.aircraft == null) {
            return string.Empty;
        }

        // The aircraft's own IAS is read, not the static IAS field of this class.
        float ias = TGAircraft.aircraft.IAS;

        // The 0.1 floor keeps the division below from ever dividing by zero, even when the
        // aircraft is stopped.
        float speed = TGStaticsAndTools.clamp(ias * 0.53f, 0.1f, 9999);

        float dist = getDistanceToAirport();

        // Result is in hours, e.g. 300 km at IAS 400 gives speed 212 and about 1.42 h, shown as
        // "1:24".
        float timeToNextAirport = dist / speed;//dist = speed * timeToNextAirport
        // The time is capped at 999 hours, and anything over 23 whole hours is shown as "---".
        timeToNextAirport = TGStaticsAndTools.clamp(timeToNextAirport, 0, 999);

        int hours = (int)timeToNextAirport;
        // Minutes come from the fractional hour and are zero-padded: 2.05 h gives 2 hours and 3
        // minutes, shown as "2:03".
        int minutes = (int)((timeToNextAirport - (int)timeToNextAirport) * 60);

        return (hours > 23) ? "---" : hours + ":" + ((minutes < 10) ? "0" + minutes : "" + minutes);

    }

    // ==========================================================
    //                        INIT
    // ==========================================================

    public void Init()
    {
        // Static fields outlive scene loads, so without this reset the values from the previous
        // flight would carry over.
        MAX_POWER_REVERSE = 0.0f;
        magnitudeRigidBody = 0.0f;
        throttle = 0.0f;
        verticalSpeed = 0.0f;
        IAS = 0.0f;
        altimeterAltitude = 0.0f;
        tiresBrake = false;
        clickAbleToOrbit = false;
        distanceToAirport = 0;
        missionCompleted = false;
        isCockpitCamera = false;
        isUsingAcelerometer = false;

        // Init also needs TGAircraft.aircraft to be set, because reverse is forced off on its
        // reverseManager.
        TGAircraft.aircraft.reverseManager.setReverseStatus(false);

        // Until this runs, hudControls keeps whatever value it had before, and the mission status
        // methods use that.
        hudControls = myHudControl;
    }

    public void initFacade()
    {
        Rigidbody rigBody = aircraftRigidBody;
        aircraftTransform = TGAircraft.aircraftTransform;
        aircraftType = TGAircraft.aircraft.aircraftInfo.aircraftType;
        typeAircraft = aircraftType;
        aircraftRigidBody = rigBody;
        throttle = 0.0f;
        IAS = 0.0f;
        altimeterAltitude = 0.0f;
        distanceToAirport = float.MaxValue;//básico, evitar confundir missão
        missionCompleted = false;
        isCockpitCamera = false;
        aircraftType = TGAircraft.aircraft.aircraftInfo.aircraftType;
        // Cessna and WW2 aircraft get no reverse power; all others allow down to -0.2.
        MAX_POWER_REVERSE = (aircraftType == TGAircraftBuilder.AircraftPadrao.Cessna || aircraftType == TGAircraftBuilder.AircraftPadrao.WW2) ? 0f : -0.2f;

        // New arrays are allocated, so references that callers kept to the old arrays do not see
        // the new limits.
        autoPilotMinMaxAltitude = new int[2];
        autoPilotMinMaxSpeed = new int[2];
        autoPilotMinMaxVerticalSpeed = new int[2];
        autoPilotMinMaxAltitude[0] = 0;
        // Autopilot ranges are smaller for Cessna and WW2 aircraft: altitude 1400, speed 350 and
        // vertical speed ±800, against 3000, 800 and ±2800.
        autoPilotMinMaxAltitude[1] = (aircraftType == TGAircraftBuilder.AircraftPadrao.Cessna || aircraftType == TGAircraftBuilder.AircraftPadrao.WW2) ? 1400 : 3000;

        autoPilotMinMaxSpeed[0] = 0;
        autoPilotMinMaxSpeed[1] = (aircraftType == TGAircraftBuilder.AircraftPadrao.Cessna || aircraftType == TGAircraftBuilder.AircraftPadrao.WW2) ? 350 : 800;

        autoPilotMinMaxVerticalSpeed[0] = (aircraftType == TGAircraftBuilder.AircraftPadrao.Cessna || aircraftType == TGAircraftBuilder.AircraftPadrao.WW2) ? -800 : -2800;
        autoPilotMinMaxVerticalSpeed[1] = (aircraftType == TGAircraftBuilder.AircraftPadrao.Cessna || aircraftType == TGAircraftBuilder.AircraftPadrao.WW2) ? 800 : 2800;

        // Flap positions are copied with an int cast, which truncates fractions: 12.5 becomes 12.
        flaps = new int[TGAircraft.aircraft.flapManager.flaps.Length];
        for (int i = 0; i < flaps.Length; i++)
        {
            flaps[i] = (int)TGAircraft.aircraft.flapManager.flaps[i];
        }

        // Each dependent gets aircraftOnScene and then confirmStarted, in that order, after the
        // facade state above is already set.
        var aircraftDependents = FindObjectsOfType<TGAircraftDependency>();

        for (int i = 0; i < aircraftDependents.Length; i++)
        {
            aircraftDependents[i].aircraftOnScene();
            aircraftDependents[i].confirmStarted();
        }

        // The flight starts with spoilers retracted whatever state the controller held before.
        setSpoiler(false);
    }
}
