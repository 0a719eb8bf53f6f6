using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One livery toggle of an aircraft; its object name is the livery. Turning it on keeps the choice
/// for that aircraft and for the flight.
/// </summary>
[RequireComponent(typeof(Toggle))]
public class LiveryButton : MonoBehaviour
{
    public Image liveryImage;

    [HideInInspector]
    public string myAircraftName;
    [HideInInspector]
    public string myFamily;
    [HideInInspector]
    public int index;

    public void Initialize(int index)
    {
        this.index = index;
        Toggle toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(Toggled);
        if (toggle.isOn)
            Toggled(true);
    }

    void Toggled(bool on)
    {
        if (!on)
            return;

        PlayerPrefs.SetString("LAST_AIRPLANE_LIVERY_SELECTED_" + myAircraftName, name);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE", name);
        PlayerPrefs.Save();
    }
}
