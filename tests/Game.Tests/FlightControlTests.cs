/*
 * Starts the flight scene the way the mission menu leaves it, from a two-mission text and the
 * SELECTED_MISSION_ prefs, and can change the aircraft prefab first. The tests then drive the
 * aircraft through TGAircraftFacade and the HUD's widgets. They check take-off, control surfaces,
 * trim and spoiler drag, lights and camera switching, the throttle lever's reverse range per
 * aircraft type, stall, gear retraction and a remote-control model run by TGPlaneControl.
 * Flight.Start has to come before Airborne, which needs the aircraft past its initial hold.
 * Several tests end by asserting that StandInHost.Exceptions is empty, which catches errors thrown
 * during frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TGAircraftBuilder;

// The flight scene of a mission as the menu leaves it selected, for the flight tests.
static class Flight
{
    // Two Cessna flights: TNCM 10 -> TFFG 30, and TFFG 12 -> TFFJ 10 by way of TQPF (GPS fix 2).
    internal const string Missions =
        "--- MISSION ---\nBUNDLE = cezna172\nFLIGHT_NUMBER = 1\nCITY = SAINT MARTIN\nFROM_ICAO = TNCM\nFROM_RUNWAY_NUMBER = 10\n" +
        "TO_ICAO = TFFG\nTO_RUNWAY_NUMBER = 30\nMISSION_ROUTE = TNCM|-1#TFFG|-2\nFLIGHT_HOUR = 16:30\n" +
        "--- MISSION ---\nBUNDLE = cezna172\nFLIGHT_NUMBER = 2\nCITY = SAINT MARTIN\nFROM_ICAO = TFFG\nFROM_RUNWAY_NUMBER = 12\n" +
        "TO_ICAO = TFFJ\nTO_RUNWAY_NUMBER = 10\nMISSION_ROUTE = TFFG|-1#TQPF|2#TFFJ|-2\nFLIGHT_HOUR = 7:15\n";

    // The prefs FlightMissionButton and AirplanesTypeButton write, then the flight scene; dress changes the prefab first.
    internal static TGAircraft Start(int flight = 0, string prefab = "cessna_172", Action<GameObject> dress = null)
    {
        // Setup comes first, then dress edits the loaded prefab before GameScene is loaded, so the
        // scene starts from the changed prefab.
        Scenes.Setup(Missions);
        dress?.Invoke(Resources.Load<GameObject>("Aircraft/" + prefab));
        FlightMission m = Scenes.Missions(Missions)[flight];
        // keys and values are parallel by index; a key added to one needs its value at the same
        // position in the other.
        string[] keys = { "BUNDLE", "FLIGHT_NUMBER", "CITY", "FROM_ICAO", "FROM_RUNWAY_NUMBER", "TO_ICAO", "TO_RUNWAY_NUMBER", "AIRCRAFT_PREFAB" };
        string[] values = { m.BUNDLE, m.FLIGHT_NUMBER, m.CITY, m.FROM_ICAO, m.FROM_RUNWAY_NUMBER, m.TO_ICAO, m.TO_RUNWAY_NUMBER, "Aircraft/" + prefab };
        for (int i = 0; i < keys.Length; i++)
            PlayerPrefs.SetString("SELECTED_MISSION_" + keys[i], values[i]);
        // Besides the prefs, the static selectedMission is set, and one frame runs before the
        // static TGAircraft.aircraft is read.
        TGGameManager.selectedMission = m;
        StandInHost.LoadScene("GameScene");
        StandInHost.RunFrames(1);
        return TGAircraft.aircraft;
    }

    // Released after its 100 physics ticks at half throttle, then put in the air at a height and speed (m/s).
    internal static void Airborne(TGAircraft a, float height, float speed)
    {
        TGAircraftFacade.changeThrottle(0.5f);
        // 2.1 s is past the 100-tick hold, which the take-off test still sees at 1.9 s, so the
        // height and velocity set next act on a released body.
        Scenes.Run(2.1f);
        a.transform.position += Vector3.up * height;
        TGAircraftFacade.aircraftRigidBody.velocity = a.transform.forward * speed;
    }

    internal static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false the child sits at its parent's origin in its parent's
        // orientation, which the aileron axis and the local positions set later rely on.
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}

public class FlightControlTests : SceneTest
{
    // Ailerons on the AirplaneController, and a landing and a strobe light.
    static void Dress(GameObject prefab)
    {
        AirplaneController c = prefab.GetComponent<AirplaneController>();
        c.aileronsLeft = new[] { Flight.Child(prefab, "AileronL") };
        c.aileronsRight = new[] { Flight.Child(prefab, "AileronR") };
        c.aileronAxis = Vector3.right;
        c.surfaceMaxAngle = 20f;
        GameObject[] lights = { Flight.Child(prefab, "Landing"), Flight.Child(prefab, "Strobe") };
        // Index 0 is the landing light and index 1 the strobe; the light assertions read
        // lstLightsVetor by these indices.
        lights[0].AddComponent<TGLight>().lightGroup = TGAircraftFacade.Lights.Landing;
        lights[1].AddComponent<TGLight>().lightGroup = TGAircraftFacade.Lights.Strobe;
        prefab.GetComponent<TGAircraftCreator>().lstLightsVetor = lights;
    }

    [Fact]
    public void TheAircraftTakesOffAndAnswersTheControls()
    {
        TGAircraft a = Flight.Start(dress: Dress);
        TGAircraftFacade.changeThrottle(1f);
        // Still within the 100-tick hold, then 22 s more at full throttle for the take-off run and
        // climb.
        Scenes.Run(1.9f);
        Assert.True(TGAircraftFacade.aircraftRigidBody.isKinematic); // held for 100 physics ticks
        Scenes.Run(22f);
        Assert.InRange(TGAircraftFacade.IAS, 150f, 200f);
        Assert.InRange(TGAircraftFacade.altimeterAltitude, 5f, 60f);
        Assert.True(TGAircraftFacade.verticalSpeed > 1f);

        TGAircraftFacade.setAileronInput(1f);
        TGAircraftFacade.setTrim(0.5f);
        TGAircraftFacade.setElevatorInput(0.8f); // trim is added before the clamp
        Scenes.Run(2f);
        Assert.Equal(1f, a.airplaneController.inputElevator);
        // Full right aileron with a 20° limit: the left surface goes to -20°, which
        // localEulerAngles reports as 340, and the right surface to +20.
        Assert.Equal(340f, a.airplaneController.aileronsLeft[0].transform.localEulerAngles.x, 1f);
        Assert.Equal(20f, a.airplaneController.aileronsRight[0].transform.localEulerAngles.x, 1f);
        Assert.InRange(a.transform.eulerAngles.z, 270f, 359.5f); // banking right
        TGAircraftFacade.setElevatorInput(-1f);
        // -1 + 0.5 trim = -0.5, seen at once without running a frame, just as 0.8 + 0.5 = 1.3 was
        // clamped to 1.
        Assert.Equal(-0.5f, a.airplaneController.inputElevator);
        float drag = TGAircraftFacade.aircraftRigidBody.drag;
        TGAircraftFacade.changeSpoiler();
        Scenes.Run(0.1f);
        // After one step the spoiler toggle has added 0.03 to the body's drag.
        Assert.Equal(drag + 0.03f, TGAircraftFacade.aircraftRigidBody.drag, 3); // air brakes

        TGAircraftFacade.changeLight(TGAircraftFacade.Lights.Landing, false);
        TGAircraftFacade.changeCamera(TGAircraftFacade.Cameras.cockpit, true);
        // The landing light switched off is scaled to zero while the untouched strobe keeps scale
        // one; these checks and the camera's active flags hold without running a frame.
        Assert.Equal(Vector3.zero, a.aircraftCreator.lstLightsVetor[0].transform.localScale);
        Assert.Equal(Vector3.one, a.aircraftCreator.lstLightsVetor[1].transform.localScale);
        Assert.True(a.cameraManager.cameras[(int)TGAircraftFacade.Cameras.cockpit].activeSelf);
        Assert.False(a.cameraManager.cameras[(int)TGAircraftFacade.Cameras.orbit].activeSelf);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void TheHudsLeverAndPedalsDriveTheAircraftAndItsPanelShowsTheOutcome()
    {
        Flight.Start();
        HUDControls hud = TGAircraftFacade.hudControls;
        hud.GetComponentInChildren<HUDThrottle>().slider.value = 0.8f;
        hud.GetComponentInChildren<HUDButtonAba>().onClick(); // the Control tab opens on the pedals
        hud.GetComponentInChildren<HUDRudder>().GetComponentInChildren<Slider>().value = -0.5f; // left rudder
        Assert.Equal((0.8f, -0.5f), (TGAircraftFacade.getThrottle(), TGAircraftFacade.getRudderInput()));
        // A failed mission shows the failed panel and leaves the complete panel hidden.
        TGAircraftFacade.setMissionFailed();
        Assert.Equal((false, true), (hud.missionCompletePanel.activeSelf, hud.missionFailedPanel.activeSelf));
    }

    [Theory]
    [InlineData("airbus_380_800", -0.2f, true)]
    [InlineData("cessna_172", 0f, false)] // type 0: no reverse
    public void TheLeversLowestIsTheAircraftsReverse(string prefab, float lowest, bool reverse)
    {
        TGAircraft a = Flight.Start(prefab: prefab);
        Slider lever = TGAircraftFacade.hudControls.GetComponentInChildren<HUDThrottle>().slider;
        // The lever's -1 reads back as the type's lowest value: -0.2 for the Airbus, 0 for the
        // Cessna.
        lever.value = -1f; // at a standstill
        Scenes.Run(0.5f);
        Assert.Equal(lowest, TGAircraftFacade.getThrottle());
        lever.value = 0.5f;
        // Four seconds at half throttle get the aircraft rolling, which is checked before the
        // lever goes back to -1.
        Scenes.Run(4f);
        Assert.True(TGAircraftFacade.aircraftRigidBody.velocity.magnitude > 1f);
        lever.value = -1f; // rolling
        Scenes.Run(1f);
        // While rolling, the lever's bottom again gives the lowest value, and only the aircraft
        // with a negative lowest plays the reverse sound.
        Assert.Equal((lowest, reverse), (TGAircraftFacade.getThrottle(), a.reverseManager.reverseSound.isPlaying));
    }

    [Theory]
    [InlineData("airbus_380_800", AircraftPadrao.Jato, -0.2f, -0.2f, true)]
    [InlineData("airbus_380_800", AircraftPadrao.Jato, 0.5f, 0.5f, false)]
    [InlineData("cessna_172", AircraftPadrao.Helicopter, -0.2f, 0f, false)]
    public void ReverseOnlyBelowZeroThrottleAndNeverForHelicopters(string prefab, AircraftPadrao type, float lever, float throttle, bool reverse)
    {
        // dress overrides the prefab's aircraftType, so in the last case the Cessna prefab flies
        // as a helicopter and -0.2 reads back as 0 with no reverse.
        TGAircraft a = Flight.Start(prefab: prefab, dress: p => p.GetComponent<TGAircraftInfo>().aircraftType = type);
        TGAircraftFacade.changeThrottle(lever);
        Scenes.Run(1f);
        Assert.Equal(throttle, TGAircraftFacade.getThrottle());
        Assert.Equal(reverse, a.reverseManager.reverseSound.isPlaying);
    }

    [Theory]
    [InlineData(20f, true)]
    [InlineData(60f, false)]
    public void BelowStallSpeedTheAircraftSinks(float speed, bool stall)
    {
        // 300 m up at 20 m/s the aircraft stalls and sinks faster than 4 m/s within 2 s; at 60 m/s
        // neither happens.
        Flight.Airborne(Flight.Start(), 300f, speed);
        Scenes.Run(2f);
        Assert.Equal(stall, TGAircraft.Stall);
        Assert.Equal(stall, TGAircraftFacade.verticalSpeed < -4f);
    }

    [Theory]
    [InlineData("airbus_380_800", 300f, false)] // airborne: the gear comes up
    [InlineData("airbus_380_800", 0f, true)]    // rolling on the runway
    [InlineData("cessna_172", 300f, true)]      // fixed gear
    public void TheGearMovesOnlyInTheAirAndOnlyWhenRetractable(string prefab, float height, bool blocked)
    {
        TGAircraft a = Flight.Start(prefab: prefab);
        // Height 0 leaves the aircraft on the runway at 80 m/s, so for the Airbus only that case
        // is blocked.
        Flight.Airborne(a, height, 80f);
        Scenes.Run(0.1f);
        Assert.Equal(blocked, TGAircraftFacade.isGearBlocked());
        // The gear starts down, so when not blocked setGearDown raises it (gearDown false) and
        // plays the gear sound; when blocked the gear stays down and the sound stays silent.
        TGAircraftFacade.setGearDown();
        Assert.Equal(blocked, a.gearDown);
        Assert.Equal(!blocked, a.gearManager.gearSound.isPlaying);
    }

    [Fact]
    public void TheRemoteControlModelFliesWithTGPlaneControlFromTheSameInputs()
    {
        TGAircraft a = Flight.Start(dress: p =>
        {
            Dress(p);
            p.GetComponent<Rigidbody>().mass = 5f;
            p.GetComponent<TGAircraftInfo>().aircraftType = AircraftPadrao.RemoteControl;
            // Six named reference points under _refs, spread in local x and z around the prefab's
            // origin, plus a Cog child, on a 5 kg RemoteControl body that also has Dress's
            // ailerons and lights.
            GameObject refs = Flight.Child(p, "_refs");
            foreach (var (name, x, z) in new[] { ("A1", 0f, 0.5f), ("A2", 0f, -0.5f), ("L_aileronPoint", -0.8f, 0f),
                ("R_aileronPoint", 0.8f, 0f), ("elevatorPoint", 0f, -0.6f), ("vertStabPoint", 0f, -0.6f) })
                Flight.Child(refs, name).transform.localPosition = new Vector3(x, 0f, z);
            Flight.Child(p, "Cog");
            // With maxSteerAngle 30, the rudder input of 0.5 set later gives 15° on the nose
            // wheel.
            TGPlaneControl model = p.AddComponent<TGPlaneControl>();
            model.steerWheel = Flight.Child(p, "NoseWheel").transform;
            model.inertiaTensors = Vector3.one;
            model.CurveDrag = new AnimationCurve(new Keyframe(0f, 1f));
            model.maxSteerAngle = 30f;
            model.aileronForce = model.aileronDamp = model.forwardStab = 10f;
            model.elevatorThreshold = 30;
        });
        TGPlaneControl rc = a.GetComponent<TGPlaneControl>();
        Flight.Airborne(a, 50f, 25f);
        Scenes.Run(0.1f);
        Assert.Equal(0f, TGAircraftFacade.aircraftRigidBody.drag); // TGAircraft leaves the RC model's flight to it
        // 25 m/s is about 48.6 knots; the reading compared here is the whole number 48.
        Assert.Equal(48, rc.IAS); // knots

        TGAircraftFacade.setAileronInput(1f);
        TGAircraftFacade.setRudderInput(0.5f);
        Scenes.Run(1f);
        Assert.InRange(a.transform.eulerAngles.z, 270f, 355f); // banked right
        Assert.Equal(15f, rc.steerWheel.localEulerAngles.y, 0.5f);
        // After one second of full aileron and half rudder, the 50 m start height is still within
        // 10 m either way.
        Assert.InRange(rc.altimeterAltitude, 40f, 60f);
        Assert.Empty(StandInHost.Exceptions);
    }
}
