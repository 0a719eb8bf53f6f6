/*
 * Builds a menu scene with a horizontal strip of three family buttons and checks which one
 * AirplaneFamilyScrollManager selects and where it scrolls the content. LoadMenu registers and
 * loads the scene and fills buttons and content, which the assertions read afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AircraftFamilyStripTests : SceneTest
{
    TGMenuItemButton[] buttons = new TGMenuItemButton[3];
    RectTransform content;

    /// <summary>
    /// A null parent puts the new rect at the scene root, as for the scroll view below.
    /// </summary>
    internal static RectTransform UI(string name, Transform parent)
    {
        RectTransform rt = new GameObject(name).AddComponent<RectTransform>();
        rt.SetParent(parent, false);
        return rt;
    }

    // The menu's family strip: scroll view > viewport > content > one button per family, each 500 units apart.
    void LoadMenu()
    {
        StandInHost.RegisterScene("MenuScene", () =>
        {
            RectTransform view = UI("Families", null);
            view.gameObject.AddComponent<ScrollRect>();
            content = UI("Content", UI("Viewport", view));
            // A width of 3000 gives the 1500 that AssertSnappedTo adds as half the content's size;
            // family 2, for example, snaps to 1500 − 1920 − 1000 = −1420.
            content.sizeDelta = new Vector2(3000, 0);
            RectTransform[] familys = new RectTransform[3];
            string[] names = { "a320", "b737", "c172" };
            for (int i = 0; i < 3; i++)
            {
                familys[i] = UI(names[i], content);
                // Families sit at 0, 500 and 1000.
                familys[i].localPosition = new Vector3(500 * i, 0, 0);
                familys[i].gameObject.AddComponent<Button>();
                buttons[i] = familys[i].gameObject.AddComponent<TGMenuItemButton>();
                buttons[i].selectedImage = UI("Selected", familys[i]).gameObject;
            }
            view.gameObject.AddComponent<AirplaneFamilyScrollManager>().familys = familys;
        });
        StandInHost.LoadScene("MenuScene");
    }

    void AssertSelected(int index)
    {
        for (int i = 0; i < 3; i++)
        {
            // Both the button's flag and its highlight image must match, and exactly one button is
            // selected.
            Assert.Equal(i == index, buttons[i].selected);
            Assert.Equal(i == index, buttons[i].selectedImage.activeSelf);
        }
    }

    // Snapped to family i: content offset by -500 i, plus half the content's size, less 1920.
    void AssertSnappedTo(int index) => Assert.Equal(1500 - 1920 - 500 * index, content.anchoredPosition.x, 3);

    [Fact]
    public void TheFirstFamilyStartsSelectedAndTheStripSnapsToIt()
    {
        LoadMenu();
        StandInHost.RunSeconds(1);

        AssertSelected(0);
        AssertSnappedTo(0);
        Assert.Empty(StandInHost.Exceptions);
    }

    // A family picked before the check keeps the selection; only the first pick snaps the strip.
    [Fact]
    public void AnEarlyPickKeepsItsSelectionAndOnlyTheFirstPickSnaps()
    {
        LoadMenu();
        // The pick comes two frames after loading, before the one-second run in which the check
        // happens.
        StandInHost.RunFrames(2);
        buttons[2].GetComponent<Button>().onClick.Invoke();
        StandInHost.RunSeconds(1);
        AssertSelected(2);
        AssertSnappedTo(2);

        buttons[1].GetComponent<Button>().onClick.Invoke();
        AssertSelected(1);
        // The strip stays at family 2's offset of −1420: the second pick selects without
        // scrolling.
        AssertSnappedTo(2);
    }
}
