/*
 * Flies a jet with TGAircraftBuilder's Jet.Fly and switches views through the facade. It then
 * checks what each view does to the game camera's parent and clip planes, to the engine and flap
 * sound volumes and to the cockpit look-around. It also checks the cinematic and tower cameras and
 * which aircraft meshes each view shows. Some checks run right after a switch and others after
 * more scene time, so each test fixes when a view's effect must already be in place.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TGAircraftBuilder;
using Cameras = TGAircraftFacade.Cameras;

public class FlightCameraTests : SceneTest
{
    /// <summary>
    /// One frame after the switch lets the view's per-frame work run before the caller asserts
    /// anything.
    /// </summary>
    static void View(Cameras view)
    {
        TGAircraftFacade.changeCamera(view, true); // a HUD camera button
        StandInHost.RunFrames(1);
    }

    [Fact]
    public void TheCockpitViewTakesTheCameraCloseQuietsTheSoundsAndLooksAroundByTouch()
    {
        TGAircraft a = Jet.Fly();
        TGAircraftFacade.changeThrottle(0.5f);
        Scenes.Run(1f);
        Camera cam = a.cameraManager.gameCamera.GetComponent<Camera>(), far = cam.transform.Find("Far").GetComponent<Camera>();
        AudioSource[] engines = a.aircraftCreator.lstTurbinesVetor.Select(e => e.GetComponent<TGTurbineManager>().engineSound).ToArray();
        Transform cockpit = a.cameraManager.cameras[(int)Cameras.cockpit].transform;
        Assert.Equal((0.65f, 500f), (engines[1].volume, far.farClipPlane)); // 0.3 + 0.7 * throttle; 30% of 1000 m, at least 500

        View(Cameras.cockpit);
        Assert.Same(cockpit, cam.transform.parent);
        Assert.True(TGGameCamera.isCameraCockpit && TGAircraftFacade.isCockpitCamera);
        // Outside level 0.65 × 0.4 = 0.26 for every engine, already reached on the single frame
        // View runs, with no fade.
        Assert.All(engines, e => Assert.Equal(0.26f, e.volume, 3)); // at once, 40%
        Scenes.Run(0.1f);
        Assert.Equal((0.1f, 0.1f, 0.4f), (cam.nearClipPlane, far.nearClipPlane, a.flapManager.flapSoundLoop.volume));
        // Ten frames of a 100-pixel sideways drag end at the 120° limit; calling SetTouches with
        // no touches releases them so the view stops turning.
        StandInHost.SetTouches(new Touch { deltaPosition = new Vector2(100f, 0f) });
        StandInHost.RunFrames(10);
        StandInHost.SetTouches();
        Assert.Equal(120f, cockpit.localEulerAngles.y, 1); // turned to its limit

        View(Cameras.orbit);
        Scenes.Run(0.1f);
        Assert.Equal((0.3f, 1f, 0.65f), (cam.nearClipPlane, a.flapManager.flapSoundLoop.volume, engines[0].volume));
        View(Cameras.cockpit);
        // Re-entering the cockpit drops the 120° turn made earlier instead of keeping it.
        Assert.Equal(0f, cockpit.localEulerAngles.y); // looks ahead again

        // Flying again after leaving a cockpit view starts with the static cockpit flag cleared
        // and the flap loop at full, so that view state does not carry into the new flight.
        a = Jet.Fly(); // the next flight, left in the cockpit
        Assert.False(TGGameCamera.isCameraCockpit);
        Assert.Equal(1f, a.flapManager.flapSoundLoop.volume);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void BackFromTheClearViewTheEnginesAreAtOnceAtOutsideVolume()
    {
        TGAircraft a = Jet.Fly();
        TGAircraftFacade.changeThrottle(0.5f);
        Scenes.Run(1f);
        View(Cameras.clear);
        View(Cameras.orbit);
        // After the clear view the engines must be at 0.65 (0.3 + 0.7 × 0.5) on the one frame View
        // runs, not fading back up.
        Assert.All(a.aircraftCreator.lstTurbinesVetor, e => Assert.Equal(0.65f, e.GetComponent<TGTurbineManager>().engineSound.volume, 3));
    }

    [Fact]
    public void TheCinematicViewFliesOnTheKeypadAndTheTowerViewWatchesTheAircraft()
    {
        TGAircraft a = Jet.Fly();
        Transform view = a.cameraManager.cameras[(int)Cameras.cinematics].transform, tower = a.cameraManager.cameras[(int)Cameras.tower].transform;
        View(Cameras.cinematics);
        StandInHost.SetKey(KeyCode.Keypad8, true);
        Scenes.Run(1f);
        Assert.Equal(10f, view.localPosition.z, 1);
        // Keypad8 is never released, so in the second second all three keys are held and move the
        // view 42 along z (10 to 52) and 42 up.
        StandInHost.SetKey(KeyCode.Keypad0, true); // faster
        StandInHost.SetKey(KeyCode.Keypad9, true);
        Scenes.Run(1f);
        Assert.Equal(52f, view.localPosition.z, 1);
        Assert.Equal(42f, view.localPosition.y, 1);

        View(Cameras.tower);
        TGAircraftFacade.changeThrottle(1f);
        Scenes.Run(3f);
        // Unity's Vector3 == compares within a small tolerance, so this holds when the tower
        // camera points at the aircraft after three seconds at full throttle.
        Assert.True(tower.forward == (a.transform.position - tower.position).normalized);
        Assert.Empty(StandInHost.Exceptions);
    }

    // What a view shows: the exterior, opacity and cockpit meshes (active), the pilot (drawn) and the low cabin (scale);
    // back outside, the exterior, the pilot and the low cabin show again.
    [Theory]
    [InlineData(Cameras.cockpit, AircraftPadrao.Jato, false, "cabine cabineOpacity pilot")]
    [InlineData(Cameras.cockpit, AircraftPadrao.Cessna, false, "airplane opacity cabine cabineOpacity")] // no full cockpit: seen through the model, pilot hidden
    [InlineData(Cameras.cockpit, AircraftPadrao.Cessna, true, "cabine cabineOpacity pilot")]
    [InlineData(Cameras.clear, AircraftPadrao.Jato, false, "")]
    public void EachViewShowsItsMeshes(Cameras view, AircraftPadrao type, bool highCabin, string shown)
    {
        TGAircraftCreator c = Jet.Fly("tap", type, highCabin).aircraftCreator;
        // Names of the active meshes in a fixed order, then pilot and low when shown; Trim strips
        // only the ends, so an empty entry between two names would leave a double space.
        string Shown() => string.Join(" ", new[] { c.airplane, c.opacity, c.cabine, c.cabineOpacity }.Where(m => m.activeSelf).Select(m => m.name)
            .Append(c.pilot.GetComponentInChildren<Renderer>().enabled ? "pilot" : "").Append(c.cabineLow.transform.localScale.x > 0f ? "low" : "")).Trim();
        Assert.Equal("airplane opacity pilot low", Shown());
        View(view);
        Assert.Equal(shown, Shown());
        // Back outside only the two ends of the string are checked, so the cabin meshes may still
        // show in between.
        View(Cameras.orbit);
        Assert.StartsWith("airplane opacity", Shown());
        Assert.EndsWith("pilot low", Shown());
    }
}
