/*
 * Tests how routes drawn on the GPS screen are saved as custom missions. Each test opens a new
 * route, clicks fixes and saves, then checks the missions the manager holds, the message shown and
 * the custom missions file. The saved mission's fields are checked: its number, its runways, its
 * route string and its two distances. The tests also cover where the route sits in the family
 * lists, how it reads back on the next launch, how invalid routes are refused, and how runways are
 * chosen from the bearings of the legs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SaveRouteTests : RouteTest
{
    [Fact]
    public void ARouteDrawnInOneCityIsSavedFirstWrittenAndReadBack()
    {
        OpenNewRoute();
        Click("TNCM"); // not in edit mode yet: ignored
        Assert.Empty(Parts);
        // Departure airport, one waypoint, destination airport: the list already holds two
        // flights, so the new route takes number and index 3.
        DrawAndSave("TNCM", "WPN", "TQPF");

        Assert.Equal("ROUTE 3 saved.", Message);
        FlightMission m = Manager.missions[0];
        Assert.Equal((FlightMission.MissionTypes.Custom, "3", 3, "customplayermission"), (m.MISSION_TYPE, m.FLIGHT_NUMBER, m.MISSION_INDEX, m.BUNDLE));
        Assert.Equal(("TNCM", "Princess Juliana International Airport", "28", "Runway_TNCM_28_Threshold"), (m.FROM_ICAO, m.FROM_NAME, m.FROM_RUNWAY_NUMBER, m.FROM_RUNWAY_OBJECT));
        Assert.Equal(("TQPF", "09L", "Runway_TQPF_09L_Threshold"), (m.TO_ICAO, m.TO_RUNWAY_NUMBER, m.TO_RUNWAY_OBJECT));
        // Each point is written as the lowercased city and its fix index, with -1 for the start
        // and -2 for the end; the string ends with a '#'.
        Assert.Equal("saintmartin|-1#saintmartin|6#saintmartin|-2#", m.routestring);
        // The expected length is the two legs TNCM to WPN and WPN to TQPF, summed with the game's
        // own distance function over the fixes' coordinates.
        float legs = TGGameManager.DistanceTo(18.041f, -63.1089f, 18.15f, -63.1089f) + TGGameManager.DistanceTo(18.15f, -63.1089f, 18.2048f, -63.0551f);
        Assert.Equal(legs, float.Parse(m.REAL_DISTANCE), 2);
        Assert.Equal(legs, float.Parse(m.GAME_DISTANCE) / 1000f, 2); // saved in metres

        // Back to the mission list: the saved route comes before the built-in flights and is the
        // selected row.
        Back.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { "ROUTE 03", "FLIGHT 01", "FLIGHT 02" }, Rows.Select(r => r.FLIGHT_NUMBER.text));
        Assert.True(Rows[0].toggleButton.isOn);
        Tap(Rows[0], "Preview"); // the route as saved, in this session
        Assert.Equal(new[] { "TNCM", "WPN", "TQPF" }, Parts);

        OpenMenu(); // the next launch reads CustomMissions.bytes
        FlightMission read = Manager.missions[0];
        Assert.Equal(3, Manager.missions.Count);
        Assert.Equal((FlightMission.MissionTypes.Custom, "3", "TNCM", "28", "TQPF", "09L", "10:00"),
            (read.MISSION_TYPE, read.FLIGHT_NUMBER, read.FROM_ICAO, read.FROM_RUNWAY_NUMBER, read.TO_ICAO, read.TO_RUNWAY_NUMBER, read.FLIGHT_HOUR));
        // The read-back route keeps its waypoint's fix index, as the string saved above encodes
        // it.
        Assert.Equal(new[] { -1, 6, -2 }, read.points.Select(p => p.index));
        Assert.Equal(((legs * 1000f).ToString("n2"), "00h11m"), (read.CASH_REWARD, read.TIME_REWARD)); // 20.3 km, as a built-in flight's
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void ARouteBetweenTwoCitiesCountsOnlyItsLegsInsideTheCitiesAsGameDistance()
    {
        TGGameManager.cityPositions = null; // a fresh launch: no flight has filled the city boxes yet
        OpenNewRoute();
        // The first SaveRoute click only starts editing, so that the fixes clicked next are taken;
        // the second click saves.
        Click("SaveRoute");
        Gps.OpenCity("LAS VEGAS");
        Click("KLAS");
        Gps.OpenCity("LOS ANGELES");
        Click("KLAX");
        Click("SaveRoute");

        FlightMission m = Manager.missions[0];
        // The mission's city is the departure city, and each end gets a runway chosen by the
        // bearing of its leg.
        Assert.Equal(("lasvegas", "26", "25", "lasvegas|-1#losangeles|-2#"), (m.CITY, m.FROM_RUNWAY_NUMBER, m.TO_RUNWAY_NUMBER, m.routestring));
        Assert.Equal(TGGameManager.DistanceTo(36.08f, -115.152f, 33.9425f, -118.408f), float.Parse(m.REAL_DISTANCE), 1);
        // The leg leaves Las Vegas's box by its bottom edge and enters Los Angeles's by its top edge.
        float Lon(float lat) => -115.152f + (lat - 36.08f) / (33.9425f - 36.08f) * (-118.408f + 115.152f);
        // Only the parts inside the boxes count: from KLAS down to latitude 35.494255, and from
        // KLAX up to 34.451515, with each crossing's longitude interpolated along the straight
        // leg.
        float inCities = TGGameManager.DistanceTo(36.08f, -115.152f, 35.494255f, Lon(35.494255f)) + TGGameManager.DistanceTo(33.9425f, -118.408f, 34.451515f, Lon(34.451515f));
        Assert.Equal(inCities, float.Parse(m.GAME_DISTANCE) / 1000f, 1);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void AHelicopterRouteLeavesFromAHelipadAndJoinsTheHelicopterMissions()
    {
        OpenNewRoute(helicopter: true);
        // A heliport to an airport: with the helicopter flag, both ends get the Helipad runway.
        DrawAndSave("HSM", "TFFG");
        FlightMission m = Manager.missions[0];
        Assert.Equal(("customplayermissionhelicopter", "Helipad", "Runway_HSM_Helipad_Threshold", "Helipad"), (m.BUNDLE, m.FROM_RUNWAY_NUMBER, m.FROM_RUNWAY_OBJECT, m.TO_RUNWAY_NUMBER));
        Back.GetComponent<Button>().onClick.Invoke();
        Assert.DoesNotContain(Rows, r => r.myMission == m); // the airplane family lists only airplane routes
        Assert.Empty(StandInHost.Exceptions);
    }

    [Theory]
    [InlineData("A route needs at least two points.", "TNCM")]
    [InlineData("The route must start at an airport or heliport.", "WPE", "TQPF")]
    [InlineData("The route must end at an airport or heliport.", "TNCM", "WPE")]
    [InlineData("The route must end at another airport.", "TNCM", "WPE", "TNCM")]
    public void AnInvalidRouteIsRefusedAndNothingIsSaved(string message, params string[] fixes)
    {
        OpenNewRoute();
        DrawAndSave(fixes);
        Assert.Equal(message, Message);
        // A refused route leaves the two built-in missions as they were and writes no custom file.
        Assert.Equal(2, Manager.missions.Count);
        Assert.False(File.Exists(CustomFile));
        // Ok dismisses the message, so the next check sees no message at all.
        Click("Ok");
        Assert.Null(Message);
    }

    [Theory]
    [InlineData("10", "27L", "TNCM", "WPE", "TQPF")] // out east (90 deg): 10; in heading 327: 27L and 27R tie, 27L (listed first) is nearer
    [InlineData("28", "30", "TNCM", "WPW", "WPE", "TFFG")] // out west (270): 28; in heading 301: 30
    [InlineData("09R", "28", "TQPF", "WPE", "TNCM")] // out heading 147: 09L and 09R tie, 09R is nearer the next point; in heading 270: 28
    [InlineData("Any", "28", "HSM", "TNCM")] // a heliport has no runways; in heading 225: 28
    public void TheRunwaysFollowTheBearingOfTheFirstAndLastLegs(string from, string to, params string[] fixes)
    {
        OpenNewRoute();
        DrawAndSave(fixes);
        // The first leg's bearing picks the departure runway and the last leg's bearing picks the
        // arrival runway, as traced in each case above.
        Assert.Equal((from, to), (Manager.missions[0].FROM_RUNWAY_NUMBER, Manager.missions[0].TO_RUNWAY_NUMBER));
    }
}
