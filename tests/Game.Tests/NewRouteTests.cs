/*
 * Exercises the menu's new-route button and its mission previews, which share one GPS canvas.
 * RouteTest builds a menu of two Cessna missions from text made by M. It places a GPS canvas with
 * extra clickable fixes as a resource, then loads the menu and picks the Cessna family. OpenMenu
 * has to run before Tap, Click or Rows, since it fills NewRoute, Back and Manager. Gps is looked
 * up only once a tap has loaded the canvas. Click and DrawAndSave drive the canvas's buttons by
 * name, and Parts and Message read back what it shows.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The menu (Scenes.Menu) of two Cessna missions; the start's GPS canvas given clickable fixes, runways, waypoints, a
// heliport and two more cities (Las Vegas and Los Angeles, whose boxes touch).
public abstract class RouteTest : SceneTest
{
    /// <summary>
    /// Builds one mission record as KEY=VALUE lines under a header; the airport name is the ICAO
    /// plus " Airport", and runway and distances are fixed. MISSION_ROUTE holds '#'-separated
    /// "node|index" pairs; the tests expect -1 and -2 to show as the departure and arrival, as
    /// "lasvegas|-1#losangeles|-2" shows KLAS, KLAX.
    /// </summary>
    protected static string M(int index, int flight, string bundle, string city, string from, string to, string route) =>
        $"--- MISSION ---\nINDEX={index}\nBUNDLE={bundle}\nFLIGHT_NUMBER={flight}\nCITY={city}\nFROM_NAME={from} Airport\nFROM_ICAO={from}\nFROM_RUNWAY_NUMBER=10\nFROM_RUNWAY_OBJECT=r\n" +
        $"TO_NAME={to} Airport\nTO_ICAO={to}\nTO_RUNWAY_NUMBER=10\nTO_RUNWAY_OBJECT=r\nMISSION_ROUTE={route}\nREAL_DISTANCE=20\nCALCULATED_DISTANCE=20000\nFLIGHT_HOUR=10:00\n";
    // Saint Martin with an old-style waypoint found by name; Las Vegas to Los Angeles.
    static readonly string Missions = M(1, 1, "cezna172", "SAINT MARTIN", "TNCM", "TFFG", "TNCM|-1#WPE|0:18.041:-62.95#TFFG|-2") +
        M(2, 2, "cezna172", "LAS VEGAS", "KLAS", "KLAX", "lasvegas|-1#losangeles|-2");
    /// <summary>
    /// Filled by OpenMenu from the loaded scene and null until it runs, as are Back and Manager.
    /// </summary>
    protected FlightMissionNewRoute NewRoute;
    protected ButtonBackScript Back;
    protected FlightMissionManager Manager;
    /// <summary>
    /// Set only once a tap has loaded the GPS; before that no GPSMissionsManager exists in the
    /// scene.
    /// </summary>
    protected GPSMissionsManager Gps;
    /// <summary>
    /// OpenMenu writes this file before the scene loads, and saves and deletes read back from it on
    /// the next OpenMenu.
    /// </summary>
    protected string CustomFile => Path.Combine(Application.persistentDataPath, "CustomMissions.bytes");

    // Loads the menu (with the custom missions file given, if any) and picks the Cessna family.
    protected void OpenMenu(string custom = null)
    {
        // With custom null the file is left as the last save wrote it, so reopening the menu reads
        // saved routes back.
        if (custom != null)
            File.WriteAllText(CustomFile, custom);
        Scenes.Setup(Missions);
        // The menu loads this canvas when asked for "CanvasGPS", so every GPS the tests see has
        // the fixes added by Canvas.
        StandInHost.PlaceResource("CanvasGPS", Canvas());
        StandInHost.LoadScene("MenuScene");
        StandInHost.RunFrames(2);
        // Single throws unless exactly one Cessna family button exists.
        Object.FindObjectsOfType<TGMenuItemButton>().Single(b => b.bundle == "cezna172").GetComponent<Button>().onClick.Invoke();
        NewRoute = Object.FindObjectOfType<FlightMissionNewRoute>();
        Back = Object.FindObjectOfType<ButtonBackScript>();
        Manager = Object.FindObjectOfType<FlightMissionManager>();
    }

    // Opens the menu and taps its new-route button (the family bought), letting the GPS load.
    protected void OpenNewRoute(bool helicopter = false)
    {
        // The purchase must come first; an unpaid tap only shows a "Buy this airplane" message.
        TGTools.Billing.Purchase("cezna172");
        OpenMenu();
        NewRoute.helicopterSelected = helicopter;
        Tap(NewRoute);
        // Looked up after Tap's frames, once the canvas has loaded.
        Gps = Object.FindObjectOfType<GPSMissionsManager>();
    }

    // A tap on the button of a menu object (the new-route button, a row's preview).
    protected static void Tap(Component c, string name = null)
    {
        // With name null the first button found is used, which may be c's own; First throws if
        // none matches. The two frames let a tapped button's GPS load.
        c.GetComponentsInChildren<Button>().First(b => name == null || b.name == name).onClick.Invoke();
        StandInHost.RunFrames(2);
    }

    /// <summary>
    /// Read on each use, so it reflects the list as rebuilt after a save or delete.
    /// </summary>
    protected FlightMissionButton[] Rows => Object.FindObjectOfType<FlightMissionScrollManager>().content.GetComponentsInChildren<FlightMissionButton>();
    /// <summary>
    /// Part names in hierarchy order, for example {"TNCM", "WPE", "TFFG"} for mission 1.
    /// </summary>
    protected string[] Parts => Gps.routesContent.GetComponentsInChildren<RoutePartInfo>().Select(p => p.name).ToArray();
    /// <summary>
    /// Null while the panel is hidden, so a test can assert that no message shows.
    /// </summary>
    protected string Message => Gps.messageBox.panel.activeSelf ? Gps.messageBox.messageText.text : null;

    protected void Click(string name)
    {
        // Runs no frames, unlike Tap; a fix is found by its own name because Fix gives each fix a
        // Button.
        Gps.GetComponentsInChildren<Button>().First(b => b.name == name).onClick.Invoke(); // a shown button
    }

    // Clicks save (to edit), then the fixes named, then save again.
    protected void DrawAndSave(params string[] fixes)
    {
        Click("SaveRoute");
        foreach (string f in fixes)
            Click(f);
        Click("SaveRoute");
    }

    // The start's GPS, with parallel runways at TQPF.
    static GameObject Canvas()
    {
        // The first city under fixesParent holds TQPF and gets the extra waypoints and heliport.
        GameObject canvas = Scenes.Gps();
        GPSMissionsManager gps = canvas.GetComponent<GPSMissionsManager>();
        Transform sm = gps.fixesParent.GetChild(0);
        // Cleared first so TQPF has only the four parallel ends below.
        sm.Find("TQPF").GetComponent<FixInfo>().runways.Clear();
        // Number comes from the first two characters, "09L" giving 9 and "27R" 27, while
        // FullNumber keeps the letter.
        Runways(sm.Find("TQPF"), ("09L", 18.2048f, -63.06f), ("09R", 18.19f, -63.06f), ("27L", 18.2048f, -63.05f), ("27R", 18.19f, -63.05f));
        Fix(sm, "WPE", 18.041f, -62.95f, FixTypes.Waypoint);
        Fix(sm, "WPW", 18.041f, -63.2f, FixTypes.Waypoint);
        Fix(sm, "WPN", 18.15f, -63.1089f, FixTypes.Waypoint);
        Fix(sm, "HSM", 18.07f, -63.08f, FixTypes.Heliport);
        // New city nodes go straight under fixesParent beside the first one; Fix returns the
        // FixInfo that Runways extends.
        Runways(Fix(Node("lasvegas", gps.fixesParent), "KLAS", 36.08f, -115.152f, FixTypes.AirportHard), ("08", 36.08f, -115.16f), ("26", 36.08f, -115.14f));
        Runways(Fix(Node("losangeles", gps.fixesParent), "KLAX", 33.9425f, -118.408f, FixTypes.AirportHard), ("07", 33.94f, -118.42f), ("25", 33.94f, -118.40f));
        return canvas;
    }

    static Transform Node(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays false keeps the node's local values as created.
        go.transform.SetParent(parent, false);
        go.AddComponent<RectTransform>();
        return go.transform;
    }

    static FixInfo Fix(Transform city, string name, float lat, float lon, FixTypes type)
    {
        FixInfo f = Node(name, city).gameObject.AddComponent<FixInfo>();
        (f.latitude, f.longitude, f.type, f.descriptiveName) = (lat, lon, type, name + " Airport");
        f.gameObject.AddComponent<Button>();
        return f;
    }

    static void Runways(Component fix, params (string name, float lat, float lon)[] ends)
    {
        foreach (var e in ends)
            fix.GetComponent<FixInfo>().runways.Add(new GPSRunwayInfo { FullNumber = e.name, Number = int.Parse(e.name.Substring(0, 2)), Latitude = e.lat, Longitude = e.lon });
    }
}

public class NewRouteTests : RouteTest
{
    [Fact]
    public void NewRouteIsRefusedUnpaidThenLoadsTheGpsOnceWhichPreviewReuses()
    {
        OpenMenu();
        PilotMessageBox pilot = NewRoute.message;
        NewRoute.SwitchToNewRoute();
        Assert.True(pilot.panel.activeSelf && pilot.messageText.text.StartsWith("Buy this airplane"));
        // The refusal message hides itself within five seconds, and no GPS has been created.
        StandInHost.RunSeconds(5f);
        Assert.False(pilot.panel.activeSelf);
        Assert.Null(Object.FindObjectOfType<GPSMissionsManager>());

        TGTools.Billing.Purchase("cezna172");
        NewRoute.GetComponent<Button>().onClick.Invoke();
        Assert.True(NewRoute.loadingMessage.activeSelf);
        StandInHost.RunFrames(2);
        Gps = Object.FindObjectOfType<GPSMissionsManager>();
        Assert.False(NewRoute.loadingMessage.activeSelf);
        // The GPS opens as the first child of the new-route button's parent and becomes what the
        // back button hides.
        Assert.Equal((NewRoute.parent, 0, Gps.gameObject), (Gps.transform.parent, Gps.transform.GetSiblingIndex(), Back.objectToDisableOnBackClick));
        Assert.True(Gps.customRoutePanel.activeSelf && Gps.deleteRouteButton.activeSelf);
        Assert.Empty(Parts);

        Back.GetComponent<Button>().onClick.Invoke();
        Assert.False(Gps.gameObject.activeSelf);
        Tap(Rows[0], "Preview");
        Assert.True(Gps.gameObject.activeSelf);
        // A preview after Back reuses the GPS already loaded instead of creating a second one.
        Assert.Single(Object.FindObjectsOfType<GPSMissionsManager>());
        Assert.Equal(new[] { "TNCM", "WPE", "TFFG" }, Parts);
        Assert.False(Gps.customRoutePanel.activeSelf || Gps.deleteRouteButton.activeSelf);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void PreviewFirstOpensTheMissionsCityThenANewRouteStartsEmpty()
    {
        TGTools.Billing.Purchase("cezna172");
        OpenMenu();
        Tap(Rows[1], "Preview"); // the Las Vegas - Los Angeles mission
        Gps = Object.FindObjectOfType<GPSMissionsManager>();
        Assert.Equal(new[] { "KLAS", "KLAX" }, Parts);
        // Only direct children of fixesParent are kept, which shows that a preview of the Las
        // Vegas mission loads just its departure city.
        Assert.Equal(new[] { "lasvegas" }, Gps.fixesParent.GetComponentsInChildren<Transform>().Where(t => t.parent == Gps.fixesParent).Select(t => t.name));
        Assert.False(Gps.deleteRouteButton.activeSelf);

        Back.GetComponent<Button>().onClick.Invoke();
        Tap(NewRoute);
        Assert.True(Gps.gameObject.activeSelf && Gps.deleteRouteButton.activeSelf);
        Assert.Empty(Parts);
        Assert.Empty(StandInHost.Exceptions);
    }
}
