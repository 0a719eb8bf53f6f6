/*
 * Builds crash-ready aircraft and a flight scene, then drives collisions by hand to check how a
 * remote-control model breaks apart, when the airframe sparks and that a dead aircraft stops
 * moving. Rc adds matching collider and broken-piece children, Flight registers and loads the
 * scene, Load starts the aircraft at full throttle and runs it 2.5 s, and Hit sends a collision
 * message against the ground collider that Flight's scene stored. Hit needs Flight to have run
 * first, since it reads the static ground and TGAircraft.aircraftTransform.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static HelicopterTests;
using static TGAircraftBuilder;
using Object = UnityEngine.Object;

public class CrashTests : SceneTest
{
    // A remote-control model: airframe colliders named after its pieces, and the broken model (TGDestroyRcManager)
    // with those pieces hidden, their masses in TGSolid.
    internal static GameObject Rc()
    {
        GameObject a = Scenes.Aircraft("rc_cub", "rccub", 6f, 60f, 0.05f, 4f);
        a.GetComponent<TGAircraftInfo>().aircraftType = AircraftPadrao.RemoteControl;
        TGAircraftCreator creator = a.GetComponent<TGAircraftCreator>();
        // Skinned renderers on the body and opacity models; the crash test expects the body's
        // renderer to be switched off.
        creator.airplane.AddComponent<SkinnedMeshRenderer>();
        creator.opacity.AddComponent<SkinnedMeshRenderer>();
        // A single turbine named Motor with an Engine; the crash test expects the engine disabled
        // and, later, smoke under the motor.
        creator.lstTurbinesVetor = new[] { Child("Motor", a.transform) };
        creator.lstTurbinesVetor[0].AddComponent<Engine>();
        Child("MainWheels", a.transform).AddComponent<TGMainWheels>();
        TGPlaneSoundControl sounds = a.GetComponent<TGPlaneSoundControl>();
        // Three crash sounds on separate children; a break should leave exactly one of them
        // playing.
        AudioSource[] crash = Enumerable.Range(0, 3).Select(i => Child("Crash", a.transform).AddComponent<AudioSource>()).ToArray();
        (sounds.rcCrash1, sounds.rcCrash2, sounds.rcCrash3) = (crash[0], crash[1], crash[2]);
        // Hit finds a collider by Colliders/ plus its name, so every part that can be hit lives
        // here.
        Transform colliders = Child("Colliders", a.transform).transform;
        // A wheel collider with no matching broken piece, for the case where a wheel hit breaks
        // nothing.
        Child("WheelLeft", colliders).AddComponent<BoxCollider>();
        TGDestroyRcManager rc = Child("Broken", a.transform).AddComponent<TGDestroyRcManager>();
        // Each piece is both a collider under Colliders and a hidden half-scale copy under Broken
        // with the same name and its mass, e.g. Tail weighs 0.5; the crash test expects the freed
        // pieces active at full scale, WingLeft with a Rigidbody of mass 1, and the two Wing
        // components on the wing colliders disabled.
        rc.pieces = new[] { ("Fuselage", 3f), ("WingLeft", 1f), ("WingRight", 1f), ("Tail", 0.5f) }.Select(p =>
        {
            GameObject c = Child(p.Item1, colliders), piece = Child(p.Item1, rc.transform);
            c.AddComponent<BoxCollider>();
            if (p.Item1.StartsWith("Wing"))
                c.AddComponent<Wing>();
            piece.transform.localScale = Vector3.one * 0.5f;
            piece.AddComponent<TGSolid>().mass = p.Item2;
            piece.SetActive(false);
            return piece.transform;
        }).ToArray();
        rc.prefabParticleDust = StandInHost.Prefab(new GameObject("Dust", typeof(ParticleSystem)));
        rc.prefabParticleSmoke = StandInHost.Prefab(new GameObject("Smoke", typeof(ParticleSystem)));
        return a;
    }

    /// <summary>
    /// Stored by Flight's scene builder and used by Hit as the other side of every collision, so it
    /// holds the ground of the last scene loaded.
    /// </summary>
    static Collider ground;

    // The flight scene: a sun, the ground, the crash rig (TGCrashTest) with its wall, the HUD's throttle lever, the aircraft.
    internal static void Flight(GameObject prefab, Vector3 at)
    {
        StandInHost.RegisterScene("Flight", () =>
        {
            new GameObject("Sun").AddComponent<Light>().type = LightType.Directional;
            ground = new GameObject("Ground").AddComponent<BoxCollider>();
            // The wall is created inside this assignment, which is why the Find on the next line
            // locates it by name.
            new GameObject("CrashRig").AddComponent<TGCrashTest>().wall = new GameObject("Wall").transform;
            GameObject.Find("Wall").transform.position = new Vector3(5f, 10f, 20f);
            // The receiver is evaluated before the right side, so GameObject.Find gets the
            // Throttle object just created and the slider goes on that same object.
            new GameObject("Throttle").AddComponent<HUDThrottle>().slider = GameObject.Find("Throttle").AddComponent<Slider>();
            Object.Instantiate(prefab, at, Quaternion.identity);
        });
        StandInHost.LoadScene("Flight");
    }

    // The aircraft flying at full throttle from the position and speed given, released after 100 physics steps.
    internal static TGAircraft Load(GameObject prefab, Vector3 at, float speed)
    {
        // Set on the prefab before it is instantiated, so the flying copy starts with this
        // velocity.
        prefab.GetComponent<TGAircraft>().startVelocity = new Vector3(0f, 0f, speed);
        Flight(prefab, at);
        TGAircraftFacade.changeThrottle(1f);
        StandInHost.RunSeconds(2.5f);
        return TGAircraft.aircraft;
    }

    // The physics engine reporting that the aircraft's collider named part touches the ground at the speed given.
    internal static void Hit(string part, float speed, string message = "OnCollisionEnter")
    {
        Transform t = TGAircraft.aircraftTransform;
        Collider c = t.Find("Colliders/" + part).GetComponent<Collider>();
        // The collision's relative velocity is forward × speed, with one contact at the aircraft's
        // position pairing the part's collider with the ground; Hit("Tail", 2) sends a 2 m/s hit
        // on the Tail collider.
        StandInHost.Send(t.gameObject, message, new Collision(ground.gameObject, Vector3.forward * speed, new ContactPoint(t.position, Vector3.up, c, ground)));
    }

    [Fact]
    public void RcCrashFreesThePieceSwitchesTheModelOffAndChasesTheWreck()
    {
        TGAircraft a = Load(Rc(), new Vector3(0f, 20f, 0f), 15f);
        TGDestroyRcManager rc = a.GetComponentInChildren<TGDestroyRcManager>();
        Transform cam = a.cameraManager.gameCamera.transform, motor = a.aircraftCreator.lstTurbinesVetor[0].transform;
        // Read before the hit, as the freed wing piece is expected to carry on with exactly this
        // velocity.
        Vector3 velocity = a.GetComponent<Rigidbody>().velocity;
        Hit("WingLeft", 15f);

        Rigidbody wing = rc.pieces[1].GetComponent<Rigidbody>();
        Assert.Equal(1f, wing.mass);
        Assert.Equal(velocity, wing.velocity);
        Assert.True(rc.pieces.All(p => p.gameObject.activeSelf && p.localScale == Vector3.one));
        Assert.Equal(1, a.GetComponentsInChildren<AudioSource>().Count(s => s.isPlaying));
        Assert.False(a.aircraftCreator.airplane.GetComponent<SkinnedMeshRenderer>().enabled || motor.GetComponent<Engine>().enabled);
        Assert.False(a.destroyAircraft.gameObject.activeSelf || a.enabled || a.mainWheels.gameObject.activeSelf);
        Assert.Equal(2, Object.FindObjectsOfType<Wing>().Count(w => !w.enabled));
        Assert.Equal((int)TGAircraftFacade.Cameras.orbit, a.cameraManager.cameraIndex);
        // ?? gives the wing's parent only when the camera has none, so this passes only if both
        // are unparented.
        Assert.Null(cam.parent ?? wing.transform.parent);
        Assert.Single(Object.FindObjectsOfType<ParticleSystem>()); // dust where the piece came off

        StandInHost.RunSeconds(1f); // the camera chases the biggest piece from the orbit's distance, drawing back
        Vector3 toPiece = rc.pieces[0].position - cam.position;
        // Measured on the ground plane only, ignoring the height difference.
        Assert.Equal(4.06f, new Vector2(toPiece.x, toPiece.z).magnitude, 2);
        Assert.True(Vector3.Angle(cam.forward, toPiece) < 0.1f);
        // The aircraft started at 20 m, so being below 15 m shows it has fallen after the break.
        Assert.True(a.transform.position.y < 15f); // the body falls

        StandInHost.RunSeconds(5f); // then smoke from the motor and dust on the biggest piece
        Assert.NotNull(motor.Find("Smoke(Clone)"));
        Assert.True(rc.pieces[0].Find("Dust(Clone)") != null && StandInHost.Exceptions.Count == 0);
    }

    // The player's flight holds no crash rig: a piece still comes off, with its dust.
    [Fact]
    public void WithoutTheCrashRigAPieceStillComesOff()
    {
        GameObject prefab = Rc();
        prefab.GetComponent<TGAircraft>().startVelocity = new Vector3(0f, 0f, 15f);
        Flight(prefab, new Vector3(0f, 20f, 0f));
        // The rig is removed right after loading, before any frame of the flight runs.
        Object.DestroyImmediate(Object.FindObjectOfType<TGCrashTest>().gameObject);
        StandInHost.RunSeconds(1f);
        Hit("WingLeft", 15f);
        Assert.NotNull(TGAircraft.aircraft.GetComponentInChildren<TGDestroyRcManager>().pieces[1].GetComponent<Rigidbody>());
        Assert.Single(Object.FindObjectsOfType<ParticleSystem>());
        Assert.Empty(StandInHost.Exceptions);
    }

    [Theory]
    [InlineData(null, "WingLeft", 0f, false)] // the first hit must have some speed
    [InlineData(null, "WingLeft", 0.5f, true)]
    [InlineData(null, "WheelLeft", 15f, false)] // wheels take no damage
    [InlineData("WingLeft", "Tail", 0.5f, false)] // after a break the limit is 1 m/s
    [InlineData("WingLeft", "Tail", 2f, true)]
    public void ACollisionPastTheSpeedLimitBreaksTheModel(string first, string part, float speed, bool breaks)
    {
        TGDestroyRcManager rc = Load(Rc(), new Vector3(0f, 20f, 0f), 15f).GetComponentInChildren<TGDestroyRcManager>();
        if (first != null)
            Hit(first, 15f);
        Hit(part, speed);
        // iniciouDestruicao is static, and a first hit alone already sets it, whether or not the
        // second hit breaks anything.
        Assert.Equal(breaks || first != null, TGDestroyRcManager.iniciouDestruicao);
        // Only a piece that broke off gains a Rigidbody, so this checks the hit part itself.
        Assert.Equal(breaks, rc.pieces.Any(p => p.name == part && p.GetComponent<Rigidbody>() != null));
    }

    /// <summary>
    /// 10 m/s is 36 km/h, under the 80 km/h limit on the ground, and 30 m/s is 108 km/h, past it.
    /// </summary>
    [Theory]
    [InlineData(false, 0f, true)] // in the air the airframe always sparks
    [InlineData(true, 10f, false)] // on the ground only past 80 km/h
    [InlineData(true, 30f, true)]
    public void AirframeScrapingSparks(bool grounded, float speed, bool sparks)
    {
        GameObject prefab = Scenes.Aircraft("cessna_172", "cezna172", 1100f, 4400f, 8f, 15f);
        Child("BODY_COLLIDER", Child("Colliders", prefab.transform).transform).AddComponent<MeshCollider>(); // tagged by TGAircraft
        TGDestroyAircraft destroy = prefab.GetComponentInChildren<TGDestroyAircraft>();
        (destroy.sparks = new[] { Child("Spark", destroy.transform) })[0].SetActive(false);
        TGAircraft a = Load(prefab, Vector3.up * 5f, speed);
        foreach (WheelCollider w in a.GetComponentsInChildren<WheelCollider>())
            StandInHost.SetGrounded(w, grounded);
        StandInHost.RunFrames(1);
        // A stay message at zero speed, so only the grounded state and the flight speed decide the
        // sparks.
        Hit("BODY_COLLIDER", 0f, "OnCollisionStay");
        Assert.Equal(sparks, a.destroyAircraft.sparks[0].activeSelf);
        // The spark is also expected at the aircraft's position, to within 0.0001 m.
        Assert.True(Vector3.Distance(a.transform.position, a.destroyAircraft.sparks[0].transform.position) < 1e-4f);
    }

    [Fact]
    public void ADeadAircraftIsFrozen()
    {
        TGAircraft a = Load(Scenes.Aircraft("cessna_172", "cezna172", 1100f, 4400f, 8f, 15f), Vector3.up * 500f, 50f);
        // Over 150 shows it is still moving fast when it dies, so the stillness checked below is
        // not trivial.
        Assert.True(a.IAS > 150);
        a.destroyAircraft.isAirplaneDead = true; // as the wreck reports it
        // One frame lets the flag take effect before the position is recorded; a second later it
        // must be unchanged.
        StandInHost.RunFrames(1);
        Vector3 at = a.transform.position;
        StandInHost.RunSeconds(1f);
        Assert.True(a.GetComponent<Rigidbody>().isKinematic && a.GetComponent<Rigidbody>().velocity == Vector3.zero);
        Assert.Equal(at, a.transform.position);
    }
}
