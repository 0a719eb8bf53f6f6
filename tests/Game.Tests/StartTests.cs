/*
 * Follows two launches over one data folder. On the first, Boot goes to the tutorial, which flies
 * the guided aircraft to TFFG. On the second, Boot goes to the menu, where the Cessna's second
 * flight is selected. The game scene then flies that mission from its departure runway.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class StartTests : SceneTest
{
    [Fact]
    public void FirstLaunchFliesTheTutorialThenTheMenuSelectsAMissionThatFlies()
    {
        // missions.txt is read from the test output directory.
        Scenes.Setup(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "missions.txt")));
        StandInHost.LoadScene("Boot");
        Assert.Equal("TutorialScene", StandInHost.ActiveScene);
        Scenes.Run(1f);
        Assert.Equal("airbus_380_800(Clone)", TGAircraft.aircraft.name);
        Assert.Equal("TFFG", TGAircraftFacade.missionEndingAirport);

        StandInHost.DataRoot = Data; // the next launch reads the saved prefs back
        StandInHost.LoadScene("Boot");
        // The prefs saved by the first launch send Boot to the menu instead of the tutorial.
        Assert.Equal("MenuScene", StandInHost.ActiveScene);
        StandInHost.RunFrames(2);
        Object.FindObjectsOfType<TGMenuItemButton>().Single(b => b.bundle == "cezna172").GetComponent<Button>().onClick.Invoke();
        Object.FindObjectsOfType<AirplanesTypeButton>().Single(b => b.aircraftInfo.family == "cezna172").GetComponent<Button>().onClick.Invoke();
        FlightMissionButton[] rows = Object.FindObjectOfType<FlightMissionScrollManager>().content.GetComponentsInChildren<FlightMissionButton>();
        Assert.Equal(new[] { "FLIGHT 01", "FLIGHT 02", "FLIGHT 03" }, rows.Select(r => r.FLIGHT_NUMBER.text));
        Assert.True(rows[0].toggleButton.isOn);
        // The toggles are exclusive: turning row 1 on turns row 0 off, and the selection prefs
        // then hold row 1's departure, TFFG.
        rows[1].toggleButton.isOn = true;
        Assert.False(rows[0].toggleButton.isOn);
        Assert.Equal("TFFG", PlayerPrefs.GetString("SELECTED_MISSION_FROM_ICAO"));

        StandInHost.LoadScene("GameScene");
        StandInHost.RunFrames(1);
        // Full throttle, so that within 8 s the aircraft reaches the 50 to 120 IAS range asserted
        // below.
        TGAircraftFacade.changeThrottle(1f);
        Scenes.Run(8f);
        Assert.Equal("cessna_172(Clone)", TGAircraft.aircraft.name);
        // A tolerance of 1 degree on the heading.
        Assert.Equal(120f, TGAircraftFacade.aircraftTransform.eulerAngles.y, 1f); // TFFG runway 12
        Assert.InRange(TGAircraftFacade.IAS, 50f, 120f);
        Assert.Empty(StandInHost.Exceptions);
    }
}
