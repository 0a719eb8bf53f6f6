/*
 * Scrolls a family list so that the family whose RectTransform name equals the selected menu
 * bundle comes into view. Start subscribes to TGMenuItemButton.onMenuItemSelected. Half a second
 * later it makes sure some child button is selected, marking the first one if none is. The handler
 * unsubscribes on its first call, so only the first selection event received moves the list.
 */
using UnityEngine;

public class AirplaneFamilyScrollManager : MonoBehaviour
{
    public RectTransform[] familys;

    private void Start()
    {
        TGMenuItemButton.onMenuItemSelected += OnMenuItemSelected;

        Invoke("CheckFirstSelected", 0.5f);
    }

    private void OnDestroy()
    {
        TGMenuItemButton.onMenuItemSelected -= OnMenuItemSelected;
    }

    private void CheckFirstSelected()
    {
        TGMenuItemButton[] Buttons = GetComponentsInChildren<TGMenuItemButton>();
        // Defaults to the first child button, so at least one TGMenuItemButton child must exist or
        // indexing throws.
        TGMenuItemButton selectedButton = Buttons[0];
        bool foundSelected = false;
        foreach(TGMenuItemButton b in Buttons)
        {
            if(b.selected == true)
            {
                selectedButton = b;
                foundSelected = true;
                break;
            }
        }

        if(foundSelected == false)
            selectedButton.selected = true;
    }

    private void OnMenuItemSelected(string bundle)
    {
        // Removed before acting, so later selections no longer snap the list.
        TGMenuItemButton.onMenuItemSelected -= OnMenuItemSelected;

        for (int i = 0; i < familys.Length; i++)
        {
            if(familys[i].name == bundle)
            {
                SnapTo(familys[i]);
            }
        }
    }

    public void SnapTo(RectTransform target)
    {
        // Forces a canvas layout pass so the positions read below are current.
        Canvas.ForceUpdateCanvases();

        // Expects target to be a child of the content, with the ScrollRect three levels above
        // target.
        UnityEngine.UI.ScrollRect scroll_rect = target.parent.parent.parent.GetComponent<UnityEngine.UI.ScrollRect>();
        RectTransform content = target.parent.GetComponent<RectTransform>();
        Vector2 off = scroll_rect.transform.InverseTransformPoint(content.position) - scroll_rect.transform.InverseTransformPoint(target.position);

        // Moves content horizontally by target's offset from the content origin, plus half the
        // length of the content's sizeDelta, minus 1920; the vertical position is kept.
        content.anchoredPosition = new Vector2(off.x + content.sizeDelta.magnitude / 2 - 1920.0f, content.anchoredPosition.y);
    }
}
