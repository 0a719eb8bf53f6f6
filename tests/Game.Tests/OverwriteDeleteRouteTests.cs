/*
 * Tests saving an edited custom route over its own slot or as a new route, and deleting it. Each
 * test writes a custom missions file holding route 7 and previews that row. It then extends or
 * deletes the route through the GPS buttons and answers the prompt. Results are checked in the
 * menu rows, in Manager.missions, in the prefs and again after reopening the menu from the file.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class OverwriteDeleteRouteTests : RouteTest
{
    // Route 7: TNCM, the waypoint WPE (fix 4 of Saint Martin), TQPF.
    static readonly string Custom = M(5, 7, "customplayermission", "saintmartin", "TNCM", "TQPF", "saintmartin|-1#saintmartin|4#saintmartin|-2#");

    void PreviewRoute7()
    {
        // Rows show a two-digit flight number, so flight 7 reads "ROUTE 07".
        Tap(Rows.Single(r => r.FLIGHT_NUMBER.text == "ROUTE 07"), "Preview");
        Gps = Object.FindObjectOfType<GPSMissionsManager>();
    }

    [Theory]
    [InlineData("Overwrite", "TFFG", "ROUTE 07", "FLIGHT 01", "FLIGHT 02")]
    [InlineData("New", "TQPF", "ROUTE 08", "ROUTE 07", "FLIGHT 01", "FLIGHT 02")]
    public void ASelectedRouteIsOverwrittenInItsSlotOrSavedAsANewRoute(string answer, string route7To, params string[] rows)
    {
        OpenMenu(Custom);
        PreviewRoute7();
        Assert.Equal(new[] { "TNCM", "WPE", "TQPF" }, Parts);
        DrawAndSave("TFFG"); // extends the route: TNCM, WPE, TQPF, TFFG
        Assert.Equal("Save as a new route or overwrite the selected route?", Message);
        // The OK button stays hidden while the two answer buttons wait.
        Assert.False(Gps.messageBox.okButton.gameObject.activeSelf);
        Click(answer);
        // The message drops the zero padding: "ROUTE 08" gives Substring(6) "08", then TrimStart
        // gives "8", so "ROUTE 8 saved.".
        Assert.Equal("ROUTE " + rows[0].Substring(6).TrimStart('0') + " saved.", Message);
        Back.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(rows, Rows.Select(r => r.FLIGHT_NUMBER.text));
        Assert.True(Rows[0].toggleButton.isOn); // the route saved is selected
        Assert.Equal("TFFG", PlayerPrefs.GetString("SELECTED_MISSION_TO_ICAO"));

        OpenMenu(); // read back from CustomMissions.bytes
        Assert.Equal(rows, Rows.Select(r => r.FLIGHT_NUMBER.text));
        FlightMission route7 = Manager.missions.Single(m => m.FLIGHT_NUMBER == "7");
        Assert.Equal(route7To, route7.TO_ICAO);
        Assert.Equal(("TFFG", 6), (Manager.missions[0].TO_ICAO, Manager.missions[0].MISSION_INDEX)); // an overwrite takes a new index too
        Assert.Empty(StandInHost.Exceptions);
    }

    // The GPS's selection follows an overwrite, which may be overwritten again; a delete clears it: the next save is new.
    [Fact]
    public void AnOverwrittenRouteIsOverwrittenAgainAndADeletedOneSavedAsNew()
    {
        OpenMenu(Custom);
        PreviewRoute7();
        DrawAndSave("TFFG");
        Click("Overwrite");
        Click("TFFJ"); // still editing
        Click("SaveRoute");
        Click("Overwrite");
        Assert.Equal("ROUTE 7 saved.", Message);
        // A count of three shows that the second overwrite added no mission.
        Assert.Equal(("TFFJ", 3), (Manager.missions.Single(m => m.FLIGHT_NUMBER == "7").TO_ICAO, Manager.missions.Count));
        Click("DeleteMission");
        Click("Yes");
        Click("SaveRoute");
        // After the delete the GPS has no selected route, so the save makes a new route, numbered
        // 3.
        Assert.Equal("ROUTE 3 saved.", Message);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void DeletingTheSelectedRouteAsksFirstThenRemovesItFromTheFile()
    {
        OpenMenu(Custom);
        PreviewRoute7();
        Click("DeleteMission");
        Assert.Equal("Delete this route?", Message);
        Click("No");
        Assert.Null(Message);
        // Answering No keeps all three missions.
        Assert.Equal(3, Manager.missions.Count);

        Click("DeleteMission");
        Click("Yes");
        Assert.Equal("Route deleted.", Message);
        Back.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { "FLIGHT 01", "FLIGHT 02" }, Rows.Select(r => r.FLIGHT_NUMBER.text));

        OpenMenu();
        // The file read back no longer holds route 7.
        Assert.Equal(2, Manager.missions.Count);
        Assert.Empty(StandInHost.Exceptions);
    }
}
