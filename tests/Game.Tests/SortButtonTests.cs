/*
 * Checks that a SortButton shows its on sprite after a pointer click and its off sprite after
 * Deselect. Another button in the same scene keeps its off sprite throughout.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SortButtonTests : SceneTest
{
    [Fact]
    public void AClickedSortButtonShowsItsOnImageUntilDeselected()
    {
        // Two distinct sprites, compared by reference in the asserts.
        Sprite on = new Sprite { name = "on" }, off = new Sprite { name = "off" };
        StandInHost.RegisterScene("Sort", () =>
        {
            foreach (SortButton.SortType t in new[] { SortButton.SortType.TimeAscending, SortButton.SortType.CashAscending })
            {
                SortButton b = new GameObject(t.ToString(), typeof(RectTransform)).AddComponent<SortButton>();
                (b.type, b.onImage, b.offImage, b.myImage) = (t, on, off, b.gameObject.AddComponent<Image>());
                b.myImage.sprite = off;
            }
        });
        StandInHost.LoadScene("Sort");
        StandInHost.RunFrames(1);
        // Ordered by type so the indices are the same on every run.
        SortButton[] buttons = Object.FindObjectsOfType<SortButton>().OrderBy(b => b.type).ToArray();

        // Calls the handler as the event system would deliver a click.
        buttons[0].OnPointerClick(new PointerEventData()); // the event system's click
        Assert.Equal(new[] { on, off }, buttons.Select(b => b.myImage.sprite));
        buttons[0].Deselect();
        Assert.Equal(new[] { off, off }, buttons.Select(b => b.myImage.sprite));
    }
}
