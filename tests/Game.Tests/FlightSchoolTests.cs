using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class FlightSchoolTests : SceneTest
{
    internal static GameObject Node(string name, Transform parent, Vector3 at = default, params Type[] types)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = at;
        foreach (Type t in types)
            go.AddComponent(t);
        return go;
    }

    // A mission prefab: the controller and, per (name, landing box?, z), a trigger child listed in WayPoint.
    static GameObject Mission(int objectives, params (string name, bool box, float z)[] waypoints)
    {
        GameObject m = StandInHost.Prefab(new GameObject("Mission"));
        FSMissionController fs = m.AddComponent<FSMissionController>();
        fs.TotalObjectives = objectives;
        foreach (var w in waypoints)
            fs.WayPoint.Add(Node(w.name, m.transform, new Vector3(0f, 0f, w.z), w.box ? typeof(BoxCollider) : typeof(SphereCollider), typeof(FSTriggerController)).transform);
        return m;
    }

    // The player picks a flight-school mission: the menu's prefs, then the flight scene with the HUD's tip line and
    // hide-panels button (dress adds to the prefabs); the game manager instantiates the mission prefab.
    internal static void Fly(GameObject mission, Action dress = null)
    {
        Scenes.Setup("");
        dress?.Invoke();
        StandInHost.PlaceResource("FS/Mission", mission);
        Select();
        PlayerPrefs.SetString("FSMissionPrefab", "FS/Mission");
        PlayerPrefs.SetInt("IsFSMission", 1);
        StandInHost.RegisterScene("GameScene", () =>
        {
            Scenes.Flight();
            FSHudTip tip = Node("Tip", null).AddComponent<FSHudTip>();
            tip.panel = Node("TipPanel", tip.transform);
            tip.tipText = Node("TipText", tip.panel.transform).AddComponent<Text>();
            Node("HidePanels", null).AddComponent<HUDHidePanels>().panels = new[] { Node("Panel", null) };
        });
        StandInHost.LoadScene("GameScene");
        Scenes.Run(1f);
    }

    // The menu's choice: a Cessna from TNCM runway 10 to TFFG runway 30, and the more keys given.
    internal static void Select(params string[] more)
    {
        string[] prefs = more.Concat(new[] { "AIRCRAFT_PREFAB", "Aircraft/cessna_172", "CITY", Scenes.City, "FROM_ICAO", "TNCM", "TO_ICAO", "TFFG", "FROM_RUNWAY_NUMBER", "10", "TO_RUNWAY_NUMBER", "30" }).ToArray();
        for (int i = 0; i < prefs.Length; i += 2)
            PlayerPrefs.SetString("SELECTED_MISSION_" + prefs[i], prefs[i + 1]);
    }

    static Collider Check => TGAircraft.aircraft.GetComponentInChildren<SphereCollider>();
    static GameObject Find(string name) => TGAircraftFacade.fsM.WayPoint.Single(w => w.name == name).gameObject;

    // The physics engine's part while the aircraft sits in a trigger: wheel contact and OnTriggerStay every frame.
    static void Stay(GameObject trigger, float seconds, bool grounded)
    {
        for (int i = 0; i < seconds * 60f; i++)
        {
            foreach (WheelCollider w in TGAircraft.aircraft.GetComponentsInChildren<WheelCollider>())
                StandInHost.SetGrounded(w, grounded);
            StandInHost.Send(trigger, "OnTriggerStay", Check);
            StandInHost.RunFrames(1);
        }
    }

    [Fact]
    public void WaypointsThenALandingCompleteTheMission()
    {
        Fly(Mission(2, ("WayPoint1", false, 3000f), ("WayPointFade2", false, 6000f), ("WayPointLast", true, 9000f)));
        Assert.Equal(3, TGAircraftFacade.getDistanceToAirport()); // km to the next waypoint
        StandInHost.Send(Find("WayPoint1"), "OnTriggerEnter", Check);
        StandInHost.RunFrames(1);
        Assert.Equal(6, TGAircraftFacade.getDistanceToAirport());
        Assert.False(Find("WayPoint1").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION"));
        Assert.Equal("Slow down, increase flaps and prepare for landing!", Object.FindObjectOfType<Text>().text);

        StandInHost.Send(Find("WayPointFade2"), "OnTriggerEnter", Check);
        Transform plane = TGAircraft.aircraftTransform, last = Find("WayPointLast").transform;
        Assert.Equal(200f, Vector3.Distance(plane.position, last.position), 1f); // teleported before the landing, facing it
        Assert.Equal(0f, Vector3.Angle(plane.forward, last.position - plane.position), 1f);

        Stay(last.gameObject, 5.1f, true);
        Assert.True(TGAircraftFacade.hudControls.missionCompleted);
        Transform cam = TGAircraft.aircraft.cameraManager.mainCamera.transform;
        Assert.True(cam.parent == null && cam.GetComponent<FSCameraLookAt>() != null); // the end shot, HUD panels hidden
        Assert.False(GameObject.Find("HidePanels").GetComponent<HUDHidePanels>().panels[0].activeSelf);
        Assert.Empty(StandInHost.Exceptions);
    }

    // The last waypoint ends the mission only once the other objectives are done: a landing box after five
    // seconds with two wheels on the ground, a sphere on entry.
    [Theory]
    [InlineData(true, 2, true, 5.1f, true)]
    [InlineData(true, 2, true, 4.5f, false)]
    [InlineData(true, 2, false, 6f, false)]
    [InlineData(true, 1, true, 6f, false)]
    [InlineData(false, 2, false, 0.1f, true)]
    [InlineData(false, 1, false, 1f, false)]
    public void TheLastWaypointEndsTheMissionOnlyAsItsCodeSays(bool box, int done, bool grounded, float seconds, bool completed)
    {
        Fly(Mission(2, ("WayPoint1", false, 500f), ("WayPoint2", false, 800f), ("WayPointLast", box, 0f)));
        foreach (string w in new[] { "WayPoint1", "WayPoint2" }.Take(done))
            StandInHost.Send(Find(w), "OnTriggerEnter", Check);
        Stay(Find("WayPointLast"), seconds, grounded);
        Assert.Equal(completed, TGAircraftFacade.hudControls.missionCompleted);
    }

    // A mission starting in the air keeps its start point's height and is released at flying speed; another is
    // put back on the runway's height.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AMissionStartsAtItsStartPoint(bool inAir)
    {
        GameObject m = Mission(0);
        FSMissionController fs = m.GetComponent<FSMissionController>();
        fs.startPoint = Node("Start", m.transform, new Vector3(100f, 300f, 0f)).transform;
        fs.AccelerateAirplaneOnAir = inAir;
        Fly(m);
        Assert.Equal(100f, TGAircraftFacade.aircraftTransform.position.x, 1f);
        Scenes.Run(1.5f);
        Assert.Equal(inAir ? 70f : 0f, TGAircraft.aircraft.speed, 5f);
        Assert.Equal(inAir ? 290f : 0f, TGAircraftFacade.altimeterAltitude, 15f);
    }

    // Vehicles follow their WayPoint siblings (a bus waits while the aircraft is over 400 m away), a sign turns
    // its back to the aircraft, the radio talks, the UFO spins and abducts the cow under the orbit camera's eye.
    [Fact]
    public void MissionObjectsDriveSpinAbductAndTalk()
    {
        GameObject m = Mission(0);
        foreach (var (name, type, at, to) in new[] { ("Bus", typeof(FSWayPointFollow), 50f, 100f), ("FarBus", typeof(FSWayPointFollow), 2000f, 2100f), ("Car", typeof(WayPointsController), 0f, 10f) })
        {
            Transform route = Node(name + "Route", m.transform).transform;
            Node(name, route, new Vector3(0f, 0f, at), type);
            Node("WayPointA", route, new Vector3(0f, 0f, to));
            Node("WayPointB", route, new Vector3(to, 0f, to));
        }
        foreach (FSWayPointFollow bus in m.GetComponentsInChildren<FSWayPointFollow>())
            bus.Bus = true;
        Node("Sign", m.transform, new Vector3(300f, 0f, 100f), typeof(FSWaypointLookToPlayer));
        Transform ufo = Node("Ufo", m.transform, new Vector3(0f, 300f, 1000f), typeof(FSUfo)).transform;
        ufo.gameObject.AddComponent<TGUfo>().cow = ufo.gameObject.AddComponent<AudioSource>();
        Node("[BONECOW]001", ufo);
        Node("[LIGHT_FAROL]014", ufo);
        Node("ATC", m.transform, Vector3.zero, typeof(AudioSource)).AddComponent<ATCManager>().lstClip = new[] { new AudioClip { name = "a" } };
        Fly(m);

        Func<string, Transform> find = n => GameObject.Find(n).transform;
        TGMouseOrbit orbit = Object.FindObjectOfType<TGMouseOrbit>();
        Assert.Equal("[BONECOW]001", orbit.target.name);
        Scenes.Run(9f);
        Assert.Equal("a", find("ATC").GetComponent<AudioSource>().clip.name);
        Assert.Equal(Quaternion.LookRotation(find("Sign").position - TGAircraftFacade.aircraftTransform.position).eulerAngles.y, find("Sign").eulerAngles.y, 1f);
        Assert.Equal(2000f, find("FarBus").position.z, 0.5f);
        Assert.InRange(find("Bus").position.x, 1f, 99f); // past WayPointA, on its way to WayPointB
        Assert.Equal(10f, find("Car").position.z, 0.1f);
        Assert.True(find("Ufo").GetComponent<AudioSource>().isPlaying); // the cow lifted past 1.5 m
        float spin = find("Ufo").eulerAngles.y;
        Scenes.Run(8f);
        Assert.Equal((spin + 1600f) % 360f, find("Ufo").eulerAngles.y, 1f);
        Assert.Equal(Vector3.zero, find("[LIGHT_FAROL]014").localScale); // the beam is gone: the camera is back
        Assert.True(orbit.target == TGAircraftFacade.aircraftTransform && orbit.alturaCamera == 0.25f);
        Assert.Empty(StandInHost.Exceptions);
    }

    // A pinch zooms the flight-school map about the point between the fingers; the slider follows it.
    [Fact]
    public void APinchZoomsTheMapAboutTheFingers()
    {
        StandInHost.SetMobilePlatform(true);
        StandInHost.RegisterScene("Map", () =>
        {
            RectTransform canvas = Node("Canvas", null, Vector3.zero, typeof(RectTransform)).GetComponent<RectTransform>();
            canvas.sizeDelta = new Vector2(1920f, 1080f);
            FSZoomTree zoom = Node("Zoom", canvas).AddComponent<FSZoomTree>();
            zoom.Scroll = Node("Scroll", canvas, Vector3.zero, typeof(RectTransform)).AddComponent<ScrollRect>();
            zoom.Content = Node("Content", zoom.Scroll.transform, Vector3.zero, typeof(RectTransform)).GetComponent<RectTransform>();
            zoom.Content.localScale = new Vector3(0.5f, 0.5f, 1f);
            zoom.ZoomSlider = Node("Slider", canvas).AddComponent<Slider>();
            zoom.FadeImg = Node("Fade", canvas).AddComponent<Image>();
        });
        StandInHost.LoadScene("Map");
        StandInHost.RunFrames(1);
        StandInHost.SetTouches(new Touch { position = new Vector2(950f, 500f), deltaPosition = new Vector2(-1f, 0f) }, new Touch { position = new Vector2(1050f, 500f), deltaPosition = Vector2.right });
        StandInHost.RunFrames(1);
        FSZoomTree map = Object.FindObjectOfType<FSZoomTree>();
        Assert.Equal(0.6f, map.Content.localScale.x, 3);
        Assert.Equal(0.6f, map.ZoomSlider.value, 3);
        Assert.Equal(new Vector2(-8f, 8f), map.Content.anchoredPosition); // the point under the fingers stays there
        Assert.False(map.Scroll.enabled);
        StandInHost.SetTouches();
        StandInHost.RunFrames(1);
        Assert.True(map.Scroll.enabled);
    }
}
