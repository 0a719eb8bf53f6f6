using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static TGAircraftBuilder;

/// <summary>
/// What the game's Unity scenes and prefabs hold, built in code with blank art: the boot scene, the tutorial, the menu
/// and the flight scene (GameScene), the prefabs the flight scene loads from Resources, and the world bundle of the city.
/// </summary>
public static class Scenes
{
    public const string City = "SaintMartin";

    // The city's airports: ICAO, name, latitude, longitude, elevation (m), runways.
    static readonly (string icao, string name, float lat, float lon, float elevation, string[] runways)[] Airports =
    {
        ("TNCM", "Princess Juliana International Airport", 18.0410f, -63.1089f, 4f, new[] { "10", "28" }),
        ("TFFG", "Grand Case Esperance Airport", 18.0999f, -63.0472f, 2f, new[] { "12", "30" }),
        ("TQPF", "Clayton J. Lloyd International Airport", 18.2048f, -63.0551f, 39f, new[] { "10", "28" }),
        ("TFFJ", "Gustaf III Airport", 17.9044f, -62.8436f, 15f, new[] { "10", "28" })
    };

    // The aircraft of each family: bundle, prefab, mass (kg), thrust at full power (N), lift factor, orbit distance (m).
    static readonly (string bundle, string prefab, float mass, float thrust, float lift, float view)[] Fleet =
    {
        ("cezna172", "cessna_172", 1100f, 4400f, 8f, 15f),
        ("arbus380", "airbus_380_800", 500000f, 2.6e6f, 600f, 120f)
    };

    public static List<FlightMission> Missions(string text)
    {
        return text.Split("--- MISSION ---").Where(b => b.Trim().Length > 0)
            .Select(b => new FlightMission(b.Trim(), FlightMission.MissionTypes.Default)).ToList();
    }

    /// <summary>
    /// Into the current data root: writes the city's world bundle for the missions and the tutorial, places the
    /// prefabs and registers the scenes Boot, TutorialScene, MenuScene and GameScene.
    /// </summary>
    public static void Setup(string missions)
    {
        List<string> thresholds = Airports.SelectMany(a => a.runways.Select(r => a.icao + "_" + r)).ToList(); // the routes' runways
        foreach (FlightMission m in Missions(missions))
            thresholds.AddRange(new[] { m.FROM_ICAO + "_" + m.FROM_RUNWAY_NUMBER, m.TO_ICAO + "_" + m.TO_RUNWAY_NUMBER });
        WriteWorld(thresholds);

        foreach (var f in Fleet)
            StandInHost.PlaceResource("Aircraft/" + f.prefab, Aircraft(f.prefab, f.bundle, f.mass, f.thrust, f.lift, f.view));
        StandInHost.PlaceResource("Hud/HUD-FLYWINGS", Hud());
        StandInHost.PlaceResource("CanvasGPS", Gps());
        StandInHost.PlaceResource("MissionCheck", Prefab("MissionCheck", typeof(SphereCollider)));
        StandInHost.PlaceResource("Carrier", Prefab("Carrier")); // Saint Martin's monument (TGGameManager.LoadMonument)
        StandInHost.PlaceResource("SpriteLights2017", Prefab("SpriteLights2017", typeof(RunwayLights))); // an airport's runway lights

        StandInHost.RegisterScene("Boot", () => Node("TutorialLoader", null, typeof(TutorialLoader)));
        StandInHost.RegisterScene("TutorialScene", Tutorial);
        StandInHost.RegisterScene("MenuScene", () => Menu(missions));
        StandInHost.RegisterScene("GameScene", Flight);
    }

    /// <summary>
    /// The world bundle (streamingAssets/world_files/&lt;city&gt;): a worldinfo with the named thresholds
    /// ("&lt;ICAO&gt;_&lt;runway&gt;", 1 km before the airport along the runway's heading) and no terrain or sectors.
    /// </summary>
    public static void WriteWorld(IEnumerable<string> thresholds)
    {
        string folder = Path.Combine(Application.streamingAssetsPath, "world_files", City.ToLower());
        Directory.CreateDirectory(folder);
        WorldInfo world = new WorldInfo { terrains = new TerrainInfo[0], airports = thresholds.Distinct().Select(Threshold).ToArray() };
        using (FileStream file = File.Create(Path.Combine(folder, "worldinfo.bytes")))
            new BinaryFormatter().Serialize(file, world);
    }

