using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The GPS screen. fixesParent holds one child per city, named after the city ("lasvegas"), whose
/// children are that city's FixInfo fixes; the open city is the first child and the only one shown.
/// routesContent holds the route parts in route order. In edit mode a click on a fix adds it.
/// </summary>
public class GPSMissionsManager : MonoBehaviour
{
    public Transform fixesParent;
    public RectTransform routesContent;
    public GameObject routePartPrefab;
    public GameObject customRoutePanel;
    public GameObject deleteRouteButton;
    public SaveCustomRoute saveRouteButton;
    public MessageBox messageBox;
    public Vector2 airportIconSize = new Vector2(24f, 24f);

    // Runways of each airport by ICAO, from the airport fixes.
    public Dictionary<string, GPSAirportInfo> airportInfos = new Dictionary<string, GPSAirportInfo>();

    [HideInInspector]
    public Vector2 newAirportSizeDelta;
    [HideInInspector]
    public FlightMission selectedMission;
    [HideInInspector]
    public bool helicopterSelected;
    [HideInInspector]
    public bool editMode;

    bool customRouteVisible;
    bool initialized;

    public bool CustomRouteVisible
    {
        get { return customRouteVisible; }
        set
        {
            customRouteVisible = value;
            if (customRoutePanel != null)
                customRoutePanel.SetActive(value);
            if (!value)
                SetEditMode(false);
        }
    }

    /// <summary>
    /// inMenu is false in the game scene. Clears the route and leaves edit mode.
    /// </summary>
    public void Initialize(bool inMenu)
    {
        if (!initialized)
        {
            initialized = true;
            foreach (FixInfo fix in fixesParent.GetComponentsInChildren<FixInfo>(true))
            {
                Button button = fix.GetComponent<Button>();
                FixInfo clicked = fix;
                if (button != null)
                    button.onClick.AddListener(() => { if (editMode) AddRoutePart(clicked); });
                if (fix.runways.Count > 0)
                    airportInfos[fix.name.Trim()] = new GPSAirportInfo { runways = fix.runways };
            }
            Button delete = deleteRouteButton != null ? deleteRouteButton.GetComponent<Button>() : null;
            if (delete != null)
                delete.onClick.AddListener(ClearRoute);
        }

        newAirportSizeDelta = airportIconSize;
        // Routes between cities measure against the city boxes, which the flight scene fills;
        // the menu's GPS may come first.
        if (TGGameManager.cityPositions == null)
            TGGameManager.InitializeCityPositions();
        SetEditMode(false);
        ClearRoute();
    }

    public void OpenCity(string city)
    {
        Transform group = CityFixes(city);
        for (int i = 0; i < fixesParent.childCount; i++)
            fixesParent.GetChild(i).gameObject.SetActive(fixesParent.GetChild(i) == group);
        if (group != null)
            group.SetAsFirstSibling();

        // A preview shows the selected mission's route; a route being made is kept.
        if (!customRouteVisible && !editMode)
            UpdateRoute();
    }

    public void SetEditMode(bool edit)
    {
        editMode = edit;
        SaveCustomRoute save = saveRouteButton != null ? saveRouteButton : FindObjectOfType<SaveCustomRoute>();
        if (save == null)
            return;
        save.state = edit ? SaveCustomRoute.States.Editing : SaveCustomRoute.States.Preview;
        if (save.buttonText != null)
            save.buttonText.text = edit ? "SAVE ROUTE" : "EDIT ROUTE";
    }

    public void ShowHideDeleteRouteButton(bool show)
    {
        if (deleteRouteButton != null)
            deleteRouteButton.SetActive(show);
    }

    /// <summary>
    /// Rebuilds the route parts from the selected mission's points: departure and arrival by ICAO,
    /// waypoints by their index in the city's fixes, old "name|type:lat:lon" points by name.
    /// </summary>
    public void UpdateRoute()
    {
        ClearRoute();
        if (selectedMission == null || selectedMission.points == null)
            return;

        foreach (FlightMissionPoint point in selectedMission.points)
        {
            Transform group = CityFixes(point.city);
            FixInfo fix = null;
            if (group == null)
                fix = FindFix(CityFixes(selectedMission.CITY), point.city);
            else if (point.index < 0)
                fix = FindFix(group, point.name);
            else if (point.index < group.childCount)
                fix = group.GetChild(point.index).GetComponent<FixInfo>();

            if (fix != null)
                AddRoutePart(fix);
        }
    }

    public void AddRoutePart(FixInfo fix)
    {
        GameObject part;
        if (routePartPrefab != null)
        {
            part = Instantiate(routePartPrefab, routesContent, false);
        }
        else
        {
            part = new GameObject();
            part.AddComponent<RectTransform>();
            part.transform.SetParent(routesContent, false);
        }
        part.name = fix.name;

        RoutePartInfo info = part.GetComponent<RoutePartInfo>();
        if (info == null)
            info = part.AddComponent<RoutePartInfo>();
        info.fixInfo = fix;
        info.fixGameObject = fix.gameObject;
        // The city's key ("saintmartin"), as TGGameManager.cityPositions names it.
        info.city = Key(fix.transform.parent.name);

        TextMeshProUGUI label = part.GetComponentInChildren<TextMeshProUGUI>();
        if (label != null)
            label.text = fix.name;
    }

    public void ClearRoute()
    {
        for (int i = routesContent.childCount - 1; i >= 0; i--)
            DestroyImmediate(routesContent.GetChild(i).gameObject);
    }

    /// <summary>
    /// In the game scene the selected flight's city is open with its route; airport icons are
    /// TGGameManager.airportIconScaleMultiplier times larger.
    /// </summary>
    public void SetToGameSceneModeBefore()
    {
        CustomRouteVisible = false;
        selectedMission = TGGameManager.selectedMission;
        if (selectedMission != null)
            OpenCity(selectedMission.CITY);
        if (TGGameManager.airportIconScaleMultiplier > 0f)
            newAirportSizeDelta = airportIconSize * TGGameManager.airportIconScaleMultiplier;
    }

    public void SetToGameSceneModeAfter()
    {
        foreach (FixInfo fix in fixesParent.GetComponentsInChildren<FixInfo>(true))
        {
            RectTransform icon = fix.GetComponent<RectTransform>();
            if (fix.type != FixTypes.Waypoint && icon != null)
                icon.sizeDelta = newAirportSizeDelta;
        }
    }

    Transform CityFixes(string city)
    {
        for (int i = 0; i < fixesParent.childCount; i++)
        {
            if (city != null && Key(fixesParent.GetChild(i).name) == Key(city))
                return fixesParent.GetChild(i);
        }
        return null;
    }

    static string Key(string city)
    {
        return city.ToLower().Replace(" ", string.Empty);
    }

    static FixInfo FindFix(Transform group, string fixName)
    {
        if (group == null || fixName == null)
            return null;
        foreach (FixInfo fix in group.GetComponentsInChildren<FixInfo>(true))
        {
            if (fix.name.Trim() == fixName.Trim())
                return fix;
        }
        return null;
    }
}
