using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TutorialTests : SceneTest
{
    TutorialConfigSet tutorial;

    string Shown => string.Join(",", tutorial.TutorialObjs.Where(o => o.activeSelf).Select(o => o.name));

    void Launch()
    {
        Scenes.Setup("");
        StandInHost.LoadScene("TutorialScene");
        tutorial = Object.FindObjectOfType<TutorialConfigSet>();
        Scenes.Run(1f);
    }

    // Flies on until the tutorial shows the step (it checks the player every five seconds).
    void Until(string step)
    {
        for (int i = 0; i < 200 && Shown != step; i++)
            Scenes.Run(0.5f);
        Assert.Equal(step, Shown);
    }

    static void Pause()
    {
        HUDMenu menu = Object.FindObjectOfType<HUDMenu>();
        menu.onClick();
        StandInHost.RunFrames(30);
        menu.onClick();
    }

    [Fact]
    public void TheFirstFlightWalksThePlayerThroughTheStepsToTheEnd()
    {
        Launch();
        Assert.Equal("airbus_380_800(Clone)", TGAircraft.aircraft.name); // the guided flight the tutorial wrote
        Assert.Equal("Step0", Shown);
        Scenes.Run(0.1f);
        Assert.Equal(TGAircraftFacade.aircraftTransform.position, tutorial.FirstPosObj.position);

        TGAircraftFacade.changeThrottle(1f);
        Until("Step1");
        Scenes.Run(8f);
        Transform canvas = tutorial.TutorialCanvas.transform; // on the HUD, beneath its last three children
        Assert.True(canvas.gameObject.activeInHierarchy && canvas.parent == TGAircraftFacade.hudControls.transform.GetChild(0));
        Assert.Equal(canvas.parent.childCount - 4, canvas.GetSiblingIndex());

        Object.FindObjectOfType<HUDButtonAba>().onClick();
        Until("Step2");
        Until("Step6"); // speed over 80: the stick step, as shown without a touch screen
        TGAircraftFacade.setElevatorInput(-0.5f);
        Until("Step4");
        Pause();
        Until("Step5");
        Assert.False(TGAircraftFacade.hudControls.missionStatusSet);
        Until("");
        Scenes.Run(5f);
        Assert.True(TGAircraftFacade.hudControls.missionCompleted);
        Assert.False(PlayerPrefs.HasKey("SELECTED_MISSION_AIRCRAFT_PREFAB"));
        Assert.Empty(StandInHost.Exceptions);

        TGAircraftFacade.returnT0MainMenu(); // then a regular flight 1 completed unlocks flight 2
        StandInHost.RunFrames(1);
        FlightSchoolTests.Select("BUNDLE", "cezna172", "FLIGHT_NUMBER", "1");
        StandInHost.LoadScene("GameScene");
        Scenes.Run(1f);
        TGAircraftFacade.setMissionComplete();
        Assert.Equal(1, PlayerPrefs.GetInt("MISSION_UNLOCKED_cezna172_2"));
    }

    // Conditions met ahead of their step count only in order, one step per check; a touch screen shows step 3
    // itself, a desktop its alternative (Step6).
    [Theory]
    [InlineData(true, "Step0 Step1 Step2 Step3 Step4 Step5 ")]
    [InlineData(false, "Step0 Step1 Step2 Step6 Step4 Step5 ")]
    public void StepsComeInOrderWhateverThePlayerDoesFirst(bool touch, string steps)
    {
        StandInHost.SetMobilePlatform(touch);
        Launch();
        TGAircraftFacade.changeThrottle(1f);
        TGAircraftFacade.setAileronInput(0.5f);
        Pause();
        List<string> seen = new List<string> { Shown };
        for (int i = 0; i < 160; i++)
        {
            Scenes.Run(0.5f);
            if (Shown != seen.Last())
                seen.Add(Shown);
            if (i == 60)
            {
                Assert.Equal("Step0 Step1", string.Join(" ", seen)); // waits for a HUD tab, speed and stick aside
                Object.FindObjectOfType<HUDButtonAba>().onClick();
            }
        }
        Assert.Equal(steps, string.Join(" ", seen));
        Assert.True(TGAircraftFacade.hudControls.missionCompleted);
    }

    // The tutorial's arrows pulse to Offset and back (iTween ping-pong), sideways, up or turning.
    [Theory]
    [InlineData(MovementType.Position, AnimationModes.Horizontal, 0)]
    [InlineData(MovementType.Position, AnimationModes.Vertical, 1)]
    [InlineData(MovementType.Rotation, AnimationModes.Horizontal, 2)]
    public void ArrowsPulse(MovementType movement, AnimationModes mode, int axis)
    {
        StandInHost.RegisterScene("Arrow", () =>
        {
            TutorialArrowPulse arrow = new GameObject("Arrow").AddComponent<TutorialArrowPulse>();
            arrow.movementType = movement;
            arrow.animModes = mode;
            arrow.Offset = 20f;
        });
        StandInHost.LoadScene("Arrow");
        Transform t = GameObject.Find("Arrow").transform;
        Func<float> at = () => (movement == MovementType.Position ? t.position : t.eulerAngles)[axis];
        StandInHost.RunFrames(1);
        foreach (float expected in new[] { 10f, 20f, 10f, 0f })
        {
            StandInHost.RunSeconds(0.5f);
            Assert.Equal(expected, at(), 1f);
        }
    }
}
