using UnityEngine;
using Xunit;
using static TGAircraftBuilder;
using Object = UnityEngine.Object;

public class HelicopterTests : SceneTest
{
    // A helicopter prefab: ChopperController and its parts on an aircraft of the Helicopter type.
    static GameObject Prefab(bool blimp = false)
    {
        GameObject h = Scenes.Aircraft("bell_206", "bell206", 1400f, 100000f, 0f, 12f);
        h.GetComponent<TGAircraftInfo>().aircraftType = AircraftPadrao.Helicopter;
        Child("CenterOfMass", h.transform).AddComponent<TGCenterOfMass>().transform.localPosition = new Vector3(0f, -0.5f, 0.2f);
        h.AddComponent<ChopperController>();
        h.AddComponent<Helicopter>();
        h.AddComponent<ExhaustGasses>().ExhaustGas = new[] { Child("Exhaust", h.transform).AddComponent<ParticleSystem>() };
        h.AddComponent<TGHelicopterModelMoveEffect>();
        if (blimp)
            h.AddComponent<TGBlimp>();
        GameObject rotor = Child("Rotor", h.transform);
        rotor.AddComponent<RotorManager>().mainRotorCenter = Child("RotorCenter", rotor.transform);
        RotorScript blades = Child("Blades", rotor.transform).AddComponent<RotorScript>();
        blades.slow = Blur(blades.transform);
        blades.fast = Blur(blades.transform);
        RotorScript2 tail = Child("TailRotor", h.transform).AddComponent<RotorScript2>();
        tail.fast = Blur(tail.transform);
        tail.mainColor = Color.white;
        Child("BEACON_BOTTOM", h.transform).AddComponent<LightBlinkingHelicopter>();
        return h;
    }

    internal static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    static MeshRenderer Blur(Transform parent)
    {
        MeshRenderer r = Child("Blur", parent).AddComponent<MeshRenderer>();
        r.materials = new[] { new Material(), new Material() };
        return r;
    }

    static bool onGround;
    static float pad;

    static ChopperController Load(GameObject prefab, float height = 0f)
    {
        CrashTests.Flight(prefab, Vector3.up * (pad = height));
        onGround = true;
        return Object.FindObjectOfType<ChopperController>();
    }

