/*
 * Flies short missions and checks how they end. Completing or failing sets the HUD's mission
 * status and the next flight's unlock pref, and returning to the menu unpauses and drops the
 * aircraft. The distance readout follows waypoints or flight-school targets, the WW2 boost
 * applies, and tilt is read against the calibrated pose. Tests start a flight with Flight.Start,
 * call TGAircraftFacade's static methods, and read PlayerPrefs and static state.
 */
using UnityEngine;
using Xunit;
using static TGAircraftBuilder;

public class MissionOutcomeTests : SceneTest
{
    [Theory]
    [InlineData(true)]  // completed, then failed (as the HUD reports a crash): the failure is ignored
    [InlineData(false)] // a failure alone fails the mission
    public void ACompletedMissionUnlocksTheNextFlightACrashFailsItAndTheMenuComesBack(bool completed)
    {
        // The unlock key checked below shows that this flight is cezna172 flight 1, whose
        // completion unlocks flight 2.
        Flight.Start();
        if (completed)
            TGAircraftFacade.setMissionComplete();
        TGAircraftFacade.setMissionFailed();
        Assert.True(TGAircraftFacade.hudControls.missionStatusSet);
        Assert.Equal(completed, TGAircraftFacade.hudControls.missionCompleted);
        Assert.Equal(completed ? 1 : 0, PlayerPrefs.GetInt("MISSION_UNLOCKED_cezna172_2"));

        // Pausing first shows that the return to the menu puts the time scale back to 1.
        Time.timeScale = 0f; // paused
        TGAircraftFacade.returnT0MainMenu();
        StandInHost.RunFrames(1);
        Assert.Equal("MenuScene", StandInHost.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(TGAircraft.aircraft);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void AMissionFlownAfterTheTutorialStillUnlocksTheNextFlight()
    {
        Scenes.Setup(Flight.Missions);
        StandInHost.LoadScene("Boot");
        Assert.Equal("TutorialScene", StandInHost.ActiveScene);
        Scenes.Run(1f);
        TGAircraftFacade.returnT0MainMenu();
        StandInHost.RunFrames(1);
        // By the same count, index 1 flies the second flight, so its completion sets cezna172_3.
        Flight.Start(1);
        TGAircraftFacade.setMissionComplete();
        Assert.Equal(1, PlayerPrefs.GetInt("MISSION_UNLOCKED_cezna172_3"));
    }

    [Theory]
    [InlineData(0, 10, 10)] // no waypoint: the destination airport, 10 km
    [InlineData(1, 11, 41)] // the TQPF waypoint first, 11 km; once passed, TFFJ 41 km on
    public void TheDistanceIsToTheNextWaypointElseToTheAirport(int flight, int km, int kmAfterWaypoint)
    {
        TGAircraft a = Flight.Start(flight);
        Flight.Airborne(a, 100f, 50f); // 180 km/h
        Scenes.Run(0.1f);
        Assert.Equal(km, TGAircraftFacade.getDistanceToAirport());
        Assert.Equal("0:06", TGAircraftFacade.getETA());
        // The loop walks a copy of waypointsToPass, so it is unaffected if passing a waypoint
        // changes the list. Each short run lets the pass register before the next move.
        foreach (GameObject waypoint in TGGameManager.Instance.waypointsToPass.ToArray())
        {
            a.transform.position = waypoint.transform.position;
            Scenes.Run(0.1f);
        }
        Assert.Equal(kmAfterWaypoint, TGAircraftFacade.getDistanceToAirport());
    }

    [Fact]
    public void AFlightSchoolMissionCountsToItsNextTargetAndUnlocksNothing()
    {
        GameObject prefab = StandInHost.Prefab(new GameObject("FSTest"));
        prefab.AddComponent<FSMissionController>().Targets.AddRange(new[] { Flight.Child(prefab, "T1").transform, Flight.Child(prefab, "T2").transform });
        TGAircraft a = Flight.Start(dress: _ =>
        {
            StandInHost.PlaceResource("FS/FSTest", prefab);
            PlayerPrefs.SetInt("IsFSMission", 1);
            PlayerPrefs.SetString("FSMissionPrefab", "FS/FSTest");
        });
        FSMissionController fs = TGAircraftFacade.fsM;
        // The targets sit 5500 m ahead and 8200 m to the left, and they read back as whole
        // kilometres, 5 and 8. Each OnCompleteTrigger moves the readout on to the next target, and
        // after the last one it reads 0.
        fs.Targets[0].position = a.transform.position + a.transform.forward * 5500f;
        fs.Targets[1].position = a.transform.position - a.transform.right * 8200f;
        Assert.Equal(5, TGAircraftFacade.getDistanceToAirport());
        fs.OnCompleteTrigger(false);
        Assert.Equal(8, TGAircraftFacade.getDistanceToAirport());
        fs.OnCompleteTrigger(false);
        Assert.Equal(0, TGAircraftFacade.getDistanceToAirport());
        TGAircraftFacade.setMissionComplete(); // as the mission's last trigger does
        Assert.True(TGAircraftFacade.hudControls.missionCompleted);
        // A flight-school completion writes no unlock for the cezna172 family.
        Assert.Equal(0, PlayerPrefs.GetInt("MISSION_UNLOCKED_cezna172_2"));
    }

    [Fact]
    public void TheWW2BoostIsGivenOnce()
    {
        TGAircraft a = Flight.Start(dress: p =>
        {
            p.GetComponent<TGAircraftInfo>().aircraftType = AircraftPadrao.WW2;
            p.AddComponent<TGWW2ChangeFlight>();
        });
        // The expected numbers are a single application of the boost: 4400 × 1.5 = 6600 engine
        // power, with pitch 2.5 and roll 2.
        Assert.Equal(new[] { 4400f * 1.5f, 2.5f, 2f }, new[] { a.m_MaxEnginePower, a.m_PitchEffect, a.m_RollEffect });
    }

    [Fact]
    public void TheTiltIsReadAgainstTheCalibratedPose()
    {
        StandInHost.RegisterScene("Tilt", () => new GameObject("Calibration").AddComponent<CalibrationManager>());
        StandInHost.LoadScene("Tilt");
        StandInHost.SetAcceleration(new Vector3(0f, -1.2f, -1.6f)); // the device held tilted towards the player
        // 60 frames of 0.02 s make 1.2 s, which is past the one-second calibration; after it the
        // held pose reads as Vector3.back.
        StandInHost.RunFrames(60, 0.02f); // calibrates after a second
        Assert.InRange((CalibrationManager.FixedAcceleration() - Vector3.back).magnitude, 0f, 1e-4f);
        StandInHost.SetAcceleration(Vector3.right);
        // Each frame moves the reading halfway to the new one, so x goes from 0 to 0.5. After 30
        // more frames the gap is 0.5^31, far inside 1e-4.
        StandInHost.RunFrames(1, 0.02f); // the filter takes half of the new reading
        Assert.Equal(0.5f, CalibrationManager.FixedAcceleration().x, 3);
        StandInHost.RunFrames(30, 0.02f);
        Assert.InRange((CalibrationManager.FixedAcceleration() - Vector3.right).magnitude, 0f, 1e-4f);
    }
}
