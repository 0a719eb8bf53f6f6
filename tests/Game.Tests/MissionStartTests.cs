using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MissionStartTests : SceneTest
{
    // Thresholds with their headings at (i km, i m, 500); the first and the last are the city's fallbacks.
    static readonly (string, float)[] Thresholds =
        { ("TFFG_30", 300f), ("TNCM_10", 100f), ("TNCM_28", 280f), ("Helipad_TQPF_1", 10f), ("TQPF_05", 50f), ("TFFJ_25", 250f) };

    static void World()
    {
        Scenes.WriteWorld(new WorldInfo { terrains = new TerrainInfo[0], airports = Thresholds.Select((t, i) =>
            new ThresholdInfos { thresholdName = t.Item1, rotation = t.Item2, Position = new Vector3(i * 1000f, i, 500f) }).ToArray() });
    }

    // Writes the world (and what else the flight needs) and the prefs the menu leaves, and starts the flight scene.
    internal static void Start(string from, string fromRunway, string to, string toRunway, System.Action world, string route = null)
    {
        Scenes.Setup("");
        world();
        TGGameManager.selectedMission = route == null ? null : Scenes.Missions("CITY = SAINT MARTIN\nMISSION_ROUTE = " + route)[0];
        foreach (var (key, value) in new[] { ("CITY", "SAINT MARTIN"), ("FROM_ICAO", from), ("FROM_RUNWAY_NUMBER", fromRunway), ("TO_ICAO", to),
            ("TO_RUNWAY_NUMBER", toRunway), ("AIRCRAFT_PREFAB", "Aircraft/cessna_172"), ("AIRCRAFT_LIVERY_AIRPLANE", "Blue") })
            PlayerPrefs.SetString("SELECTED_MISSION_" + key, value);
        StandInHost.LoadScene("GameScene");
        StandInHost.RunFrames(1);
    }

    static string Livery() { return TGAircraft.aircraft.GetComponent<TGAircraftCreator>().airplane.GetComponent<MeshRenderer>().material.name; }

    [Fact]
    public void StartsTheSelectedFlightAtItsRunwayWithHudGpsWaypointsAndLivery()
    {
        Start("TNCM", "10", "TQPF", "05", World, "TNCM|-1#SaintMartin|3#SaintMartin|1#TQPF|-2");
        Transform plane = TGAircraft.aircraftTransform, world = GameObject.Find("world").transform;
        Assert.Equal("cessna_172(Clone)", plane.name);
        Assert.Equal(new Vector3(1000f, 1f, 500f), plane.position);
        Assert.Equal(100f, plane.eulerAngles.y, 1f);
        Assert.Same(plane, GameObject.Find("MissionCheck(Clone)").transform.parent);
        Assert.Equal(2, world.GetComponentsInChildren<Transform>().Count(t => t.name == "Carrier(Clone)"));
        TGLandingHelper helper = Object.FindObjectOfType<TGLandingHelper>();
        Assert.Equal(new Vector3(4000f, 4f, 500f), helper.thresholdLandingPosition);
        Assert.Equal(50f, helper.thresholdLandingRotation.eulerAngles.y, 1f);
        Assert.Same(world, helper.transform.parent);
        Assert.Equal(helper.thresholdLandingPosition, Object.FindObjectOfType<TGMinimapController>().toAirport);
        Assert.StartsWith("DIF_CEZNA172_BLUE_airplane", Livery());
        Assert.Equal((int)TGAircraftFacade.Cameras.orbit, TGAircraft.aircraft.cameraManager.cameraIndex);

        Transform pause = GameObject.Find("HUD-FLYWINGS(Clone)").transform.Find("Panel/HUD-Pause");
        GPSMissionsManager gps = pause.GetChild(0).GetComponent<GPSMissionsManager>();
        Assert.Equal("planeIcon", gps.fixesParent.Find("planeIcon").GetComponent<UnityEngine.UI.Image>().sprite.name);

        // A marker per inner route point, over its fix (TFFJ, TFFG) at 1000 m; the HUD arrow points at the first.
        var markers = TGGameManager.Instance.waypointsToPass;
        Assert.Equal(new[] { "TFFJ", "TFFG" }, markers.Select(w => w.GetComponentInChildren<TMPro.TextMeshProUGUI>().text));
        Assert.Equal(2, TGGameManager.Instance.totalWaypoints);
        Assert.Equal(15582f, markers[0].transform.position.x, 1f);
        Assert.Equal(-21049f, markers[0].transform.position.z, 1f);
        Assert.Same(markers[0].transform, Object.FindObjectOfType<SetaPointToMission>().toLook);

        GameObject cover = Object.FindObjectOfType<HUDFadeOut>().gameObject; // fades away after half a second
        StandInHost.RunSeconds(0.4f);
        Assert.True(cover.activeSelf);
        StandInHost.RunSeconds(1.5f);
        Assert.False(cover.activeSelf);
        Assert.Empty(StandInHost.Exceptions);
    }

    // The runway named, else the airport's last threshold, else the city's first (departure) or last (destination);
    // a helipad, else the airport's first threshold; INAIR takes the other end's airport.
    [Theory]
    [InlineData("TNCM", "10", "TQPF", "05", 100f, 50f)]
    [InlineData("TNCM", "07", "TQPF", "Helipad", 280f, 10f)]
    [InlineData("XXXX", "10", "YYYY", "10", 300f, 250f)]
    [InlineData("TNCM", "Helipad", "TNCM", "Helipad", 100f, 100f)]
    [InlineData("INAIR", "28", "TNCM", "10", 280f, 100f)]
    [InlineData("TQPF", "05", "INAIR", "Helipad", 50f, 10f)]
    public void PicksTheThresholdsOrTheirFallbacks(string from, string fromRunway, string to, string toRunway, float departure, float landing)
    {
        Start(from, fromRunway, to, toRunway, World);
        Assert.Equal(departure, TGAircraft.aircraftTransform.eulerAngles.y, 1f);
        Assert.Equal(landing, Object.FindObjectOfType<TGLandingHelper>().thresholdLandingRotation.eulerAngles.y, 1f);
        Assert.Equal(from == "INAIR" ? to : from, TGAircraftFacade.missionStartingAirport);
    }

    // A flight-school mission's controller moves the aircraft to its start, kept in the air (camera move done) or put
    // at the runway's height; the livery is the mission's.
    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, 300f)]
    public void StartsTheFlightSchoolMission(bool onAir, float height)
    {
        Start("TNCM", "10", "TQPF", "05", () =>
        {
            World();
            GameObject fs = StandInHost.Prefab(new GameObject("FSMission"));
            Transform start = new GameObject("Start").transform;
            start.SetParent(fs.transform);
            start.position = new Vector3(2000f, 300f, 900f);
            FSMissionController controller = fs.AddComponent<FSMissionController>();
            controller.startPoint = start;
            controller.AccelerateAirplaneOnAir = onAir;
            StandInHost.PlaceResource("FS/Mission1", fs);
            PlayerPrefs.SetString("FSMissionPrefab", "FS/Mission1");
            PlayerPrefs.SetInt("IsFSMission", 1);
            PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE_MISSION", "Red");
        });
        Assert.Equal(new Vector3(2000f, height, 900f), TGAircraft.aircraftTransform.position);
        Assert.Equal(onAir, TGAircraft.aircraft.cameraManager.doneAnim);
        Assert.StartsWith("DIF_CEZNA172_RED_airplane", Livery());
        Assert.Empty(StandInHost.Exceptions);
    }
}
