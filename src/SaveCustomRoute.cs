/*
 * Builds, saves, overwrites and deletes player-made flight missions from the route the player has
 * laid out as child entries of the GPS screen's route list. Initialize collects the mission list,
 * scroll list, route list and message box from other scene objects, and the other methods use the
 * references it fills. The save button switches from preview into edit mode; once editing, a click
 * validates the route and then either saves a new mission or asks the message box whether to
 * overwrite the selected custom one. AddCustomMissionAsNewMission turns the route into a
 * FlightMission, picking runways by heading and summing real and in-game distances, and each
 * change ends with WriteCustomMissionsToFile rewriting the custom mission file from the in-memory
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;
using System.Collections.Generic;
using JetBrains.Annotations;
using TMPro;
using System.IO;

public class SaveCustomRoute : MonoBehaviour
{
    /// <summary>
    /// Owner of the missions list and the custom mission file name; new and overwritten missions
    /// are placed in its list.
    /// </summary>
    private FlightMissionManager manager;
    private GPSMissionsManager missionsManager;
    /// <summary>
    /// Its children, in sibling order, are the route: the first child is the departure and the last
    /// the destination.
    /// </summary>
    private RectTransform routePartsParent;
    private MessageBox messageBox;

    /// <summary>
    /// Starts as Preview; SaveCustomRouteClick reads it but nothing in this class changes it.
    /// </summary>
    [HideInInspector] public States state = States.Preview;

    public TextMeshProUGUI buttonText;

    private FlightMissionScrollManager scrollManager;
    /// <summary>
    /// Set only after every reference was found, so a failed Initialize is tried again on the next
    /// call.
    /// </summary>
    private bool initialized;

    public enum States
    {
        Preview,
        Editing
    }

    private void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        if (!initialized)
        {
            // With no ButtonBackScript in the scene yet, returns with initialized still false and
            // all references null.
            if (FindObjectOfType<ButtonBackScript>() == null)
                return;

            manager = FindObjectOfType<ButtonBackScript>().flightMissionManager;
            scrollManager = FindObjectOfType<ButtonBackScript>().flightMissionScrollManager;
            missionsManager = FindObjectOfType<GPSMissionsManager>();
            routePartsParent = missionsManager.routesContent;
            messageBox = missionsManager.messageBox;

            initialized = true;

            messageBox.saveButton = this;
        }
    }

    /// <summary>
    /// Checks, in this order, that the route has at least two entries, that the first and the last
    /// are AirportHard, AirportNonHard or Heliport fixes, and that they differ; each failure shows
    /// its own message and returns false, so only the first problem is reported.
    /// </summary>
    private bool ValidateCurrentMission()
    {
        if (routePartsParent.childCount < 2)
        {
            messageBox.ShowMessage(MessageBox.MessageType.TwoAirports);
            return false;
        }

        RoutePartInfo routePartFirst = routePartsParent.GetChild(0).GetComponent<RoutePartInfo>();
        if (routePartFirst.fixInfo.type != FixTypes.AirportHard && routePartFirst.fixInfo.type != FixTypes.AirportNonHard && routePartFirst.fixInfo.type != FixTypes.Heliport)
        {
            messageBox.ShowMessage(MessageBox.MessageType.FirstAirport);
            return false;
        }

        RoutePartInfo routePartLast = routePartsParent.GetChild(routePartsParent.childCount - 1).GetComponent<RoutePartInfo>();

        if (routePartLast.fixInfo.type != FixTypes.AirportHard && routePartLast.fixInfo.type != FixTypes.AirportNonHard && routePartLast.fixInfo.type != FixTypes.Heliport)
        {
            messageBox.ShowMessage(MessageBox.MessageType.LastAirport);
            return false;
        }

        // Airports are compared by descriptiveName, not by code, so two fixes sharing a name count
        // as the same airport.
        if (routePartFirst.fixInfo.descriptiveName == routePartLast.fixInfo.descriptiveName)
        {
            messageBox.ShowMessage(MessageBox.MessageType.DifferentAirport);
            return false;
        }

        return true;
    }

    /// <summary>
    /// In Preview this only switches the GPS screen into edit mode; saving happens on a later click
    /// once state is Editing.
    /// </summary>
    public void SaveCustomRouteClick()
    {
        if (state == States.Editing)
        {
            if (ValidateCurrentMission())
            {
                // Overwrite is offered only when a custom mission is selected; with a built-in
                // mission or none selected, the route is saved as new.
                if (missionsManager.selectedMission != null && missionsManager.selectedMission.MISSION_TYPE == FlightMission.MissionTypes.Custom)
                {
                    messageBox.ShowMessage(MessageBox.MessageType.SaveNewOrOverwrite);
                }
                else
                    SaveCurrentAsNewMission();
            }
        }
        else
            missionsManager.SetEditMode(true);
    }

    public void SaveCurrentAsNewMission()
    {
        // New missions go to the front of the list, so they are also written first in the file.
        FlightMission mission = AddCustomMissionAsNewMission();
        manager.missions.Insert(0, mission);

        WriteCustomMissionsToFile();

        messageBox.ShowRouteSavedMessage("ROUTE " + mission.FLIGHT_NUMBER);
    }

    public void OverwriteCustomMission()
    {
        FlightMission mission = AddCustomMissionAsNewMission();
        // Only the old FLIGHT_NUMBER is carried over; MISSION_INDEX keeps the new highest value,
        // and the entry is replaced in place so the list order does not change.
        mission.FLIGHT_NUMBER = manager.missions[(manager.missions.IndexOf(missionsManager.selectedMission))].FLIGHT_NUMBER;
        manager.missions[(manager.missions.IndexOf(missionsManager.selectedMission))] = mission;
        missionsManager.selectedMission = mission;
        PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_NUMBER", mission.FLIGHT_NUMBER); // the number kept: the one stored above names no mission

        WriteCustomMissionsToFile();
        messageBox.ShowRouteSavedMessage("ROUTE " + mission.FLIGHT_NUMBER);
    }

    /// <summary>
    /// The next MISSION_INDEX and FLIGHT_NUMBER are one more than the largest found across all
    /// missions, built-in ones included; e.g. flight numbers "12", "7" and "30" give "31".
    /// int.Parse throws a FormatException if any FLIGHT_NUMBER is not a whole number.
    /// </summary>
    public FlightMission AddCustomMissionAsNewMission()
    {
        FlightMission mission = new FlightMission();

        int maxIndex = int.MinValue;
        int maxFlightNumber = int.MinValue;

        int flightNumber;
        for (int i = 0; i < manager.missions.Count; i++)
        {
            if (manager.missions[i].MISSION_INDEX > maxIndex)
                maxIndex = manager.missions[i].MISSION_INDEX;

            flightNumber = int.Parse(manager.missions[i].FLIGHT_NUMBER);
            if (flightNumber > maxFlightNumber)
                maxFlightNumber = flightNumber;
        }

        maxIndex += 1;
        maxFlightNumber += 1;

        mission.MISSION_INDEX = maxIndex;

        // Helicopter routes get their own bundle name, and GetThresholdToTakeOff returns "Helipad"
        // for them.
        if (missionsManager.helicopterSelected)
            mission.BUNDLE = "customplayermissionhelicopter";
        else
            mission.BUNDLE = "customplayermission";
        
        mission.FLIGHT_NUMBER = maxFlightNumber.ToString();

        // The scroll list is told to reuse the last selected mission, and the new flight number is
        // stored as that selection before the route is read, so it is saved even when the method
        // returns null below.
        scrollManager.useLastSelectedMissionToggle = true;
        PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_NUMBER", mission.FLIGHT_NUMBER);
        PlayerPrefs.Save();
        
        List<RoutePartInfo> routeParts = new List<RoutePartInfo>();
        for (int i = 0; i < routePartsParent.childCount; i++)
        {
            routeParts.Add(routePartsParent.GetChild(i).GetComponent<RoutePartInfo>());
        }

        // Fewer than two route entries give null; SaveCustomRouteClick rejects this case through
        // ValidateCurrentMission before saving.
        if (routeParts.Count < 2)
            return null;

        mission.CITY = routeParts[0].city;
        mission.FROM_NAME = routeParts[0].fixInfo.descriptiveName;
        mission.FROM_ICAO = routeParts[0].fixInfo.name;
        // The take-off runway comes from the bearing from the departure toward the second route
        // point, the landing runway from the second-to-last point toward the destination; the code
        // is trimmed before the runway lookup and before building the object name "Runway_" + code
        // + "_" + runway + "_Threshold".
        mission.FROM_RUNWAY_NUMBER = GetThresholdToTakeOff(routeParts[0].fixInfo.latitude, routeParts[0].fixInfo.longitude, routeParts[1].fixInfo.latitude, routeParts[1].fixInfo.longitude, routeParts[0].fixInfo.name.Trim());
        mission.FROM_RUNWAY_OBJECT = "Runway_" + routeParts[0].fixInfo.name.Trim() + "_" + mission.FROM_RUNWAY_NUMBER + "_Threshold";

        mission.TO_NAME = routeParts[routeParts.Count - 1].fixInfo.descriptiveName;
        mission.TO_ICAO = routeParts[routeParts.Count - 1].fixInfo.name;
        mission.TO_RUNWAY_NUMBER = GetThresholdToLand(routeParts[routeParts.Count - 1].fixInfo.latitude, routeParts[routeParts.Count - 1].fixInfo.longitude, routeParts[routeParts.Count - 2].fixInfo.latitude, routeParts[routeParts.Count - 2].fixInfo.longitude, routeParts[routeParts.Count - 1].fixInfo.name.Trim());
        mission.TO_RUNWAY_OBJECT = "Runway_" + routeParts[routeParts.Count - 1].fixInfo.name.Trim() + "_" + mission.TO_RUNWAY_NUMBER + "_Threshold";

        string routeString = String.Empty;
        float realDistance = 0f;
        float gameDistance = 0f;

        for (int i = 0; i < routeParts.Count; i++)
        {
            //Game Distance
            if (i > 0)
            {
                // A point at the same coordinates as the one before adds no distance and, because
                // continue skips the append at the bottom of the loop, is also left out of
                // routeString.
                if (routeParts[i].fixInfo.latitude == routeParts[i - 1].fixInfo.latitude && routeParts[i].fixInfo.longitude == routeParts[i - 1].fixInfo.longitude)
                    continue;

                // realDistance sums the straight legs between consecutive points whatever their
                // cities.
                realDistance += TGGameManager.DistanceTo(routeParts[i].fixInfo.latitude, routeParts[i].fixInfo.longitude, routeParts[i - 1].fixInfo.latitude, routeParts[i - 1].fixInfo.longitude, 'K');

                // Within one city the whole leg counts toward gameDistance.
                if (routeParts[i - 1].city == routeParts[i].city)
                    gameDistance += TGGameManager.DistanceTo(routeParts[i].fixInfo.latitude, routeParts[i].fixInfo.longitude, routeParts[i - 1].fixInfo.latitude, routeParts[i - 1].fixInfo.longitude, 'K');
                else
                {
                    Vector3 exitPoint;
                    Vector3 entryPoint;

                    // Between cities only the parts inside each city's box count: exitPoint is
                    // where the leg leaves the previous city's box, and the stretch between boxes
                    // is left out. Points are flattened to x = longitude and z = latitude to match
                    // the box edges in degrees. The && chain stops at the first edge crossed,
                    // leaving that crossing in exitPoint; the error is logged only when none of
                    // the four edges is crossed.
                    if (!TGMath.CheckSegmentsCrossnew(new Vector3(routeParts[i - 1].fixInfo.longitude, 0f, routeParts[i - 1].fixInfo.latitude), new Vector3(routeParts[i].fixInfo.longitude, 0f, routeParts[i].fixInfo.latitude), 
                        new Vector3(TGGameManager.cityPositions[routeParts[i - 1].city].rightDegrees, 0f, TGGameManager.cityPositions[routeParts[i - 1].city].topDegrees), new Vector3(TGGameManager.cityPositions[routeParts[i - 1].city].rightDegrees, 0f, TGGameManager.cityPositions[routeParts[i - 1].city].bottomDegrees), 
                        out exitPoint, 0.1f)
                    && !TGMath.CheckSegmentsCrossnew(new Vector3(routeParts[i - 1].fixInfo.longitude, 0f, routeParts[i - 1].fixInfo.latitude), new Vector3(routeParts[i].fixInfo.longitude, 0f, routeParts[i].fixInfo.latitude), 
                        new Vector3(TGGameManager.cityPositions[routeParts[i - 1].city].leftDegrees, 0f, TGGameManager.cityPositions[routeParts[i - 1].city].topDegrees), new Vector3(TGGameManager.cityPositions[routeParts[i - 1].city].rightDegrees, 0f, TGGameManager.cityPositions[routeParts[i - 1].city].topDegrees), 
                        out exitPoint, 0.1f)
                    && !TGMath.CheckSegmentsCrossnew(new Vector3(routeParts[i - 1].fixInfo.longitude, 0f, routeParts[i - 1].fixInfo.latitude), new Vector3(routeParts[i].fixInfo.longitude, 0f, routeParts[i].fixInfo.latitude), 
                        new Vector3(TGGameManager.cityPositions[routeParts[i - 1].city].leftDegrees, 0f, TGGameManager.cityPositions[routeParts[i - 1].city].bottomDegrees), new Vector3(TGGameManager.cityPositions[routeParts[i - 1].city].leftDegrees, 0f, TGGameManager.cityPositions[routeParts[i - 1].city].topDegrees), 
                        out exitPoint, 0.1f)
                    && !TGMath.CheckSegmentsCrossnew(new Vector3(routeParts[i - 1].fixInfo.longitude, 0f, routeParts[i - 1].fixInfo.latitude), new Vector3(routeParts[i].fixInfo.longitude, 0f, routeParts[i].fixInfo.latitude), 
                        new Vector3(TGGameManager.cityPositions[routeParts[i - 1].city].leftDegrees, 0f, TGGameManager.cityPositions[routeParts[i - 1].city].bottomDegrees), new Vector3(TGGameManager.cityPositions[routeParts[i - 1].city].rightDegrees, 0f, TGGameManager.cityPositions[routeParts[i - 1].city].bottomDegrees), 
                        out exitPoint, 0.1f))
                    {
                        Debug.LogError("Não cruzou");
                    }

                    // Same test on the current city's box, run from the current point back toward
                    // the previous one, so entryPoint lies on that city's edge.
                    if (!TGMath.CheckSegmentsCrossnew(new Vector3(routeParts[i].fixInfo.longitude, 0f, routeParts[i].fixInfo.latitude), new Vector3(routeParts[i - 1].fixInfo.longitude, 0f, routeParts[i - 1].fixInfo.latitude), 
                        new Vector3(TGGameManager.cityPositions[routeParts[i].city].leftDegrees, 0f, TGGameManager.cityPositions[routeParts[i].city].topDegrees), new Vector3(TGGameManager.cityPositions[routeParts[i].city].leftDegrees, 0f, TGGameManager.cityPositions[routeParts[i].city].bottomDegrees), 
                        out entryPoint, 0.1f)
                    && !TGMath.CheckSegmentsCrossnew(new Vector3(routeParts[i].fixInfo.longitude, 0f, routeParts[i].fixInfo.latitude), new Vector3(routeParts[i - 1].fixInfo.longitude, 0f, routeParts[i - 1].fixInfo.latitude), 
                        new Vector3(TGGameManager.cityPositions[routeParts[i].city].leftDegrees, 0f, TGGameManager.cityPositions[routeParts[i].city].bottomDegrees), new Vector3(TGGameManager.cityPositions[routeParts[i].city].rightDegrees, 0f, TGGameManager.cityPositions[routeParts[i].city].bottomDegrees), 
                        out entryPoint, 0.1f)
                    && !TGMath.CheckSegmentsCrossnew(new Vector3(routeParts[i].fixInfo.longitude, 0f, routeParts[i].fixInfo.latitude), new Vector3(routeParts[i - 1].fixInfo.longitude, 0f, routeParts[i - 1].fixInfo.latitude), 
                        new Vector3(TGGameManager.cityPositions[routeParts[i].city].rightDegrees, 0f, TGGameManager.cityPositions[routeParts[i].city].topDegrees), new Vector3(TGGameManager.cityPositions[routeParts[i].city].leftDegrees, 0f, TGGameManager.cityPositions[routeParts[i].city].topDegrees), 
                        out entryPoint, 0.1f)
                    && !TGMath.CheckSegmentsCrossnew(new Vector3(routeParts[i].fixInfo.longitude, 0f, routeParts[i].fixInfo.latitude), new Vector3(routeParts[i - 1].fixInfo.longitude, 0f, routeParts[i - 1].fixInfo.latitude), 
                        new Vector3(TGGameManager.cityPositions[routeParts[i].city].rightDegrees, 0f, TGGameManager.cityPositions[routeParts[i].city].bottomDegrees), new Vector3(TGGameManager.cityPositions[routeParts[i].city].rightDegrees, 0f, TGGameManager.cityPositions[routeParts[i].city].topDegrees), 
                        out entryPoint, 0.1f))
                    {
                        Debug.LogError("Não cruzou");
                    }

                    // The two partial legs are added only when both crossings are non-zero
                    // vectors.
                    if (exitPoint != Vector3.zero && entryPoint != Vector3.zero)
                    {
                        gameDistance += TGGameManager.DistanceTo(routeParts[i - 1].fixInfo.latitude, routeParts[i - 1].fixInfo.longitude, exitPoint.z, exitPoint.x, 'K');
                        gameDistance += TGGameManager.DistanceTo(routeParts[i].fixInfo.latitude, routeParts[i].fixInfo.longitude, entryPoint.z, entryPoint.x, 'K');
                    }
                }   
            }

            // Each entry becomes "city|marker#": -1 for the departure, -2 for the destination, and
            // the fix object's sibling index for points between; e.g. three points give
            // "A|-1#A|4#B|-2#".
            if (i == 0)
                routeString += routeParts[i].city + "|-1#";
            else if (i == routeParts.Count - 1)
                routeString += routeParts[i].city + "|-2#";
            else
                routeString += routeParts[i].city + "|" + routeParts[i].fixGameObject.GetComponent<RectTransform>().GetSiblingIndex() + "#";
        }

        mission.REAL_DISTANCE = realDistance.ToString();
        mission.GAME_DISTANCE = (gameDistance * 1000f).ToString(CultureInfo.InvariantCulture); // in metres, as FlightMission reads it

        mission.FLIGHT_HOUR = "10:00";
        mission.routestring = routeString;
        // Its points, as FlightMissionManager reads them back, for the preview and the flight.
        mission.points = new FlightMission("FROM_ICAO=" + mission.FROM_ICAO + "\nTO_ICAO=" + mission.TO_ICAO + "\nMISSION_ROUTE=" + routeString, FlightMission.MissionTypes.Custom).points;
        mission.MISSION_TYPE = FlightMission.MissionTypes.Custom;

        return mission;
    }

    /// <summary>
    /// Picks the runway whose heading, runway number times 10 degrees, is the smallest turn
    /// from the bearing toward the next point; helicopters always get Helipad.
    /// </summary>
    public string GetThresholdToTakeOff(float airportLatitude, float airportLongitude, float nextPointLatitude, float nextPointLongitude, string icao)
    {
        if (missionsManager.helicopterSelected)
            return "Helipad";

        // An airport code missing from airportInfos logs an error and yields "Any" instead of a
        // runway.
        if (!missionsManager.airportInfos.ContainsKey(icao))
        {
            Debug.LogError("Erro " + icao + " não encontrado.");
            return "Any";
        }

        float magVar = 0f;

        // Treats latitude and longitude as flat axes and turns atan2 into a compass bearing
        // clockwise from north: due north gives 90 - 90 = 0, due east 90 - 0 = 90, and due west 90
        // - 180 = -90, which the next step wraps to 270.
        float bearing = 90 + Mathf.Atan2(nextPointLatitude - airportLatitude, nextPointLongitude - airportLongitude) * (180 / Mathf.PI * -1);
        if (bearing < 0)
            bearing += 360;

        bearing += magVar;

        float smallestDelta = float.MaxValue;

        GPSAirportInfo airportInfo = missionsManager.airportInfos[icao];
        GPSRunwayInfo runwayToGo = null;

        for (int i = 0; i < airportInfo.runways.Count; i++)
        {
            // DeltaAngle gives -180..180; its size is the turn either way from the bearing,
            // 0..180.
            float delta = Mathf.DeltaAngle(bearing, airportInfo.runways[i].Number * 10f);
            if (delta < 0)
                delta = -delta;

            // With <=, a later runway with the same delta replaces the earlier choice, except that
            // between two runways with the same Number the one nearer the next point is kept.
            // Example: a bearing of 100 with runways 9 and 27 gives deltas 10 and 170, so runway 9
            // wins.
            if (delta <= smallestDelta)
            {
                if (runwayToGo != null)
                {
                    if (runwayToGo.Number == airportInfo.runways[i].Number)
                    {
                        float d1 = TGGameManager.DistanceTo(runwayToGo.Latitude, runwayToGo.Longitude, nextPointLatitude, nextPointLongitude, 'K');

                        float d2 = TGGameManager.DistanceTo(airportInfo.runways[i].Latitude, airportInfo.runways[i].Longitude, nextPointLatitude, nextPointLongitude, 'K');

                        if (d2 < d1)
                            runwayToGo = airportInfo.runways[i];
                    }
                    else
                        runwayToGo = airportInfo.runways[i];
                }
                else
                    runwayToGo = airportInfo.runways[i];

                smallestDelta = delta;
            }
        }

        return runwayToGo.FullNumber;
    }

    /// <summary>
    /// Swaps the points so the bearing runs from the previous point toward the airport, the
    /// direction of the landing; the distance tie-break then compares runway positions with the
    /// airport position.
    /// </summary>
    public string GetThresholdToLand(float airportLatitude, float airportLongitude, float prevPointLatitude, float prevPointLongitude, string icao)
    {
        return GetThresholdToTakeOff(prevPointLatitude, prevPointLongitude, airportLatitude, airportLongitude, icao);
    }

    /// <summary>
    /// Rewrites the whole file from the in-memory list, keeping only Custom missions in list order;
    /// each is a "--- MISSION ---" block of KEY=value lines ending in a blank line, and the in-game
    /// distance goes out under the key CALCULATED_DISTANCE.
    /// </summary>
    public void WriteCustomMissionsToFile()
    {
        StreamWriter fileWriter = new StreamWriter(manager.customMissionFileName);

        for (int i = 0; i < manager.missions.Count; i++)
        {
            if (manager.missions[i].MISSION_TYPE == FlightMission.MissionTypes.Custom)
            {
                fileWriter.WriteLine("--- MISSION ---");
                fileWriter.WriteLine("INDEX=" + manager.missions[i].MISSION_INDEX);
                fileWriter.WriteLine("BUNDLE=" + manager.missions[i].BUNDLE.Trim());
                fileWriter.WriteLine("FLIGHT_NUMBER=" + manager.missions[i].FLIGHT_NUMBER.Trim());
                fileWriter.WriteLine("CITY=" + manager.missions[i].CITY.Trim());
                fileWriter.WriteLine("FROM_NAME=" + manager.missions[i].FROM_NAME.Trim());
                fileWriter.WriteLine("FROM_ICAO=" + manager.missions[i].FROM_ICAO.Trim());
                fileWriter.WriteLine("FROM_RUNWAY_NUMBER=" + manager.missions[i].FROM_RUNWAY_NUMBER.Trim());
                fileWriter.WriteLine("FROM_RUNWAY_OBJECT=" + manager.missions[i].FROM_RUNWAY_OBJECT.Trim());
                fileWriter.WriteLine("TO_NAME=" + manager.missions[i].TO_NAME.Trim());
                fileWriter.WriteLine("TO_ICAO=" + manager.missions[i].TO_ICAO.Trim());
                fileWriter.WriteLine("TO_RUNWAY_NUMBER=" + manager.missions[i].TO_RUNWAY_NUMBER.Trim());
                fileWriter.WriteLine("TO_RUNWAY_OBJECT=" + manager.missions[i].TO_RUNWAY_OBJECT.Trim());
                // A routestring that already starts with the key is written as is, so the key
                // never appears twice.
                if (manager.missions[i].routestring.StartsWith("MISSION_ROUTE="))
                    fileWriter.WriteLine(manager.missions[i].routestring.Trim());
                else
                    fileWriter.WriteLine("MISSION_ROUTE=" + manager.missions[i].routestring.Trim());
                fileWriter.WriteLine("REAL_DISTANCE=" + manager.missions[i].REAL_DISTANCE.Trim());
                fileWriter.WriteLine("CALCULATED_DISTANCE=" + manager.missions[i].GAME_DISTANCE.Trim());
                fileWriter.WriteLine("FLIGHT_HOUR=" + manager.missions[i].FLIGHT_HOUR.Trim());
                fileWriter.WriteLine(string.Empty);
            }
        }

        fileWriter.Flush();
        fileWriter.Close();
    }

    /// <summary>
    /// messageBox is set only by Initialize, so this makes sure it exists before the confirmation
    /// is shown.
    /// </summary>
    public void AskDeleteMission()
    {
        if (!initialized)
            Initialize();

        messageBox.ShowMessage(MessageBox.MessageType.ConfirmDelete);
    }

    /// <summary>
    /// Removes the selected mission, clears the selection and rewrites the file; the deleted
    /// message shows even when nothing was selected.
    /// </summary>
    public void DeleteMission()
    {
        if (missionsManager.selectedMission != null)
        {
            manager.missions.Remove(missionsManager.selectedMission);
            missionsManager.selectedMission = null;
            WriteCustomMissionsToFile();
        }

        messageBox.ShowMessage(MessageBox.MessageType.MissionDeleted);
    }
}
