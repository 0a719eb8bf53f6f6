/*
 * Builds small menu scenes from bare components and checks what the menu's decorative and
 * save-slot scripts do to them. It covers when the background music chimes, how far the globe and
 * clouds move, what the frame-rate and time-scale texts read, whether the plane animation stops,
 * how the font resizer scales, and how saved games select. Each test registers a MenuScene builder
 * that keeps references in locals, loads the scene, advances the clock with RunSeconds or
 * RunFrames, then asserts on those components.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuDressingTests : SceneTest
{
    /// <summary>
    /// Every object here is a new root GameObject carrying just the one component T, which is
    /// returned.
    /// </summary>
    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    [Fact]
    public void TheMenuMusicChimesFirstAfterFiveSecondsThenEvery40To59()
    {
        TGMenuBackgroundMusic music = null;
        StandInHost.RegisterScene("MenuScene", () =>
        {
            music = Add<TGMenuBackgroundMusic>("Music");
            music.chime = Add<AudioSource>("Chime");
            music.mainMenuSound = Add<AudioSource>("Theme");
            music.mainMenuSound.Play();
        });
        StandInHost.LoadScene("MenuScene");
        // The first chime is due at five seconds: 4.9 s is still silent, and the 0.2 s after it
        // carries the clock to 5.1 s, when the chime must be playing.
        StandInHost.RunSeconds(4.9f);
        Assert.False(music.chime.isPlaying);
        StandInHost.RunSeconds(0.2f);
        Assert.True(music.chime.isPlaying);

        // After stopAllSounds silences both sources the next chime still comes. 39.9 s later it
        // has not started and by 59.9 s it has, so it falls inside the 40 to 59 second window.
        music.stopAllSounds();
        Assert.False(music.chime.isPlaying || music.mainMenuSound.isPlaying);
        StandInHost.RunSeconds(39.9f);
        Assert.False(music.chime.isPlaying);
        StandInHost.RunSeconds(20);
        Assert.True(music.chime.isPlaying);
    }

    [Fact]
    public void TheMenuDressingMovesAndShowsWhatItComputes()
    {
        Transform globe = null;
        RawImage clouds = null;
        Text fps = null;
        TextMeshProUGUI scale = null, label = null;
        Animation plane = null;
        StandInHost.RegisterScene("MenuScene", () =>
        {
            globe = Add<OnlyRotate>("Globe").transform;
            clouds = Add<RawImage>("Clouds");
            AnimateOffset offset = clouds.gameObject.AddComponent<AnimateOffset>();
            offset.image = clouds;
            offset.scrollSpeed = 1;
            // A scroller with no image is expected to switch itself off.
            Add<AnimateOffset>("NoImage");
            fps = Add<Text>("Fps");
            fps.gameObject.AddComponent<FPSDisplay>().uiText = fps;
            scale = Add<TextMeshProUGUI>("TimeScale");
            scale.gameObject.AddComponent<tESTsCRIPT>().textt = scale;
            plane = Add<Animation>("Plane");
            plane.Play("Take 001");
            plane.gameObject.AddComponent<TGPlaneAnimation>();
            label = Add<TextMeshProUGUI>("Label");
            label.fontSize = 40;
            label.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 50);
            label.gameObject.AddComponent<TextMeshProFontResizer>();
        });
        StandInHost.LoadScene("MenuScene");
        // The time scale is halved after loading, so the 3 s run is 1.5 s of game time. The globe
        // turns 1.5 × 6 = 9 degrees, and the clouds at speed 1 move 1.5.
        Time.timeScale = 0.5f;
        StandInHost.RunSeconds(3);

        Assert.Equal(9, globe.eulerAngles.y, 3); // 6 degrees a second of game time
        Assert.Equal(-0.5f, clouds.uvRect.x, 3); // 1.5 wrapped into [-1, 1]
        Assert.False(GameObject.Find("NoImage").GetComponent<AnimateOffset>().enabled);
        // 1000 / 120 ≈ 8.3, so the text's frame time and rate agree.
        Assert.Equal("8.3 ms (120 fps)", fps.text);
        Assert.Equal(500, Application.targetFrameRate);
        Assert.Equal("0.5", scale.text);
        Assert.False(plane["Take 001"].enabled);

        TextMeshProFontResizer resizer = label.GetComponent<TextMeshProFontResizer>();
        resizer.SetScale(2);
        resizer.SetScale(4); // from the original size, not the last one
        // Scale 4 divides the original 200 × 50 box and font size 40: 200 / 4 = 50, 50 / 4 = 12.5
        // and 40 / 4 = 10. Starting from the scale-2 result would give 25 × 6.25 instead.
        Assert.Equal(new Vector2(50, 12.5f), label.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(10, label.fontSize);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void ClickingASavedGameSelectsAndHighlightsOnlyIt()
    {
        ItemSaved[] items = new ItemSaved[2];
        AudioSource click = null;
        StandInHost.RegisterScene("MenuScene", () =>
        {
            // The chained assignment hands back the AudioSource, so click is the HUDClickSound's
            // clickSound.
            click = Add<HUDClickSound>("Click").clickSound = Add<AudioSource>("ClickSound");
            SaveGameManager manager = Add<SaveGameManager>("Saves");
            for (int i = 0; i < 2; i++)
            {
                items[i] = Add<ItemSaved>("Save" + i);
                items[i].saveFileName = "save" + i + ".dat";
                items[i].saveGameManager = manager;
                items[i].title = Add<UIBitmapFont>("Title");
                items[i].selectedBorder = Add<Image>("Border");
                items[i].gameObject.AddComponent<Button>().onClick.AddListener(items[i].onClick);
            }
        });
        StandInHost.LoadScene("MenuScene");
        StandInHost.RunFrames(1);

        // Picking the second save before the first makes the second click clear the earlier
        // highlight. After each click only the picked item is selected, shows its border and has a
        // yellow title, while the other's title is white.
        for (int pick = 1; pick >= 0; pick--)
        {
            items[pick].GetComponent<Button>().onClick.Invoke();
            Assert.Equal("save" + pick + ".dat", items[0].saveGameManager.selectedSaveGame);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(i == pick, items[i].isSelected && items[i].selectedBorder.enabled);
                Assert.Equal(i == pick ? Color.yellow : Color.white, items[i].title.color);
            }
        }
        Assert.True(click.isPlaying);
        Assert.Empty(StandInHost.Exceptions);
    }
}