    /// <summary>The world bundle with a world of its own and the sectors given (SectorInfo files "x_y").</summary>
    public static void WriteWorld(WorldInfo world, params (int x, int y, SectorInfo sector)[] sectors)
    {
        string folder = Path.Combine(Application.streamingAssetsPath, "world_files", City.ToLower());
        Directory.CreateDirectory(folder);
        foreach (var (name, data) in sectors.Select(s => (s.x + "_" + s.y, (object)s.sector)).Append(("worldinfo", world)))
            using (FileStream file = File.Create(Path.Combine(folder, name + ".bytes")))
                new BinaryFormatter().Serialize(file, data);
    }

    static ThresholdInfos Threshold(string name)
    {
        var a = Array.Find(Airports, x => name.StartsWith(x.icao));
        int.TryParse(name.Substring(name.IndexOf('_') + 1), out int runway);
        Vector3 along = Quaternion.Euler(0f, runway * 10f, 0f) * Vector3.forward;
        return new ThresholdInfos { thresholdName = name, rotation = runway * 10f, Position = World(a.lat, a.lon, a.elevation) - along * 1000f };
    }

    // Latitude and longitude to world metres, as TGGameManager maps Saint Martin's box.
    static Vector3 World(float lat, float lon, float y)
    {
        return new Vector3((lon + 63.211147f) / 0.454827f * 50574.5f - 25287.25f, y, (lat - 17.868166f) / 0.432356f * 50574.375f - 25287.19f);
    }

    // A runway's end on the GPS: where its threshold is in the world.
    static GPSRunwayInfo RunwayEnd(string icao, string runway)
    {
        ThresholdInfos t = Threshold(icao + "_" + runway);
        return new GPSRunwayInfo { FullNumber = runway, Number = int.Parse(runway), Latitude = (t.Position.z + 25287.19f) / 50574.375f * 0.432356f + 17.868166f,
            Longitude = (t.Position.x + 25287.25f) / 50574.5f * 0.454827f - 63.211147f };
    }

