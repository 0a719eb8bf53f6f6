/*
 * Builds a complete a320 aircraft prefab for tests and flies it, then checks what the builder's
 * install step and the flight scene do to it. Jet.Prefab starts from Scenes.Aircraft and adds the
 * parts, sounds, lights, cameras and the wing, strut and shadow rigs that other test files look up
 * by name, such as Landing/projection, Flare, Strut and Wings. Jet.Fly places that prefab as the
 * Aircraft/jet resource, writes the mission choices to PlayerPrefs, loads GameScene and runs 2.1
 * seconds before returning the current TGAircraft. The two tests cover install in a Hangar scene
 * and livery textures read from streaming assets.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TGAircraftBuilder;
using Object = UnityEngine.Object;

// An a320 prefab as the aircraft builder leaves it (Scenes.Aircraft plus what that lacks), and its flight.
public static class Jet
{
    /// <summary>
    /// Parents without keeping world position, so the new object keeps its local defaults under
    /// parent, and a null parent leaves it at the scene root; the component types are then added in
    /// the order given.
    /// </summary>
    public static GameObject Node(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// T is added last, after the extra types, and the T component is returned rather than the
    /// object.
    /// </summary>
    static T Add<T>(string name, Transform parent, params Type[] more) where T : Component => Node(name, parent, more).AddComponent<T>();

    /// <summary>
    /// One child per name, returned as transforms in the same order, so callers index them by
    /// position.
    /// </summary>
    static Transform[] Nodes(Transform parent, params string[] names) => names.Select(n => Node(n, parent).transform).ToArray();

    public static GameObject Prefab(AircraftPadrao type = AircraftPadrao.Jato, bool highCabin = false)
    {
        // The Cameras/GameCamera children, the three wheels and the creator's lights list used
        // below must already be in this base hierarchy.
        GameObject a = Scenes.Aircraft("jet", "a320", 70000f, 2.4e5f, 60f, 40f);
        Transform t = a.transform, views = t.Find("Cameras"), cam = views.Find("GameCamera");
        TGAircraftInfo info = a.GetComponent<TGAircraftInfo>();
        (info.aircraftType, info.aircraftSize, info.aircraftSizeWings) = (type, 37f, 34f);
        TGAircraftCreator c = a.GetComponent<TGAircraftCreator>();
        c.hasCabineHighModel = highCabin;
        // The livery test later expects this cabin material's main texture to be the a320pit
        // cockpit texture.
        c.cabine.GetComponent<Renderer>().sharedMaterial.name = "Cabine_a320pit";
        c.cabineLow = Node("cabineLow", t);
        Node("helmet", c.pilot = Node("pilot", t, typeof(TGHidePilot)).transform, typeof(MeshRenderer));
        foreach (string s in new[] { "FlapStart", "FlapLoop", "FlapEnd", "Gear", "Ding", "Reverse" })
            typeof(TGAircraftCreator).GetField("sound" + s).SetValue(c, Node("sound" + s, t, typeof(AudioSource)));
        // The propeller keeps a material of its own named propeller, and the livery test checks
        // that painting leaves it so.
        c.heliceCockpit = Add<MeshRenderer>("propeller", c.cabine.transform, typeof(TGHeliceCockpit)).gameObject;
        c.heliceCockpit.GetComponent<Renderer>().sharedMaterial = new Material { name = "propeller" };
        (c.aircraftBack, c.particleShuriken, c.shadow) = (Node("back", t).transform, Node("particles", t), Node("shadow", t));
        Node("quad", c.shadow.transform);
        Node("mainWheels", t, typeof(TGMainWheels));
        // Two turbines, each with its AudioSource as engine sound and an exhaust particle system
        // under JetEngineManager; the systems tests read the second one's exhaust.
        for (int i = 0; i < 2; i++)
        {
            TGTurbineManager e = Add<TGTurbineManager>("Turbine" + i, t, typeof(AudioSource));
            e.engineSound = e.GetComponent<AudioSource>();
            e.gameObject.AddComponent<JetEngineManager>().emiter = Add<ParticleSystem>("exhaust", e.transform);
            c.addToTurbines(e.gameObject);
        }
        foreach (string w in new[] { "WheelFront", "WheelLeft", "WheelRight" })
            c.addToRotatingWheels(Node("tyre", t.Find(w), typeof(RotatingWheels)));
        foreach (TGLight l in c.lstLightsVetor.Select(x => x.GetComponent<TGLight>()))
            (l.scale, l.projectionTransform) = (Vector3.one * 2f, Node("projection", l.transform).transform);
        LightManager flare = Add<LightManager>("Flare", t);
        (flare.blinkTime, flare.aircraftSize, flare.isFarol) = (1f, 37f, true);
        Node("lamp", flare.transform, typeof(Light));
        Node("quad", flare.transform, typeof(MeshRenderer));
        TGVolumeLight cone = Add<TGVolumeLight>("Cone", t);
        var v = Nodes(cone.transform, "glow", "pivot", "fix");
        (cone.glowTransform, cone.pivotVolume, cone.fix, cone.cameraTransform) = (v[0], v[1], v[2], cam);
        Node("graph", Add<TGPropBlur>("Prop", t, typeof(PropBlur)).blurProp = Node("blur", t).transform, typeof(MeshRenderer));
        DamageControl wings = Add<DamageControl>("Wings", t);
        wings.RightWing = Node("RightWing", wings.transform, typeof(Rigidbody), typeof(HingeJoint)).transform;
        wings.LeftWing = Node("LeftWing", wings.transform, typeof(Rigidbody), typeof(HingeJoint), typeof(TGWingAnimated)).transform;
        // Offsetting the right wing gives it a world position distinct from its parent's, so the
        // hinge-break test, which checks the wing keeps its position once unparented, would notice
        // a jump.
        wings.RightWing.localPosition = new Vector3(10f, 1f, 0f);
        foreach (Rigidbody r in wings.GetComponentsInChildren<Rigidbody>())
            r.isKinematic = true; // held by its hinge while the wing is whole
        IKsolver strut = Add<IKsolver>("Strut", t);
        (strut.pivot, strut.target) = (Node("StrutPivot", t).transform, Node("StrutTarget", t.Find("WheelFront")).transform);
        // The pivot likewise sits away from the aircraft's origin, so the systems test's check
        // that the strut stands at its pivot is not met by default.
        strut.pivot.localPosition = new Vector3(0f, 2f, 5f);

        views.Find("clear").gameObject.AddComponent<CameraClear>().gameObject.AddComponent<MouseLook>();
        views.Find("cockpit").gameObject.AddComponent<CameraCockpit>().gameObject.AddComponent<MouseLook>();
        views.Find("cinematics").gameObject.AddComponent<FilmationCamera>();
        ToLookAt tower = views.Find("tower").gameObject.AddComponent<ToLookAt>();
        (tower.target, tower.ajuste, tower.transform.localPosition) = (t, Vector3.zero, new Vector3(100f, 20f, 0f));
        CameraCopyFromParent far = Add<CameraCopyFromParent>("Far", cam, typeof(Camera));
        (far.percent, far.copyNear) = (0.3f, true);
        return a;
    }

    // The flight scene with this aircraft from TFFG runway 30 to TNCM, in the livery chosen in the menu, run until the
    // aircraft's animations are set up (AirplaneController rewinds them and restores their speeds at 2 s).
    public static TGAircraft Fly(string livery = "tap", AircraftPadrao type = AircraftPadrao.Jato, bool highCabin = false)
    {
        // The scene host is set up only when no scene is active yet; a later call in the same test
        // reuses it and reloads GameScene.
        if (StandInHost.ActiveScene == "")
            Scenes.Setup("");
        // Registered under the same resource path that the AIRCRAFT_PREFAB key names below.
        StandInHost.PlaceResource("Aircraft/jet", Prefab(type, highCabin));
        // Each setting is stored as SELECTED_MISSION_ plus its key, e.g.
        // SELECTED_MISSION_FROM_ICAO holds TFFG.
        foreach (var (key, value) in new[] { ("CITY", Scenes.City), ("FROM_ICAO", "TFFG"), ("FROM_RUNWAY_NUMBER", "30"), ("TO_ICAO", "TNCM"),
            ("TO_RUNWAY_NUMBER", "10"), ("AIRCRAFT_PREFAB", "Aircraft/jet"), ("AIRCRAFT_LIVERY_AIRPLANE", livery) })
            PlayerPrefs.SetString("SELECTED_MISSION_" + key, value);
        StandInHost.LoadScene("GameScene");
        // 2.1 s is just past the 2 s at which the aircraft's animations are set up.
        Scenes.Run(2.1f);
        return TGAircraft.aircraft;
    }
}

public class AircraftAssemblyTests : SceneTest
{
    [Fact]
    public void InstallGivesThePrefabItsSoundsAutopilotAndShadow()
    {
        // The shadow prefab holds the shadow camera and a wheel; the test expects the placed
        // copy's wheel to lose its RotatingWheels while the aircraft's own wheel keeps its one.
        GameObject shadowPrefab = StandInHost.Prefab(new GameObject("AircraftShadow")), a = null;
        Jet.Node("ShadowCamera", shadowPrefab.transform, typeof(Camera), typeof(ShadowManager));
        Jet.Node("Wheel", shadowPrefab.transform, typeof(RotatingWheels));
        TGAircraftCreator c = null;
        StandInHost.RegisterScene("Hangar", () => // the aircraft builder's scene: the model, then install
        {
            Jet.Node("Sun", null).AddComponent<Light>().type = LightType.Directional;
            a = Object.Instantiate(Jet.Prefab());
            Jet.Node("Wheel", a.transform, typeof(RotatingWheels));
            // Removing the prefab's autopilot lets the test check that install adds back exactly
            // one.
            Object.DestroyImmediate(a.GetComponent<TGAutoPilot>());
            c = a.GetComponent<TGAircraftCreator>();
            (c.starter, c.engineOFf) = (new AudioClip { name = "starter" }, new AudioClip { name = "off" });
            c.install(shadowPrefab);
        });
        StandInHost.LoadScene("Hangar");
        Scenes.Run(1.2f);

        foreach (TGTurbineManager t in c.lstTurbinesVetor.Select(x => x.GetComponent<TGTurbineManager>()))
            Assert.Equal(("starter", "off"), (t.getStarter().clip.name, t.getTurningOff().clip.name));
        FlapManager flaps = a.GetComponent<FlapManager>();
        GearManager gear = a.GetComponent<GearManager>();
        Assert.Equal(new[] { "soundFlapStart", "soundFlapLoop", "soundFlapEnd", "soundGear", "soundDing", "soundReverse" },
            new[] { flaps.flapSoundStart, flaps.flapSoundLoop, flaps.flapSoundEnd, gear.gearSound, gear.gearSoundEnd, a.GetComponent<ReverseManager>().reverseSound }.Select(s => s.name));
        Assert.Single(a.GetComponents<TGAutoPilot>());
        ShadowManager shadow = a.GetComponentInChildren<ShadowManager>();
        Assert.Same(c.shadow.transform, shadow.shadowTrasform);
        Assert.Equal(22.2f, shadow.GetComponent<Camera>().orthographicSize, 3); // 0.6 of the length
        Assert.Same(a.transform, shadow.transform.parent); // back on the aircraft after taking the shadow
        Assert.Equal(1.1f, c.shadow.transform.localScale.x, 3);
        Assert.True(c.opacity.activeSelf);
        Assert.Equal((true, false), (a.transform.Find("Wheel").GetComponent<RotatingWheels>() != null, // the aircraft's wheel turns, the shadow's not
            a.transform.Find("AircraftShadow(Clone)/Wheel").GetComponent<RotatingWheels>() != null));
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void TheFlightPaintsTheChosenLiveryAndALiveryWithoutBundleKeepsTheLastTexture()
    {
        // A one-byte PNG per bundle under streaming assets, each named after the bundle's last
        // folder, e.g. livery/dif_a320_tap gives dif_a320_tap.png.
        foreach (string bundle in new[] { "livery/dif_a320_tap", "set/set_a320", "cockpit/a320pit" })
        {
            string dir = Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "aircraft_textures", "airplane", bundle)).FullName;
            File.WriteAllBytes(Path.Combine(dir, Path.GetFileName(bundle) + ".png"), new byte[1]);
        }
        // The default livery tap has a bundle, so the body gets the dif_a320_tap texture and the
        // set_a320 window mask.
        Material body = Jet.Fly().aircraftCreator.airplane.GetComponent<Renderer>().sharedMaterial;
        Material cabin = TGAircraft.aircraft.aircraftCreator.cabine.GetComponent<Renderer>().sharedMaterial;
        Assert.Equal(("DIF_A320_TAP_airplane (Instance)", "dif_a320_tap", "set_a320"), (body.name, body.GetTexture("_MainTex").name, body.GetTexture("_WindowMask").name));
        Assert.Equal("a320pit", cabin.GetTexture("_MainTex").name);
        Assert.Equal("propeller", TGAircraft.aircraft.aircraftCreator.heliceCockpit.GetComponent<Renderer>().sharedMaterial.name); // keeps its own

        // klm has no bundle written: the material takes the klm name but its texture stays the tap
        // one from the previous flight.
        body = Jet.Fly("klm").aircraftCreator.airplane.GetComponent<Renderer>().sharedMaterial;
        Assert.Equal(("DIF_A320_KLM_airplane (Instance)", "dif_a320_tap"), (body.name, body.GetTexture("_MainTex").name));
        Assert.Empty(StandInHost.Exceptions);
    }
}
