/*
 * Tests for the menu camera controller that cycles through eight shot components. LoadMenu builds
 * a target with a cabin child, plus a camera where shot i lasts i + 1 seconds, and can fix one
 * shot in place. Calling SetTarget starts or restarts the cycle. The tests then run frames and
 * track which shot is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuCameraShotTests : SceneTest
{
    /// <summary>
    /// Index i of cameraAnimations follows this order and gets a duration of i + 1 seconds. Index 7
    /// (CameraRotateTop) is the one skipped in WW2 mode.
    /// </summary>
    static readonly Type[] Shots =
    {
        typeof(CameraBack), typeof(CameraBackAlternate), typeof(CameraFlyLeft), typeof(CameraFoward),
        typeof(CameraFront), typeof(CameraFrontSide), typeof(CameraRotateBackwards), typeof(CameraRotateTop)
    };

    CameraAnimationController controller;
    Transform target, cabin;

    // The menu camera with its eight shots (shot i lasts i + 1 s), and the shown aircraft's camera target and cabin.
    void LoadMenu(int hold = -1)
    {
        StandInHost.RegisterScene("MenuScene", () =>
        {
            target = new GameObject("target_camera").transform;
            target.position = new Vector3(0, 10, 0);
            cabin = new GameObject("CAMERACabine").transform;
            cabin.SetParent(target, false);
            cabin.localPosition = new Vector3(0, 2, 6);
            GameObject cam = new GameObject("Main Camera", typeof(Camera));
            controller = cam.AddComponent<CameraAnimationController>();
            controller.cameraAnimations = new CameraAnimation[Shots.Length];
            for (int i = 0; i < Shots.Length; i++)
            {
                controller.cameraAnimations[i] = (CameraAnimation)cam.AddComponent(Shots[i]);
                controller.cameraAnimations[i].animationTotalTime = i + 1;
            }
            // The default hold of -1 leaves the cycle free and starts at index 0. Any hold of 0 or
            // more pins that one shot.
            controller.useCameraIndex = hold >= 0;
            controller.cameraIndex = Math.Max(hold, 0);
        });
        StandInHost.LoadScene("MenuScene");
        StandInHost.RunFrames(1);
    }

    /// <summary>
    /// Returns -1 when no shot is enabled.
    /// </summary>
    int Enabled() => Array.FindIndex(controller.cameraAnimations, s => s.enabled);

    [Theory]
    [InlineData(false, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 0 })]
    [InlineData(true, new[] { 0, 1, 2, 3, 4, 5, 6, 0 })]
    public void TheShotsTakeTurnsForTheirOwnTimesSkippingTheEighthInWW2Mode(bool ww2, int[] expected)
    {
        LoadMenu();
        controller.SetTarget(target, 1, ww2);
        List<int> seen = new List<int> { Enabled() };
        // The 3000-frame cap (50 s at 60 fps) stops the loop if shots stop switching. The full
        // non-WW2 run needs 1 + 2 + … + 8 = 36 s.
        for (int frame = 1; frame < 3000 && seen.Count < expected.Length; frame++)
        {
            StandInHost.RunFrames(1);
            if (Enabled() == seen[^1]) continue;
            // Frame counts the frames since the last switch, at 60 per second, with a tolerance of
            // about one frame. Resetting it to 0 lets the loop's increment make the next frame 1.
            Assert.Equal(seen[^1] + 1, frame / 60f, 0.02); // the shot lasted its own time
            seen.Add(Enabled());
            frame = 0;
        }
        Assert.Equal(expected, seen);
        Assert.Single(controller.cameraAnimations, s => s.enabled);
        Assert.Empty(StandInHost.Exceptions);
    }

    // Each shot starts from its own pose (only the height follows the target), then moves and keeps aiming.
    [Theory]
    [InlineData(0, -87.4f, 64.9f, -91.1f, 20)]
    [InlineData(1, -85.02218f, 51, -193.8261f, 15)]
    [InlineData(2, 146.6059f, 56.67799f, -13.59322f, 15)]
    [InlineData(3, 199.729f, 74.56721f, -104.9677f, 20)]
    [InlineData(4, 37.05f, 18, 64.47f, 25)]
    [InlineData(5, -22.05235f, 56.38491f, 142.6327f, 15)]
    [InlineData(6, 95.67728f, 45.3973f, -65.49682f, 20)]
    [InlineData(7, 47.85692f, 82.20704f, 108.6002f, 20)]
    public void AHeldShotStartsFromItsPoseAndMovesAroundTheTarget(int shot, float x, float y, float z, float fov)
    {
        LoadMenu(shot);
        Transform cam = controller.transform;
        controller.SetTarget(target, 1, false);
        // The target sits at y 10, so the expected pose is the listed one lifted by 10. For
        // example, shot 4 should start at (37.05, 28, 64.47).
        Assert.Equal(0, Vector3.Distance(new Vector3(x, y + 10, z), cam.position), 3);
        Assert.Equal(fov, cam.GetComponent<Camera>().fieldOfView);
        float distance = Vector3.Distance(cam.position, target.position);

        StandInHost.RunSeconds(20);
        Assert.Equal(shot, Enabled());
        Assert.True(Vector3.Distance(new Vector3(x, y + 10, z), cam.position) > 10);
        Transform aim = shot == 7 ? cabin : target; // the top shot orbits the target but frames the cabin
        Assert.Equal(0, Vector3.Angle(cam.forward, aim.position - cam.position), 1);
        if (shot == 1) Assert.Equal(distance, Vector3.Distance(cam.position, target.position), 2); // a pure orbit
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void ANewTargetMovesOnAtOnceAndCancelsTheRunningTimer()
    {
        LoadMenu();
        controller.SetTarget(target, 1, false);
        // Shot 0 lasts 1 s, so at 1.5 s shot 1 is half a second into its 2 s.
        StandInHost.RunSeconds(1.5f);
        Assert.Equal(1, Enabled());

        controller.SetTarget(target, 1, false);
        StandInHost.RunSeconds(2.5f);
        Assert.Equal(2, Enabled()); // shot 2 runs its 3 s afresh: shot 1's timer was cancelled
    }
}
