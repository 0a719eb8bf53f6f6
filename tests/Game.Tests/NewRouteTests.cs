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
    protected static string M(int index, int flight, string bundle, string city, string from, string to, string route) =>
        $"--- MISSION ---\nINDEX={index}\nBUNDLE={bundle}\nFLIGHT_NUMBER={flight}\nCITY={city}\nFROM_NAME={from} Airport\nFROM_ICAO={from}\nFROM_RUNWAY_NUMBER=10\nFROM_RUNWAY_OBJECT=r\n" +
        $"TO_NAME={to} Airport\nTO_ICAO={to}\nTO_RUNWAY_NUMBER=10\nTO_RUNWAY_OBJECT=r\nMISSION_ROUTE={route}\nREAL_DISTANCE=20\nCALCULATED_DISTANCE=20000\nFLIGHT_HOUR=10:00\n";
    // Saint Martin with an old-style waypoint found by name; Las Vegas to Los Angeles.
    static readonly string Missions = M(1, 1, "cezna172", "SAINT MARTIN", "TNCM", "TFFG", "TNCM|-1#WPE|0:18.041:-62.95#TFFG|-2") +
        M(2, 2, "cezna172", "LAS VEGAS", "KLAS", "KLAX", "lasvegas|-1#losangeles|-2");
    protected FlightMissionNewRoute NewRoute;
    protected ButtonBackScript Back;
    protected FlightMissionManager Manager;
    protected GPSMissionsManager Gps;
    protected string CustomFile => Path.Combine(Application.persistentDataPath, "CustomMissions.bytes");

    // Loads the menu (with the custom missions file given, if any) and picks the Cessna family.
    protected void OpenMenu(string custom = null)
    {
        if (custom != null)
            File.WriteAllText(CustomFile, custom);
        Scenes.Setup(Missions);
        StandInHost.PlaceResource("CanvasGPS", Canvas());
        StandInHost.LoadScene("MenuScene");
        StandInHost.RunFrames(2);
        Object.FindObjectsOfType<TGMenuItemButton>().Single(b => b.bundle == "cezna172").GetComponent<Button>().onClick.Invoke();
        NewRoute = Object.FindObjectOfType<FlightMissionNewRoute>();
        Back = Object.FindObjectOfType<ButtonBackScript>();
        Manager = Object.FindObjectOfType<FlightMissionManager>();
    }

    // Opens the menu and a new route as the menu's button does (the airplane owned), letting the GPS load.
    protected void OpenNewRoute(bool helicopter = false)
    {
        OpenMenu();
        Back.flyNowButton.isAirplanePurchased = true;
        NewRoute.helicopterSelected = helicopter;
        NewRoute.SwitchToNewRoute();
        StandInHost.RunFrames(2);
        Gps = Object.FindObjectOfType<GPSMissionsManager>();
    }

    protected FlightMissionButton[] Rows => Object.FindObjectOfType<FlightMissionScrollManager>().content.GetComponentsInChildren<FlightMissionButton>();
    protected string[] Parts => Gps.routesContent.GetComponentsInChildren<RoutePartInfo>().Select(p => p.name).ToArray();
    protected string Message => Gps.messageBox.panel.activeSelf ? Gps.messageBox.messageText.text : null;

    protected void Click(string name)
    {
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

    static GameObject Canvas()
    {
        GameObject canvas = Scenes.Gps();
        GPSMissionsManager gps = canvas.GetComponent<GPSMissionsManager>();
        Transform sm = gps.fixesParent.GetChild(0);
        foreach (FixInfo f in sm.GetComponentsInChildren<FixInfo>())
            Clickable(f);
        Runways(sm.Find("TNCM"), ("10", 18.041f, -63.12f), ("28", 18.041f, -63.10f));
        Runways(sm.Find("TQPF"), ("09L", 18.2048f, -63.06f), ("09R", 18.19f, -63.06f), ("27L", 18.2048f, -63.05f), ("27R", 18.19f, -63.05f));
        Runways(sm.Find("TFFG"), ("12", 18.10f, -63.05f), ("30", 18.099f, -63.045f));
        Fix(sm, "WPE", 18.041f, -62.95f, FixTypes.Waypoint);
        Fix(sm, "WPW", 18.041f, -63.2f, FixTypes.Waypoint);
        Fix(sm, "WPN", 18.15f, -63.1089f, FixTypes.Waypoint);
        Fix(sm, "HSM", 18.07f, -63.08f, FixTypes.Heliport);
        Runways(Fix(Node("lasvegas", gps.fixesParent), "KLAS", 36.08f, -115.152f, FixTypes.AirportHard), ("08", 36.08f, -115.16f), ("26", 36.08f, -115.14f));
        Runways(Fix(Node("losangeles", gps.fixesParent), "KLAX", 33.9425f, -118.408f, FixTypes.AirportHard), ("07", 33.94f, -118.42f), ("25", 33.94f, -118.40f));
        return canvas;
    }

    static Transform Node(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.AddComponent<RectTransform>();
        return go.transform;
    }

    static FixInfo Fix(Transform city, string name, float lat, float lon, FixTypes type)
    {
        FixInfo f = Node(name, city).gameObject.AddComponent<FixInfo>();
        (f.latitude, f.longitude, f.type) = (lat, lon, type);
        return Clickable(f);
    }

    static FixInfo Clickable(FixInfo f)
    {
        f.descriptiveName = f.name + " Airport";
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
        StandInHost.RunSeconds(5f);
        Assert.False(pilot.panel.activeSelf);
        Assert.Null(Object.FindObjectOfType<GPSMissionsManager>());

        Back.flyNowButton.isAirplanePurchased = true;
        NewRoute.SwitchToNewRoute();
        Assert.True(NewRoute.loadingMessage.activeSelf);
        StandInHost.RunFrames(2);
        Gps = Object.FindObjectOfType<GPSMissionsManager>();
        Assert.False(NewRoute.loadingMessage.activeSelf);
        Assert.Equal((NewRoute.parent, 0, Gps.gameObject), (Gps.transform.parent, Gps.transform.GetSiblingIndex(), Back.objectToDisableOnBackClick));
        Assert.True(Gps.customRoutePanel.activeSelf && Gps.deleteRouteButton.activeSelf);
        Assert.Empty(Parts);

        Back.GetComponent<Button>().onClick.Invoke();
        Assert.False(Gps.gameObject.activeSelf);
        Rows[0].PreviewRoute();
        Assert.True(Gps.gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<GPSMissionsManager>());
        Assert.Equal(new[] { "TNCM", "WPE", "TFFG" }, Parts);
        Assert.False(Gps.customRoutePanel.activeSelf || Gps.deleteRouteButton.activeSelf);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void PreviewFirstOpensTheMissionsCityThenANewRouteStartsEmpty()
    {
        OpenMenu();
        Rows[1].PreviewRoute(); // the Las Vegas - Los Angeles mission
        StandInHost.RunFrames(2);
        Gps = Object.FindObjectOfType<GPSMissionsManager>();
        Assert.Equal(new[] { "KLAS", "KLAX" }, Parts);
        Assert.Equal(new[] { "lasvegas" }, Gps.fixesParent.GetComponentsInChildren<Transform>().Where(t => t.parent == Gps.fixesParent).Select(t => t.name));
        Assert.False(Gps.deleteRouteButton.activeSelf);

        Back.GetComponent<Button>().onClick.Invoke();
        Back.flyNowButton.isAirplanePurchased = true;
        NewRoute.SwitchToNewRoute();
        Assert.True(Gps.gameObject.activeSelf && Gps.deleteRouteButton.activeSelf);
        Assert.Empty(Parts);
        Assert.Empty(StandInHost.Exceptions);
    }
}
