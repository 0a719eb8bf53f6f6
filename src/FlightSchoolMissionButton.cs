using UnityEngine;

/// <summary>
/// A flight-school mission button that can be shown as selected.
/// </summary>
public class FlightSchoolMissionButton : MonoBehaviour
{
    public GameObject selectedImage;
    [HideInInspector]
    public bool isSelected;

    public void SelectButtonFunction(bool select)
    {
        isSelected = select;
        if (selectedImage != null)
            selectedImage.SetActive(select);
    }
}
