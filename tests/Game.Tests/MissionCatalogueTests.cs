using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The menu tests' base: missions in the game's format, the start's menu scene (plus what a test adds); the static
// events and fields the menu leaves set are cleared after each test.
public abstract class MenuTest : SceneTest
{
    protected FlightMissionScrollManager list;

    // A mission block: the built-in file writes "KEY = value", the custom file (SaveCustomRoute) "KEY=value".
    protected static string Mission(string bundle, string flight, string hour = "13:42", string distance = "9260.8",
        string route = "TNCM|-1#TFFG|-2", string eq = " = ") =>
        "--- MISSION ---\n" + string.Join("\n", new[] { "INDEX", flight, "BUNDLE", bundle, "FLIGHT_NUMBER", flight,
            "CITY", "SAINT MARTIN", "FROM_NAME", "Juliana", "FROM_ICAO", "TNCM", "FROM_RUNWAY_NUMBER", "10", "TO_NAME", "Grand Case",
            "TO_ICAO", "TFFG", "TO_RUNWAY_NUMBER", "30", "MISSION_ROUTE", route, "CALCULATED_DISTANCE", distance, "FLIGHT_HOUR", hour }
            .Chunk(2).Select(p => p[0] + eq + p[1])) + "\n";

    protected static string Cezna(int flights) => string.Concat(Enumerable.Range(1, flights).Select(i => Mission("cezna172", i.ToString())));

    protected static string Route(string flight, string bundle = "customplayermission") =>
        Mission(bundle, flight, "10:00", "5000", "SaintMartin|-1#SaintMartin|2#SaintMartin|-2#", "=");

    protected void Menu(string missions, string custom = null, Action<FlightMissionScrollManager> add = null, params (string key, int value)[] prefs)
    {
        if (custom != null)
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "CustomMissions.bytes"), custom);
        foreach (var p in prefs)
            PlayerPrefs.SetInt(p.key, p.value);
        Scenes.Setup(missions);
        StandInHost.RegisterScene("MenuScene", () =>
        {
            Scenes.Menu(missions);
            add?.Invoke(Object.FindObjectOfType<FlightMissionScrollManager>());
        });
        StandInHost.LoadScene("MenuScene");
        StandInHost.RunFrames(1);
        list = Object.FindObjectOfType<FlightMissionScrollManager>();
    }

    // The player taps a family: the rows of its list.
    protected FlightMissionButton[] Family(string bundle)
    {
        Object.FindObjectsOfType<TGMenuItemButton>().Single(b => b.bundle == bundle).GetComponent<Button>().onClick.Invoke();
        StandInHost.RunFrames(10);
        return Rows();
    }

    protected FlightMissionButton[] Rows() => list.content.GetComponentsInChildren<FlightMissionButton>();
}

public class MissionCatalogueTests : MenuTest
{
    [Fact]
    public void TheMenuReadsTheBuiltInMissionsAndThePlayersRoutesFirst()
    {
        Menu(Mission("cezna172", "1", route: "TNCM|-1#SaintMartin|0:18.07:-63.08#TFFG|-2") + Mission("arbus380", "1", "16:20", "18412.5"),
            Route("7") + "\n" + Route("8"));

        var missions = Object.FindObjectOfType<FlightMissionManager>().missions;
        Assert.Equal("customplayermission7 Custom,customplayermission8 Custom,cezna1721 Default,arbus3801 Default",
            string.Join(",", missions.Select(m => m.BUNDLE + m.FLIGHT_NUMBER + " " + m.MISSION_TYPE)));
        FlightMission cezna = missions[2];
        Assert.Equal(("TNCM", "10", "TFFG", "30", "13:42"), (cezna.FROM_ICAO, cezna.FROM_RUNWAY_NUMBER, cezna.TO_ICAO, cezna.TO_RUNWAY_NUMBER, cezna.FLIGHT_HOUR));
        Assert.Equal(new[] { (-1, "TNCM", 0f), (0, null, 18.07f), (-2, "TFFG", 0f) }, cezna.points.Select(p => (p.type, p.name, p.latitude)));
        Assert.Equal(("9,260.80", "00h05m"), (cezna.CASH_REWARD, cezna.TIME_REWARD)); // 9.26 km at 175 (short) * 1.852
        Assert.Equal("00h06m", missions[3].TIME_REWARD); // 18.4 km at 300 (very long)
        Assert.Equal(new[] { -1, 2, -2 }, missions[1].points.Select(p => p.index)); // a route's waypoint: its fix index
        Assert.Empty(StandInHost.Exceptions);
    }

    // A device writing decimal commas reads the file's dotted numbers alike and shows the cash its way.
    [Fact]
    public void TheNumbersReadTheSameWhereDecimalsTakeAComma()
    {
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Menu(Mission("cezna172", "1", route: "TNCM|-1#SaintMartin|0:18.07:-63.08#TFFG|-2"));
        FlightMission m = Object.FindObjectOfType<FlightMissionManager>().missions.Single();
        Assert.Equal((18.07f, -63.08f, "9.260,80", "00h05m"), (m.points[1].latitude, m.points[1].longitude, m.CASH_REWARD, m.TIME_REWARD));
    }

    // The flight time: km over (150 + 50 f) by the family's distance class f (short 0.5 and very long 3 above), times 1.852.
    [Theory]
    [InlineData("leerjet", "00h55m")]      // medium: 200
    [InlineData("nosuchfamily", "01h14m")] // not in the catalogue: 150
    public void TheTimeRewardFollowsTheFamilysDistanceClass(string bundle, string time)
    {
        Menu(Mission(bundle, "1", distance: "100000"));
        Assert.Equal(time, Object.FindObjectOfType<FlightMissionManager>().missions.Single().TIME_REWARD);
    }
}
