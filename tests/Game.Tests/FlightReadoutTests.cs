using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FlightReadoutTests : SceneTest
{
    // Departure TNCM_10 at the origin (4 m), destination TQPF_28 at (8000, 39, 6000). The scene's first frame comes
    // before the wheels touch, so hours are counted from after it.
    static float Start(string route = null)
    {
        MissionStartTests.Start("TNCM", "10", "TQPF", "28", () => Scenes.WriteWorld(new WorldInfo { terrains = new TerrainInfo[0], airports = new[]
        {
            new ThresholdInfos { thresholdName = "TNCM_10", rotation = 90f, Position = new Vector3(0f, 4f, 0f) },
            new ThresholdInfos { thresholdName = "TQPF_28", Position = new Vector3(8000f, 39f, 6000f) }
        } }), route);
        return TGGameManager.Instance.FlightHours;
    }

    static void Fly(Vector3 position, float seconds)
    {
        TGAircraft.aircraftTransform.position = position;
        Scenes.Run(seconds);
    }

    [Fact]
    public void CountsFlightTimeOnlyAirborneAndReadsTheWayToTheDestination()
    {
        float start = Start();
        Scenes.Run(2f);
        Assert.Equal(start, TGGameManager.Instance.FlightHours);
        Assert.Equal(4f, TGAircraft.altimeterCorrection);
        Fly(new Vector3(7000f, 500f, 5000f), 3f);
        Assert.Equal(3f, (TGGameManager.Instance.FlightHours - start) * 3600f, 0.01f);
        Assert.Equal("00m03s", TGGameManager.GetFlightHour());
        Assert.Equal(39f, TGAircraft.altimeterCorrection);
        Assert.InRange(TGAircraftFacade.distanceToAirport, 1300f, 1490f); // 1487 m, less as it falls
        Assert.Empty(StandInHost.Exceptions);
    }

    // Real time counts (game time over time scale); none while paused.
    [Theory]
    [InlineData(2f, 1f)]
    [InlineData(0f, 0f)]
    public void CountsFlightHoursInRealTime(float timeScale, float seconds)
    {
        float start = Start();
        Time.timeScale = timeScale;
        Fly(new Vector3(0f, 500f, 0f), 1f);
        Assert.Equal(seconds, (TGGameManager.Instance.FlightHours - start) * 3600f, 0.01f);
    }

    // Hours and minutes; under a minute with no hours, seconds; minutes only when the zero hour is left out.
    [Theory]
    [InlineData(1.5f, false, "01h30m")]
    [InlineData(0.01f, false, "00m36s")]
    [InlineData(0.5f, true, "30m")]
    [InlineData(0.5f, false, "00h30m")]
    [InlineData(2f, true, "02h00m")]
    public void FormatsFlightTime(float hours, bool remove0Hour, string text)
    {
        Assert.Equal(text, TGGameManager.GetFormattedTime(hours, remove0Hour));
    }

    // The altimeter reads the nearer airport; distance and GPS plane icon (on a 2048 map of the city; 2/3 of the
    // airport icons' base size, 3/2 on WebGL) come from the unshifted position, also after the floating origin moved.
    [Theory]
    [InlineData(100f, 0f, 4f, 9930.9f, 4.05f, 0f, TGPlatformTarget.Standalone, 16f)]
    [InlineData(7000f, 5000f, 39f, 1487.5f, 283.46f, 202.47f, TGPlatformTarget.WebGL, 36f)]
    [InlineData(12000f, 0f, 39f, 7225.8f, 485.94f, 0f, TGPlatformTarget.Android, 16f)]
    public void ReadsAltimeterDistanceAndGpsIcon(float x, float z, float correction, float distance, float iconX, float iconY, TGPlatformTarget platform, float size)
    {
        TGBuildConfig.BUILD_PLATFORM = platform;
        Start();
        TGBuildConfig.BUILD_PLATFORM = TGPlatformTarget.Standalone;
        TGAircraft.aircraftTransform.position = new Vector3(x, 500f, z);
        StandInHost.RunFrames(1);
        Assert.Equal(correction, TGAircraft.altimeterCorrection);
        Assert.Equal(distance, TGAircraftFacade.distanceToAirport, 0.5f);
        RectTransform icon = GameObject.Find("HUD-FLYWINGS(Clone)").transform.Find("Panel/HUD-Pause").GetChild(0)
            .GetComponent<GPSMissionsManager>().fixesParent.Find("planeIcon").GetComponent<RectTransform>();
        Assert.Equal(iconX, icon.anchoredPosition.x, 0.05f);
        Assert.Equal(iconY, icon.anchoredPosition.y, 0.05f);
        Assert.Equal(new Vector2(size, size), icon.sizeDelta);
    }

    [Fact]
    public void PassesTheWaypointsInOrderAndTurnsTheArrowToTheNextThenTheAirport()
    {
        Start("TNCM|-1#SaintMartin|3#SaintMartin|1#TQPF|-2");
        GameObject[] markers = TGGameManager.Instance.waypointsToPass.ToArray();
        SetaPointToMission arrow = Object.FindObjectOfType<SetaPointToMission>();
        Fly(markers[1].transform.position, 0.1f); // not before the first
        Assert.Equal(2, TGGameManager.Instance.waypointsToPass.Count);
        Fly(markers[0].transform.position, 0.1f);
        Assert.True(markers[0] == null);
        Assert.Same(markers[1].transform, arrow.toLook);
        Fly(markers[1].transform.position, 0.1f);
        Assert.Empty(TGGameManager.Instance.waypointsToPass);
        Assert.Same(Object.FindObjectOfType<HUDControls>().airportPoint.transform, arrow.toLook);
        Assert.Empty(StandInHost.Exceptions);
    }
}
