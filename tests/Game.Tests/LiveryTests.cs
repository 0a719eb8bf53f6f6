/*
 * Tests for the menu's livery list and for applying a livery in flight. LoadMenu registers a scene
 * builder that creates the scroll view, a livery button prefab and two aircraft type buttons, then
 * loads the scene and runs one frame. Pick clicks a type button and runs a frame, after which the
 * tests read the toggles and PlayerPrefs. A separate test writes one-byte texture files under
 * streamingAssets and checks the aircraft's materials around the one-second mark. The last test
 * checks the material list's name-based duplicate check.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LiveryTests : SceneTest
{
    /// <summary>
    /// These fields are assigned inside the scene builder, so a second LoadMenu replaces them with
    /// the new scene's objects.
    /// </summary>
    Transform content;
    GameObject viewPort, header;
    Button a320, b737;

    static RectTransform UI(string name, Transform parent) => AircraftFamilyStripTests.UI(name, parent);

    // An aircraft type button, pointing at its aircraft prefab's info.
    static Button Type(string name, params string[] liveries)
    {
        // The info sits on its own prefab object, and the button only references it. Its name
        // serves as the aircraft name, prefab name and family.
        TGAircraftInfo info = StandInHost.Prefab(new GameObject(name)).AddComponent<TGAircraftInfo>();
        info.aircraftName = info.prefabName = info.family = name;
        info.liveryAirlines = liveries;
        GameObject go = new GameObject(name);
        go.AddComponent<AirplanesTypeButton>().aircraftInfo = info;
        return go.AddComponent<Button>();
    }

    // The menu's livery list (scroll view > viewport > content of toggles), its header and two aircraft types.
    void LoadMenu()
    {
        StandInHost.RegisterScene("MenuScene", () =>
        {
            RectTransform view = UI("Liveries", null);
            view.gameObject.AddComponent<ScrollRect>();
            viewPort = UI("Viewport", view).gameObject;
            content = UI("Content", viewPort.transform);
            header = new GameObject("Header");
            GameObject prefab = StandInHost.Prefab(UI("LiveryButton", null).gameObject);
            prefab.AddComponent<LiveryButton>().liveryImage = UI("Image", prefab.transform).gameObject.AddComponent<Image>();
            LiveryScrollManager manager = view.gameObject.AddComponent<LiveryScrollManager>();
            manager.content = content;
            manager.viewPort = viewPort;
            manager.header = header;
            manager.liveryButtonPrefab = prefab;
            manager.tgroup = view.gameObject.AddComponent<ToggleGroup>();
            manager.liverySprites = new[] { new Sprite { name = "Livery_A320_KLM" }, new Sprite { name = "livery_b737_klm" } };
            // The liveries are given in the order tap, klm, delta, but the list is expected
            // alphabetical (delta, klm, tap). This shows the manager sorts them.
            a320 = Type("A320", "tap", "klm", "delta");
            b737 = Type("B737", "united");
        });
        StandInHost.LoadScene("MenuScene");
        StandInHost.RunFrames(1);
    }

    /// <summary>
    /// Passing true includes inactive buttons, so hidden entries are counted too.
    /// </summary>
    LiveryButton[] List() => content.GetComponentsInChildren<LiveryButton>(true);

    /// <summary>
    /// Single throws if no toggle is on or more than one is on, so the toggle group must leave
    /// exactly one selected.
    /// </summary>
    string On() => List().Single(b => b.GetComponent<Toggle>().isOn).name;

    void Pick(Button type)
    {
        type.onClick.Invoke();
        StandInHost.RunFrames(1);
    }

    [Fact]
    public void PickingAnAircraftListsItsLiveriesWithTheFirstSelected()
    {
        LoadMenu();
        Pick(a320);

        Assert.Equal(new[] { "delta", "klm", "tap" }, List().Select(b => b.name));
        Assert.Equal("delta", On());
        Assert.Equal("Livery_A320_KLM", List()[1].liveryImage.sprite.name);
        Assert.True(viewPort.activeSelf && header.activeSelf);
        // The saved prefab path is "Aircraft/" followed by the type's prefabName.
        Assert.Equal("Aircraft/A320", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB"));
        Assert.Equal(-310, ((RectTransform)content).anchoredPosition.x, 3); // snapped to the first toggle
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void TheLiveryChosenIsRestoredPerAircraftAfterARelaunch()
    {
        LoadMenu();
        Pick(a320);
        // Turning a toggle on is enough to store its airline under the livery key, with no further
        // click needed.
        List()[1].GetComponent<Toggle>().isOn = true;
        Assert.Equal("klm", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE"));

        Pick(b737);
        Assert.Equal("united", On());
        Assert.False(viewPort.activeSelf || header.activeSelf); // one livery: nothing to choose

        StandInHost.DataRoot = Data; // a new launch reads the saved prefs back
        LoadMenu();
        Pick(a320);
        // Without the saved choice, the first livery (delta) would be on. Getting klm back shows
        // the choice is stored per aircraft and survives the relaunch.
        Assert.Equal("klm", On());
        Assert.Equal("klm", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE"));
    }

    [Fact]
    public void PickingTheSameAircraftAgainKeepsTheListUnlessBackFromFlightSchool()
    {
        LoadMenu();
        Pick(a320);
        LiveryButton first = List()[0];
        Pick(a320);
        // The same instance means the list was not rebuilt for a repeat pick.
        Assert.Same(first, List()[0]);

        // The flag forces a rebuild (new instances, still three buttons), and the manager clears
        // the flag afterwards.
        FSGoToFlightSchool.backFromFS = true;
        Pick(a320);
        Assert.Equal(3, List().Length);
        Assert.NotSame(first, List()[0]);
        Assert.False(FSGoToFlightSchool.backFromFS);
    }

    /// <summary>
    /// Each part starts with a material named "blank" by default, so a changed name shows the
    /// livery was applied.
    /// </summary>
    static Renderer Part(string name, Transform parent, string material = "blank")
    {
        Renderer r = new GameObject(name).AddComponent<MeshRenderer>();
        r.transform.SetParent(parent, false);
        r.sharedMaterial = new Material { name = material };
        return r;
    }

    [Fact]
    public void TheAircraftTakesItsFirstAirlineLiveryOneSecondAfterLoading()
    {
        // The one-byte files only need to exist. Each one is named after the last segment of its
        // bundle path plus ".png".
        foreach (string bundle in new[] { "livery/dif_a320_tap", "set/set_a320", "cockpit/a320pit", "set/set_a320pit" })
        {
            string dir = Path.Combine(Application.streamingAssetsPath, "aircraft_textures", "airplane", bundle);
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(Path.Combine(dir, Path.GetFileName(bundle) + ".png"), new byte[1]);
        }
        Renderer body = null, glass = null, cabin = null, helmet = null;
        StandInHost.RegisterScene("Flight", () =>
        {
            GameObject aircraft = new GameObject("A320");
            TGAircraftInfo info = aircraft.AddComponent<TGAircraftInfo>();
            info.family = "A320";
            // "TAP" is upper case while the bundle folder is "dif_a320_tap", so the airline name
            // is matched without regard to case. TAP is the first airline and the one expected to
            // be used.
            info.liveryAirlines = new[] { "TAP", "klm" };
            TGAircraftCreator creator = aircraft.AddComponent<TGAircraftCreator>();
            creator.airplane = (body = Part("airplane", aircraft.transform)).gameObject;
            creator.opacity = (glass = Part("opacity", aircraft.transform)).gameObject;
            creator.cabine = (cabin = Part("cabine", aircraft.transform, "Cabine_A320pit")).gameObject;
            creator.cabineOpacity = Part("cabineOpacity", aircraft.transform).gameObject;
            helmet = Part("helmet", cabin.transform);
            // The flight's aircraft loading (TGAircraft.init) hands the loaded aircraft on; here it is parked, not flown.
            aircraft.SetActive(false);
            TGAircraft.aircraft = aircraft.AddComponent<TGAircraft>();
            TGAircraft.aircraft.aircraftInfo = info;
            TGAircraft.aircraft.aircraftCreator = creator;
            new GameObject("Livery").AddComponent<TGSetTextureOnPlay>();
        });
        StandInHost.LoadScene("Flight");
        // The material is still "blank" at 0.95 s and has changed by 1.05 s, which brackets the
        // one-second delay.
        StandInHost.RunSeconds(0.95f);
        Assert.Equal("blank", body.sharedMaterial.name);

        StandInHost.RunSeconds(0.1f);
        Material m = body.sharedMaterial, c = cabin.sharedMaterial;
        // The "(Instance)" suffix shows the body gets a copied material rather than the shared
        // asset.
        Assert.Equal("DIF_A320_TAP_airplane (Instance)", m.name);
        Assert.Equal(new[] { "dif_a320_tap", "set_a320", "a320pit", "set_a320pit" },
            new[] { m.GetTexture("_MainTex"), m.GetTexture("_WindowMask"), c.GetTexture("_MainTex"), c.GetTexture("_WindowMask") }.Select(t => t.name));
        Assert.Equal(0.15f, glass.sharedMaterial.GetFloat("_ShadowIntensity"));
        // The helmet is parented under the cabin, yet it ends up with the airplane body's material
        // rather than the cabin's.
        Assert.Same(m, helmet.sharedMaterial);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void TheMaterialListTakesNoDuplicates()
    {
        TextureResourcesManager manager = new GameObject("Textures").AddComponent<TextureResourcesManager>();
        manager.lstMaterials = new Material[0];
        foreach (string name in new[] { "DIF_A320_TAP", "DIF_B737", "DIF_A320_TAP" })
        {
            Material m = new Material { name = name };
            // The third material is a new object with a repeated name and is still rejected, so
            // duplicates are found by name. The list keeps first-seen order.
            if (!manager.chackIfAlreadyExists(m)) manager.addMaterial(m);
        }
        Assert.Equal(new[] { "DIF_A320_TAP", "DIF_B737" }, manager.lstMaterials.Select(m => m.name));
    }
}
