/*
 * Clicking sets the button's image to onImage and Deselect sets it back to offImage; a click
 * changes nothing else, so other sort buttons are turned off only through their own Deselect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SortButton : MonoBehaviour, IPointerClickHandler
{
    public SortType type;
    public GPSMissionsManager manager;

    public Sprite onImage;
    public Sprite offImage;

    public Image myImage;

    public enum SortType
    {
        TimeAscending,
        TimeDescending,
        CashAscending,
        CashDescending
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        myImage.sprite = onImage;
    }

    public void Deselect()
    {
        myImage.sprite = offImage;
    }
}
