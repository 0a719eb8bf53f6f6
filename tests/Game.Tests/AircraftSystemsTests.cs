using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class AircraftSystemsTests : SceneTest
{
    static ParticleSystem.MainModule Exhaust(TGAircraft a) => a.aircraftCreator.lstTurbinesVetor[1].GetComponentInChildren<ParticleSystem>().main;

    [Fact]
    public void TheSystemsFollowTheFlight()
    {
        TGAircraft a = Jet.Fly();
        Transform t = a.transform;
        GameObject smoke = StandInHost.Prefab(new GameObject("RoadSmoke", typeof(TrailRenderer), typeof(AudioSource)));
        smoke.AddComponent<RoadSmokeManager>().audioSource = smoke.GetComponent<AudioSource>();
        TGAircraftFacade.nextFlap();
        TGAircraftFacade.changeThrottle(-0.2f);
        Scenes.Run(1.5f);
        AnimationState reverse = a.airplaneController.aircraftAnimation["Reverse"];
        Assert.True(reverse.enabled && reverse.speed > 0f);
        Assert.Equal(1f, a.reverseManager.reverseSound.volume);
        Assert.Equal(0f, Exhaust(a).startSize.constant); // no exhaust below 10% throttle
        Assert.Equal(1.33f, t.Find("Landing/projection").localScale.x, 2); // its light on the ground close below

        TGAircraftFacade.changeLight(TGAircraftFacade.Lights.Landing, false);
        a.directionalLight.intensity = 0.2f; // night
        TGAircraftFacade.changeThrottle(0.6f);
        smoke = Object.Instantiate(smoke, t.Find("WheelLeft")); // a wheel touching down
        Scenes.Run(3f);
        FlapManager flaps = a.flapManager;
        Assert.Equal(10f, flaps.getFlapAngle());
        Assert.False(a.airplaneController.aircraftAnimation["Flaps"].enabled || flaps.flapSoundLoop.isPlaying);
        Assert.True(flaps.flapSoundEnd.isPlaying);
        Assert.Equal(1.3f, Exhaust(a).startSize.constant);
        Assert.InRange(Exhaust(a).startSpeed.constant, 2.1f, 2.3f); // 1 + 2 * throttle
        Assert.Equal(Vector3.zero, t.Find("Landing").localScale);
        Assert.Equal(0.8f, t.Find("Cone").localScale.x, 3); // the light cone shows at night
        Assert.Equal(2f, t.Find("Flare").localScale.x); // a big aircraft's flares
        Assert.NotEqual(0f, t.Find("WheelLeft/tyre").localEulerAngles.z);
        Assert.False(t.Find("blur/graph").GetComponent<Renderer>().enabled);
        Transform strut = t.Find("Strut");
        Assert.Equal(t.Find("StrutPivot").position, strut.position);
        Assert.True(strut.forward == (t.Find("WheelFront").position - strut.position).normalized);
        Assert.Null(smoke.transform.parent); // left on the runway after 2 s
        Assert.Equal(1f, smoke.GetComponent<TrailRenderer>().startWidth); // a jet's

        Scenes.Run(6f); // the reverser closes once its opening has run (9.7 s)
        Assert.True(smoke == null);
        Assert.True(reverse.speed < 0f && a.reverseManager.reverseSound.volume < 1f);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void TheHostsAircraftSwitchesALightGroupOffAndOn()
    {
        Transform landing = Flight.Start().transform.Find("Landing");
        TGAircraftFacade.changeLight(TGAircraftFacade.Lights.Landing, false);
        Scenes.Run(0.1f);
        Assert.Equal(Vector3.zero, landing.localScale);
        TGAircraftFacade.changeLight(TGAircraftFacade.Lights.Landing, true);
        Scenes.Run(0.1f);
        Assert.Equal(Vector3.one, landing.localScale);
    }

    // Flap moves given at 2.1 s and (after '|') at 3.5 s, and where each detent move stopped (angle, clip position).
    [Theory]
    [InlineData("+++++", new[] { 10f, 20f, 30f }, new[] { 1 / 3f, 2 / 3f, 1f })] // one detent at a time, up to the last
    [InlineData("+|-", new[] { 10f, 0f }, new[] { 1 / 3f, 0f })] // a move asked for meanwhile follows the running one
    [InlineData("=2---", new float[0], new float[0])] // never below the first detent
    public void FlapsMoveDetentByDetent(string moves, float[] angles, float[] positions)
    {
        TGAircraft a = Jet.Fly();
        AnimationState clip = a.airplaneController.aircraftAnimation["Flaps"];
        var stops = new List<(float angle, float at)>();
        for (int f = 0; f < 600; f++)
        {
            foreach (char m in f == 0 ? moves.Split('|')[0] : f == 84 && moves.Contains('|') ? moves.Split('|')[1] : "")
                if (m == '+') TGAircraftFacade.nextFlap(); else if (m == '-') TGAircraftFacade.previousFlap(); else TGAircraftFacade.setFlap(2);
            (bool moving, float at) = (clip.enabled, clip.normalizedTime);
            StandInHost.RunFrames(1);
            if (moving && !clip.enabled)
                stops.Add((a.flapManager.getFlapAngle(), at));
        }
        Assert.Equal(angles, stops.Select(s => s.angle));
        Assert.Equal(positions.Select(p => Math.Round(p, 1)), stops.Select(s => Math.Round(s.at, 1)));
    }

    [Fact]
    public void AWingWhoseHingeBreaksComesOffWhereItIs()
    {
        Transform wings = Jet.Fly().transform.Find("Wings"), wing = wings.Find("RightWing");
        Vector3 at = wing.position;
        Object.Destroy(wing.GetComponent<HingeJoint>()); // the joint broke
        StandInHost.RunFrames(1);
        Assert.Equal((null, at, wings), (wing.parent, wing.position, wings.Find("LeftWing").parent));
        Assert.True(wings.GetComponent<DamageControl>().RwDestroyed);
    }

    // A strobe flashes twice a blink period (1.35 s), the transponder once, a steady light never; none once switched off.
    [Theory]
    [InlineData("Strobe", 2)]
    [InlineData("Transponder", 1)]
    [InlineData("Landing", 0)]
    public void LightsBlinkByKindUntilTheirGroupIsOff(string light, int perPeriod)
    {
        Transform l = Jet.Fly().transform.Find(light);
        int Flashes() // times it lights up over two periods
        {
            int n = 0;
            for (int f = 0; f < 162; f++)
            {
                bool dark = l.localScale == Vector3.zero;
                StandInHost.RunFrames(1);
                n += dark && l.localScale != Vector3.zero ? 1 : 0;
            }
            return n;
        }
        Assert.Equal(perPeriod, Flashes() / 2);
        TGAircraftFacade.changeLight(System.Enum.Parse<TGAircraftFacade.Lights>(light), false);
        Assert.Equal(0, Flashes());
    }
}
