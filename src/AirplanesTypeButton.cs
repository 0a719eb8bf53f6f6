using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One aircraft of the type strip: a click selects its prefab for the flight and announces the aircraft.
/// </summary>
public class AirplanesTypeButton : MonoBehaviour
{
    public static Action<TGAircraftInfo> OnAircraftSelected;

    public TGAircraftInfo aircraftInfo;

    void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
            button.onClick.AddListener(Select);
    }

    public void Select()
    {
        // The flight scene loads the aircraft from this Resources path.
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/" + aircraftInfo.prefabName);
        if (OnAircraftSelected != null)
            OnAircraftSelected(aircraftInfo);
    }
}
