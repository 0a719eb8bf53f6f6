using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The player: sets the data folder, writes the city's world and the scenes (Scenes), launches the game from its boot
// scene and prints what it did. A first launch plays the tutorial; the player then launches again and meets the menu.
public static class Program
{
    static int failures;

    public static int Main(string[] args)
    {
        int d = Array.IndexOf(args, "--data");
        string data = d >= 0 && d + 1 < args.Length ? args[d + 1] : Directory.CreateTempSubdirectory("game-").FullName;
        string file = args.Where((a, i) => d < 0 || i < d || i > d + 1).FirstOrDefault() ?? Path.Combine(AppContext.BaseDirectory, "missions.txt");

        StandInHost.DataRoot = Directory.CreateDirectory(data).FullName;
        string missions = File.ReadAllText(file);
        Scenes.Setup(missions);
        Console.WriteLine("data folder: " + StandInHost.DataRoot);
        Console.WriteLine("missions file: " + file + " (" + Scenes.Missions(missions).Count + " missions)");

        if (Launch() == "TutorialScene")
        {
            Fly();
            Launch();
        }
        if (StandInHost.ActiveScene != "MenuScene")
            return 1;

        StandInHost.RunFrames(2);
        FlightMissionScrollManager list = Object.FindObjectOfType<FlightMissionScrollManager>();
        FlightMissionButton pick = null;
        foreach (TGMenuItemButton family in Object.FindObjectsOfType<TGMenuItemButton>())
        {
            family.GetComponent<Button>().onClick.Invoke();
            StandInHost.RunFrames(30);
            Console.WriteLine("family " + list.lastFamilySelected + ":");
            FlightMissionButton[] rows = list.content.GetComponentsInChildren<FlightMissionButton>();
            foreach (FlightMissionButton row in rows)
                Console.WriteLine("  " + (row.toggleButton.isOn ? "[x] " : "[ ] ") + row.FLIGHT_NUMBER.text + "  " + row.FROM_NAME.text
                    + "  ->  " + row.TO_NAME.text + "  " + row.CASH_REWARD.text + " / " + row.TIME_REWARD.text + (row.unlocked ? "" : "  (locked)"));
            pick = rows.LastOrDefault(r => r.unlocked);
        }
        if (pick == null)
            return 1;

        // The player taps the family's aircraft and the last unlocked mission of the list, then fly now.
        foreach (AirplanesTypeButton type in Object.FindObjectsOfType<AirplanesTypeButton>())
            if (type.aircraftInfo.family == list.lastFamilySelected)
                type.GetComponent<Button>().onClick.Invoke();
        pick.toggleButton.isOn = true;
        Console.WriteLine("selected: " + PlayerPrefs.GetString("SELECTED_MISSION_BUNDLE") + " flight " + PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER"));
        Object.FindObjectOfType<FlyNowPressed>().GetComponent<Button>().onClick.Invoke();
        Fly();
        return failures == 0 ? 0 : 1;
    }

    // A launch of the game: the prefs are read back from the data folder and the boot scene is loaded.
    static string Launch()
    {
        StandInHost.DataRoot = StandInHost.DataRoot;
        StandInHost.LoadScene("Boot");
        Console.WriteLine();
        Console.WriteLine("launch: the game loads " + StandInHost.ActiveScene);
        return StandInHost.ActiveScene;
    }

    // A few seconds of the flight scene under its sky's hour, the HUD's throttle lever pushed full, read as the HUD reads them.
    static void Fly()
    {
        StandInHost.RunFrames(1);
        int sky = Mathf.RoundToInt(TOD_Sky.Instance.Cycle.Hour * 60f);
        Console.WriteLine(StandInHost.ActiveScene + ": " + PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB") + " over "
            + TGGameManager.cityName + ", " + TGAircraftFacade.missionStartingAirport + " runway " + PlayerPrefs.GetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER")
            + " to " + TGAircraftFacade.missionEndingAirport + ", sky at " + sky / 60 + ":" + (sky % 60).ToString("00") + ", full throttle");
        Object.FindObjectOfType<HUDThrottle>().slider.value = 1f;
        for (int s = 3; s <= 30; s += 3)
        {
            Scenes.Run(3f);
            Console.WriteLine("  {0,3} s  speed {1,4} km/h  altitude {2,6:0.0} m  heading {3,3:0}", s, TGAircraftFacade.IAS,
                TGAircraftFacade.altimeterAltitude, TGAircraftFacade.aircraftTransform.eulerAngles.y);
        }
        TutorialConfigSet tutorial = Object.FindObjectOfType<TutorialConfigSet>();
        if (tutorial != null)
            Console.WriteLine("  tutorial shows " + string.Join(", ", tutorial.TutorialObjs.Where(o => o.activeSelf).Select(o => o.name)));
        foreach (string e in StandInHost.Exceptions.Select(e => e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim()).Distinct())
            Console.WriteLine("  script exception: " + e);
        failures += StandInHost.Exceptions.Count;
        StandInHost.Exceptions.Clear();
    }
}
