/*
 * Exercises the record-gameplay button in both of its styles. Load builds a one-button Menu scene
 * whose recorder position is BottomRight. SocialUpdate sets whether recording is available, raises
 * the social event and runs a frame so the button can react. The tests check that one click shows
 * the recorder once at that position, or nothing when recording is unavailable. They also check
 * that a reloaded scene gives no exceptions when the event fires afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Style = TGRecGamePlayButton.ButtonStyle;
using Pos = TGRecGamePlay.TGRecGamePlayPosition;

public class RecGamePlayButtonTests : SceneTest
{
    Button button;

    void Load(Style style)
    {
        // The builder runs on each LoadScene and keeps the newest button in the field.
        StandInHost.RegisterScene("Menu", () =>
        {
            GameObject go = new GameObject("RecButton", typeof(Button));
            TGRecGamePlayButton rec = go.AddComponent<TGRecGamePlayButton>();
            rec.cameraPosition = Pos.BottomRight;
            rec.ifRecodingNotSupported = style;
            button = go.GetComponent<Button>();
        });
        StandInHost.LoadScene("Menu");
        StandInHost.RunFrames(2);
    }

    static void SocialUpdate(bool recording)
    {
        TGTools.RecordGameplay.available = recording;
        // The event may have no listener, hence ?.; the sender is null and the name "pilot".
        TGTools.Social.onUpdatedSocialInformation?.Invoke(null, "pilot");
        StandInHost.RunFrames(1);
    }

    [Theory]
    [InlineData(Style.HIDE_BUTTON)]
    [InlineData(Style.DISABLE_BUTTON)]
    public void ClickShowsTheRecorderAtItsPositionOnceRecordingIsAvailable(Style style)
    {
        Load(style);
        SocialUpdate(true);
        Assert.True(button.gameObject.activeSelf && button.interactable); // shown, or turned interactable
        button.onClick.Invoke();
        Assert.Equal(new[] { Pos.BottomRight }, TGTools.RecordGameplay.shown);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Theory]
    [InlineData(Style.HIDE_BUTTON)]
    [InlineData(Style.DISABLE_BUTTON)]
    public void WithoutRecordingTheButtonStaysUnavailableAndItsClickDoesNothing(Style style)
    {
        Load(style);
        SocialUpdate(false);
        button.onClick.Invoke();
        Assert.Empty(TGTools.RecordGameplay.shown);
        // Without recording, HIDE_BUTTON deactivates the button while DISABLE_BUTTON leaves it
        // active but not interactable.
        Assert.Equal(style == Style.DISABLE_BUTTON, button.gameObject.activeSelf);
        Assert.False(button.interactable && button.gameObject.activeSelf);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void RepeatedSocialUpdatesStillShowTheRecorderOncePerClick()
    {
        Load(Style.HIDE_BUTTON);
        SocialUpdate(true);
        SocialUpdate(true);
        button.onClick.Invoke();
        // Two social updates still record one shown entry for one click.
        Assert.Single(TGTools.RecordGameplay.shown);
    }

    [Fact]
    public void AHiddenButtonStopsListeningWhenItsSceneEnds()
    {
        Load(Style.HIDE_BUTTON);
        // Loading the scene again replaces the first button, and the later event must not raise
        // exceptions from it.
        StandInHost.LoadScene("Menu"); // the menu again: a new button
        SocialUpdate(true);
        Assert.Empty(StandInHost.Exceptions);
    }
}