    // Frames with the physics engine's part for the skids: at the pad's height they rest on it and touch, and the
    // aircraft gets OnCollisionEnter / OnCollisionExit as it lands or lifts off.
    static void Fly(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++)
        {
            Transform t = TGAircraft.aircraftTransform;
            Rigidbody body = t.GetComponent<Rigidbody>();
            bool touching = t.position.y <= pad + 0.001f;
            if (touching)
            {
                t.position = new Vector3(t.position.x, pad, t.position.z);
                body.velocity = new Vector3(body.velocity.x, Mathf.Max(body.velocity.y, 0f), body.velocity.z);
            }
            foreach (WheelCollider w in t.GetComponentsInChildren<WheelCollider>())
                StandInHost.SetGrounded(w, touching);
            if (touching != onGround)
                StandInHost.Send(t.gameObject, touching ? "OnCollisionEnter" : "OnCollisionExit", new Collision(null, body.velocity));
            onGround = touching;
            StandInHost.RunFrames(1);
        }
    }

    [Fact]
    public void HelicopterSpoolsUpLiftsOffFliesOnTheCyclicAndLands()
    {
        ChopperController c = Load(Prefab());
        Helicopter h = c.GetComponent<Helicopter>();
        ParticleSystem exhaust = c.GetComponent<ExhaustGasses>().ExhaustGas[0];
        RotorScript blades = c.GetComponentInChildren<RotorScript>();
        TGAircraftFacade.changeThrottle(1f);
        Fly(2f); // the engine boots for 2.5 s: the rotor turns at a fifth of idle
        Assert.Equal(new Vector3(0f, -0.5f, 0.2f), c.myBody.centerOfMass);
        Assert.False(c.engineRunning || exhaust.isPlaying);
        Assert.Equal(12f, c.PropellerRPM);
        Fly(3f); // idle rpm: the exhaust smokes, the blurs fade in by rpm / 200
        Assert.Equal(60f, c.PropellerRPM);
        Assert.True(exhaust.isPlaying);
        Assert.Equal(0.3f, blades.fast.materials[1].GetColor("_Color").a, 3);
        Assert.Equal(0.4f, blades.slow.materials[0].GetColor("_Color").a, 3);
        Quaternion hub = blades.transform.parent.localRotation;
        Fly(1f / 60f);
        Assert.Equal(20f, Quaternion.Angle(hub, blades.transform.parent.localRotation), 1); // rpm x 20 x frame time

        Fly(6f); // the collective follows the lever slowly: lift-off
        Assert.False(c.isLanded);
        Assert.InRange(h.getAltitude(), 10f, 60f);
        Assert.Equal(c.myBody.velocity.y * 3.28f * 60f, h.GetRateOfClimbFPM(), 1);
        TGAircraftFacade.setElevatorInput(-0.2f); // cyclic forward: 0.2 deg nose down per physics step
        Fly(1f);
        TGAircraftFacade.setElevatorInput(0f);
        Assert.Equal(10f, c.transform.eulerAngles.x, 0);
        Fly(2f);
        Assert.InRange(h.GetAirspeedKnots(), 5f, 100f);
        Assert.Equal(new Vector2(c.myBody.velocity.x, c.myBody.velocity.z).magnitude * 1.94f, h.GetAirspeedKnots(), 3); // m/s to knots

        TGAircraftFacade.changeThrottle(0f); // the collective drops fast and it sinks back to the ground
        Fly(0.5f);
        Assert.Equal(0f, c.motorInput);
        for (int i = 0; i < 30 && !c.isLanded; i++)
            Fly(0.5f);
        Assert.True(c.isLanded && StandInHost.Exceptions.Count == 0);
    }

    [Theory]
    [InlineData(false, false, 0f)] // on the pad the cyclic does nothing
    [InlineData(false, true, 10f)]
    [InlineData(true, true, 1f)] // a blimp pitches at a tenth of the rate
    public void CyclicPitchesTheNoseOnlyInTheAir(bool blimp, bool airborne, float pitch)
    {
        ChopperController c = Load(Prefab(blimp));
        TGAircraftFacade.changeThrottle(airborne ? 1f : 0.1f);
        Fly(9f);
        Assert.Equal(airborne, !c.isLanded);
        TGAircraftFacade.setElevatorInput(-0.2f);
        Fly(1f);
        Assert.Equal(pitch, c.transform.eulerAngles.x, 0);
    }

    [Theory]
    [InlineData(LightBlinkingHelicopter.LightBlinkingType.Blinking, 1f, 0f)] // BEACON_BOTTOM: on at 0.15 s for 0.1 s
    [InlineData(LightBlinkingHelicopter.LightBlinkingType.AlwaysOn, 1f, 1f)]
    [InlineData(LightBlinkingHelicopter.LightBlinkingType.AlwaysOff, 0f, 0f)]
    public void BeaconsShowByTheirType(LightBlinkingHelicopter.LightBlinkingType type, float at02, float at05)
    {
        GameObject prefab = Prefab();
        prefab.GetComponentInChildren<LightBlinkingHelicopter>().blinkingType = type;
        Transform beacon = Load(prefab).GetComponentInChildren<LightBlinkingHelicopter>().transform;
        StandInHost.RunSeconds(0.2f);
        Assert.Equal(at02, beacon.localScale.x);
        StandInHost.RunSeconds(0.3f);
        Assert.Equal(at05, beacon.localScale.x);
    }

    [Fact]
    public void RotorBlursFlickerUntilStopped()
    {
        ChopperController c = Load(Prefab());
        RotorScript main = c.GetComponentInChildren<RotorScript>();
        RotorScript2 tail = c.GetComponentInChildren<RotorScript2>();
        StandInHost.RunFrames(1);
        Assert.Equal(0.4f, tail.fast.materials[0].GetColor("_TintColor").r);
        main.canPiscar(true);
        tail.canPiscar(true);
        int mainHidden = 0, tailHidden = 0;
        for (int i = 0; i < 60 * 7; i++, StandInHost.RunFrames(1))
        {
            mainHidden += main.slow.enabled || main.fast.enabled ? 0 : 1;
            tailHidden += tail.fast.enabled ? 0 : 1;
        }
        Assert.InRange(mainHidden, 3, 60); // 0.05 s hidden every 0.5 to 3 s
        Assert.InRange(tailHidden, 3, 60);
        main.canPiscar(false);
        tail.canPiscar(false);
        StandInHost.RunSeconds(3.1f); // a flicker already due still comes, then no more
        for (int i = 0; i < 60 * 4; i++, StandInHost.RunFrames(1))
            Assert.True(main.fast.enabled && tail.fast.enabled);
    }

    [Fact]
    public void ARooftopLandingHoldsTheHelicopterStillThreeSecondsOn()
    {
        ChopperController c = Load(Prefab(), 50f); // on a roof 50 m up: lift off, then set down on it again
        TGAircraftFacade.changeThrottle(1f);
        Fly(11f);
        TGAircraftFacade.changeThrottle(0f);
        for (int i = 0; i < 30 && !c.isLanded; i++)
            Fly(0.5f);
        TGAircraftFacade.changeThrottle(1f); // still landed 3 s on: its motion is zeroed every 0.05 s from then on
        Fly(5f);
        Assert.InRange(c.transform.position.y, 50f, 51f);
    }
}