    /// <summary>
    /// Runs frames for the seconds given, doing the physics engine's part for the wheels: at the height of the nearer
    /// airport (the game's altimeter correction) or below, they touch the ground and the runway holds them up.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++)
        {
            if (TGAircraft.aircraft != null)
            {
                Transform t = TGAircraft.aircraft.transform;
                bool touching = t.position.y <= TGAircraft.altimeterCorrection + 0.1f;
                if (touching)
                    t.position = new Vector3(t.position.x, Mathf.Max(t.position.y, TGAircraft.altimeterCorrection), t.position.z);
                foreach (WheelCollider w in TGAircraft.aircraft.GetComponentsInChildren<WheelCollider>())
                    StandInHost.SetGrounded(w, touching);
            }
            StandInHost.RunFrames(1);
        }
    }

    // ---- scenes

    /// <summary>The flight scene: the game manager with its inspector fields, a sun and the time-of-day sky.</summary>
    public static void Flight()
    {
        Node("Sun", null).AddComponent<Light>().type = LightType.Directional;
        Node("Sky", null, typeof(TOD_Sky));
        TGGameManager manager = Node("GameManager", null).AddComponent<TGGameManager>();
        manager.planeIconSprite = new Sprite { name = "planeIcon" };
        manager.waypointObject = Prefab("Waypoint", typeof(RectTransform));
        Text("Label", manager.waypointObject.transform);
    }

    /// <summary>The tutorial: the flight scene plus TutorialConfigSet with its canvas and seven steps (the first shown).</summary>
    public static void Tutorial()
    {
        Flight();
        TutorialConfigSet tutorial = Node("Tutorial", null).AddComponent<TutorialConfigSet>();
        tutorial.FirstPosObj = Node("FirstPos", null).transform;
        tutorial.TutorialCanvas = Ui("TutorialCanvas", null);
        tutorial.TutorialObjs = Enumerable.Range(0, 7).Select(i => Ui("Step" + i, tutorial.TutorialCanvas.transform, i == 0)).ToArray();
        tutorial.TutorialCanvas.SetActive(false);
    }

    /// <summary>
    /// The menu: the mission list of the missions text (manager, scroll list with its mission-button prefab, toggle
    /// group, buy/unlock/hours objects, fly-now and back buttons), a family strip item (TGMenuItemButton named after
    /// the bundle) per family of the missions, an aircraft type button (AirplanesTypeButton) per family's aircraft, and
    /// the weather panel (HUDWeatherChange, which the selected mission's hour is saved for).
    /// </summary>
    public static void Menu(string missions)
    {
        FlightMissionManager manager = Node("FlightMissionManager", null).AddComponent<FlightMissionManager>();
        manager.missionTxtFile = new TextAsset(missions);
        Transform canvas = Ui("Canvas", null).transform;
        FlyNowPressed flyNow = Ui("FlyNow", canvas).AddComponent<FlyNowPressed>();
        flyNow.gameObject.AddComponent<Button>();

        FlightMissionScrollManager list = Ui("Missions", canvas).AddComponent<FlightMissionScrollManager>();
        list.myRectTransform = list.GetComponent<RectTransform>();
        list.content = Ui("Content", list.transform).transform;
        list.tgroup = list.content.gameObject.AddComponent<ToggleGroup>();
        list.missionManager = manager;
        list.missionButtonPrefab = MissionButton();
        list.missionCities = new Sprite[0];
        list.promoItems = new PromoItemsBehaviour[0];
        list.unlockMisionsButton = Ui("UnlockMissions", canvas);
        list.buyButton = Ui("Buy", canvas).AddComponent<TGMenuBuyButton>();
        list.imageHoursToUnlock = Ui("HoursToUnlock", canvas);
        Text("Hours", list.imageHoursToUnlock.transform);
        list.flyNowButton = flyNow;

        ButtonBackScript back = Ui("Back", canvas).AddComponent<ButtonBackScript>();
        back.gameObject.AddComponent<Button>();
        back.flightMissionManager = manager;
        back.flightMissionScrollManager = list;
        back.flyNowButton = flyNow;

        Transform families = Ui("Families", canvas).transform, types = Ui("AirplaneTypes", canvas).transform;
        foreach (string bundle in Missions(missions).Select(m => m.BUNDLE).Distinct())
        {
            TGMenuItemButton item = Ui(bundle, families).AddComponent<TGMenuItemButton>();
            item.gameObject.AddComponent<Button>();
            item.bundle = bundle;
            item.selectedImage = Ui("Selected", item.transform, false);
            var f = Array.Find(Fleet, x => x.bundle == bundle);
            if (f.prefab == null)
                continue;
            AirplanesTypeButton type = Ui(f.prefab, types).AddComponent<AirplanesTypeButton>();
            type.gameObject.AddComponent<Button>();
            type.aircraftInfo = Resources.Load<GameObject>("Aircraft/" + f.prefab).GetComponent<TGAircraftInfo>();
        }
        NewRoute(canvas, back);
        Ui("Weather", canvas).AddComponent<HUDWeatherChange>();
    }

    /// <summary>The menu's new-route button and preview opener (FlightMissionNewRoute): it loads the GPS into the canvas, with a loading sign and a pilot's message box.</summary>
    public static FlightMissionNewRoute NewRoute(Transform canvas, ButtonBackScript back)
    {
        FlightMissionNewRoute newRoute = Ui("NewRoute", canvas).AddComponent<FlightMissionNewRoute>();
        newRoute.gameObject.AddComponent<Button>().onClick.AddListener(newRoute.SwitchToNewRoute);
        newRoute.parent = (RectTransform)canvas;
        newRoute.backButton = back;
        newRoute.loadingMessage = Ui("Loading", canvas, false);
        newRoute.message = Ui("PilotMessage", canvas).AddComponent<PilotMessageBox>();
        newRoute.message.panel = Ui("Panel", newRoute.message.transform, false);
        newRoute.message.messageText = Text("Text", newRoute.message.panel.transform);
        return newRoute;
    }

    // ---- prefabs

    /// <summary>A mission row of the menu list: FlightMissionButton on a toggle (which calls Toggled), with its texts, images and preview button.</summary>
    public static GameObject MissionButton()
    {
        GameObject row = Prefab("MissionButton", typeof(RectTransform));
        FlightMissionButton b = row.AddComponent<FlightMissionButton>();
        b.toggleButton = row.AddComponent<Toggle>();
        b.toggleButton.onValueChanged.AddListener(b.Toggled);
        b.layoutElement = row.AddComponent<LayoutElement>();
        b.layoutElement.preferredHeight = 201f;
        b.myCanvasGroup = row.AddComponent<CanvasGroup>();
        b.backgroundImage = row.AddComponent<Image>();
        b.FLIGHT_NUMBER = Text("FlightNumber", row.transform);
        b.FROM_NAME = Text("From", row.transform);
        b.TO_NAME = Text("To", row.transform);
        b.CITY_NAME = Text("City", row.transform);
        b.CASH_REWARD = Text("Cash", row.transform);
        b.TIME_REWARD = Text("Time", row.transform);
        b.cityImage = Ui("CityImage", row.transform).AddComponent<Image>();
        b.expandedInfoObject = Ui("Expanded", row.transform, false);
        b.selected = Ui("Selected", row.transform, false);
        b.lockedImage = Ui("Locked", row.transform, false);
        b.playImage = Ui("Play", row.transform, false);
        b.playerAvatar = Ui("Avatar", row.transform, false).AddComponent<RawImage>();
        Btn("Preview", row.transform).onClick.AddListener(b.PreviewRoute);
        return row;
    }

    /// <summary>
    /// The flight HUD (Hud/HUD-FLYWINGS): HUDControls, HUDReferenceToDisables, HUDWeatherChange and the TGAircraftFacade
    /// that hands HUDControls on; a first child holding HUD-Pause (hidden), the menu button, the tab bar (the Control tab's
    /// drawer holds the rudder slider, -1..1), the fade cover, the mission arrow, the minimap, the throttle lever (a slider) and
    /// the mission complete and failed panels (hidden); and Layout/LandingHelper with TGLandingHelper.
    /// </summary>
    public static GameObject Hud()
    {
        GameObject hud = Prefab("HUD-FLYWINGS", typeof(RectTransform));
        HUDControls controls = hud.AddComponent<HUDControls>();
        hud.AddComponent<TGAircraftFacade>().myHudControl = controls;
        hud.AddComponent<HUDWeatherChange>();
        Transform panel = Ui("Panel", hud.transform).transform;
        HUDPause pause = Ui("HUD-Pause", panel, false).AddComponent<HUDPause>();
        Ui("Menu", panel).AddComponent<HUDMenu>().pauseMenu = pause;
        Transform tabs = Ui("Tabs", panel).transform;
        tabs.gameObject.AddComponent<HUDAbasController>();
        GameObject drawer = Ui("ControlPanel", tabs, false);
        Ui("Control", tabs).AddComponent<HUDButtonAba>().gaveta = drawer;
        Slider pedals = Ui("Rudder", drawer.transform).AddComponent<Slider>();
        pedals.minValue = -1f; // centred: left and right rudder
        pedals.onValueChanged.AddListener(drawer.AddComponent<HUDRudder>().onValueChange);
        HUDFadeOut fade = Ui("FadeOut", panel, false).AddComponent<HUDFadeOut>();
        fade.group = fade.gameObject.AddComponent<CanvasGroup>();
        hud.AddComponent<HUDReferenceToDisables>().hudFadeOut = fade;
        Ui("Arrow", panel).AddComponent<SetaPointToMission>();
        TGMinimapController map = Ui("Minimap", panel).AddComponent<TGMinimapController>();
        map.PlayerMinimapIcon = Ui("Player", map.transform).GetComponent<RectTransform>();
        map.AirportMinimapIcon = Ui("Airport", map.transform).GetComponent<RectTransform>();
        HUDThrottle throttle = Ui("Throttle", panel).AddComponent<HUDThrottle>();
        throttle.slider = throttle.gameObject.AddComponent<Slider>();
        throttle.slider.onValueChanged.AddListener(throttle.OnValueChange);
        controls.missionCompletePanel = Ui("MissionComplete", panel, false);
        controls.missionFailedPanel = Ui("MissionFailed", panel, false);

        Ui("LandingHelper", Ui("Layout", hud.transform).transform).AddComponent<TGLandingHelper>();
        controls.airportPoint = Ui("AirportPoint", hud.transform);
        return hud;
    }

    /// <summary>The GPS (CanvasGPS): GPSMissionsManager with the city's airport fixes (buttons, names, runway ends) under fixesParent, the routes list and a message box.</summary>
    // Also the message box's text and buttons, the custom-route panel, the save-route button (SaveCustomRoute) and the delete buttons.
    public static GameObject Gps()
    {
        GameObject canvas = Prefab("CanvasGPS", typeof(RectTransform));
        GPSMissionsManager gps = canvas.AddComponent<GPSMissionsManager>();
        gps.fixesParent = Ui("Fixes", canvas.transform).transform;
        Transform city = Ui(City, gps.fixesParent).transform;
        foreach (var a in Airports)
        {
            FixInfo fix = Ui(a.icao, city).AddComponent<FixInfo>();
            fix.gameObject.AddComponent<Button>();
            fix.descriptiveName = a.name;
            fix.latitude = a.lat;
            fix.longitude = a.lon;
            fix.type = FixTypes.AirportHard;
            fix.runways = a.runways.Select(r => RunwayEnd(a.icao, r)).ToList();
        }
        gps.routesContent = Ui("Routes", canvas.transform).GetComponent<RectTransform>();
        gps.messageBox = Ui("MessageBox", canvas.transform).AddComponent<MessageBox>();
        gps.messageBox.panel = Ui("Panel", gps.messageBox.transform, false);
        gps.messageBox.messageText = Text("Text", gps.messageBox.panel.transform);
        MessageBox m = gps.messageBox;
        (m.okButton, m.newButton, m.overwriteButton, m.yesButton, m.noButton) = (Btn("Ok", m.panel.transform), Btn("New", m.panel.transform), Btn("Overwrite", m.panel.transform), Btn("Yes", m.panel.transform), Btn("No", m.panel.transform));
        gps.customRoutePanel = Ui("CustomRoute", canvas.transform, false);
        gps.deleteRouteButton = Btn("DeleteRoute", canvas.transform).gameObject;
        gps.saveRouteButton = Ui("SaveRoute", canvas.transform).AddComponent<SaveCustomRoute>();
        gps.saveRouteButton.buttonText = Text("Text", gps.saveRouteButton.transform);
        gps.saveRouteButton.gameObject.AddComponent<Button>().onClick.AddListener(gps.saveRouteButton.SaveCustomRouteClick);
        Btn("DeleteMission", canvas.transform).onClick.AddListener(gps.saveRouteButton.AskDeleteMission);
        return canvas;
    }

    /// <summary>
    /// An aircraft prefab (Aircraft/&lt;prefab&gt;): rigidbody, TGAircraft with its engine power and lift, the managers
    /// TGAircraft.init reads, AirplaneController with its animation, TGAircraftCreator's livery meshes, three wheels,
    /// the camera rig: CameraManager with one view per TGAircraftFacade.Cameras (orbit with TGMouseOrbit) and the
    /// game camera, and the lights registered with TGAircraftCreator (a steady landing light, a strobe, a transponder).
    /// </summary>
    public static GameObject Aircraft(string prefab, string family, float mass, float thrust, float lift, float view)
    {
        GameObject a = Prefab(prefab);
        a.AddComponent<Rigidbody>().mass = mass;
        TGAircraftInfo info = a.AddComponent<TGAircraftInfo>();
        info.prefabName = prefab;
        info.family = family;
        info.aircraftType = mass < 5700f ? AircraftPadrao.Cessna : AircraftPadrao.Jato;
        info.haveGear = info.haveFlaps = mass >= 5700f;
        a.AddComponent<TGEnginesManager>();
        FlapManager flaps = a.AddComponent<FlapManager>();
        flaps.flaps = new[] { 0f, 10f, 20f, 30f };
        flaps.animationName = "Flaps";
        flaps.flapSoundStart = Add<AudioSource>("FlapStart", a.transform);
        flaps.flapSoundLoop = Add<AudioSource>("FlapLoop", a.transform);
        flaps.flapSoundEnd = Add<AudioSource>("FlapEnd", a.transform);
        a.AddComponent<GearManager>().gearSound = Add<AudioSource>("Gear", a.transform);
        ReverseManager reverse = a.AddComponent<ReverseManager>();
        reverse.animationName = "Reverse";
        reverse.reverseSound = Add<AudioSource>("Reverse", a.transform);
        a.AddComponent<TGWheelsManager>();
        a.AddComponent<TGAutoPilot>();
        a.AddComponent<TGPlaneSoundControl>();
        Node("Destroy", a.transform).AddComponent<TGDestroyAircraft>(); // a child: a crash switches it off, not the aircraft
        AirplaneController controller = a.AddComponent<AirplaneController>();
        controller.aircraftAnimation = a.AddComponent<Animation>();
        controller.animationNames = new[] { "Flaps", "Gear", "Reverse", "Wing" };
        controller.animationTimes = new[] { 1f, 1f, 1f, 1f };

        TGAircraftCreator creator = a.AddComponent<TGAircraftCreator>();
        creator.airplane = Node("airplane", a.transform, typeof(MeshRenderer));
        creator.opacity = Node("opacity", a.transform, typeof(MeshRenderer));
        creator.cabine = Node("cabine", a.transform, typeof(MeshRenderer));
        creator.cabineOpacity = Node("cabineOpacity", a.transform, typeof(MeshRenderer));
        creator.cabine.GetComponent<MeshRenderer>().sharedMaterial = new Material { name = "Cabine_" + family };
        creator.cabineOpacity.GetComponent<MeshRenderer>().sharedMaterial = new Material { name = "Cabine_" + family + "_opacity" };
        foreach (string wheel in new[] { "WheelFront", "WheelLeft", "WheelRight" })
            Node(wheel, a.transform, typeof(WheelCollider));

        CameraManager cameras = Node("Cameras", a.transform).AddComponent<CameraManager>();
        cameras.cameras = Enum.GetNames(typeof(TGAircraftFacade.Cameras)).Select(n => Node(n, cameras.transform)).ToArray();
        cameras.cameras[(int)TGAircraftFacade.Cameras.orbit].AddComponent<TGMouseOrbit>().distance = view;
        cameras.gameCamera = Node("GameCamera", cameras.transform).AddComponent<TGGameCamera>();
        foreach (var (group, blink) in new[] { (TGAircraftFacade.Lights.Landing, TGLight.LIGHT_NORMAL), (TGAircraftFacade.Lights.Strobe, TGLight.LIGHT_BLINK), (TGAircraftFacade.Lights.Transponder, TGLight.LIGHT_TRANSPONDER) })
        {
            TGLight light = Add<TGLight>(group.ToString(), a.transform);
            (light.lightGroup, light.isBlink, light.scale, light.cameraTransform) = (group, blink, Vector3.one, cameras.gameCamera.transform);
            (light.glowTransform, light.pivotTransform) = (Node("glow", light.transform).transform, Node("pivot", light.transform).transform);
            creator.addToLights(light.gameObject);
        }

        TGAircraft aircraft = a.AddComponent<TGAircraft>();
        aircraft.m_MaxEnginePower = thrust;
        aircraft.lFactor = lift;
        return a;
    }

    // ---- building blocks: children are parented before their components are added, so nothing wakes while a
    // prefab is built; scene objects wake after the builder returns.

    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = StandInHost.Prefab(new GameObject(name));
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    static GameObject Node(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject go = Node(name, parent, typeof(RectTransform));
        go.SetActive(active);
        return go;
    }

    static Button Btn(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<Button>();
    }

    static TextMeshProUGUI Text(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<TextMeshProUGUI>();
    }

    // The lever's slider calls onValueChange(), as an Inspector listener without an argument does.
    static void OnValueChange(this HUDThrottle lever, float value)
    {
        lever.onValueChange();
    }
}
