using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An aircraft family of the menu strip. Selecting it clears its siblings and announces its bundle
/// (the object's name unless bundle is set).
/// </summary>
public class TGMenuItemButton : MonoBehaviour
{
    public static Action<string> onMenuItemSelected;

    public string bundle;
    public GameObject selectedImage;

    bool isSelected;

    public bool selected
    {
        get { return isSelected; }
        set
        {
            Show(value);
            if (!value)
                return;

            Transform strip = transform.parent;
            for (int i = 0; strip != null && i < strip.childCount; i++)
            {
                TGMenuItemButton other = strip.GetChild(i).GetComponent<TGMenuItemButton>();
                if (other != null && other != this)
                    other.Show(false);
            }

            if (onMenuItemSelected != null)
                onMenuItemSelected(string.IsNullOrEmpty(bundle) ? name : bundle);
        }
    }

    void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
            button.onClick.AddListener(() => selected = true);
    }

    void Show(bool on)
    {
        isSelected = on;
        if (selectedImage != null)
            selectedImage.SetActive(on);
    }
}
