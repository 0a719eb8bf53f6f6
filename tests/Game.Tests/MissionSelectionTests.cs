/*
 * Checks what choosing a mission in the menu list sets off. This covers the selection prefs and
 * sky time, which of the buy, hours and unlock controls show, and the selected row's expansion and
 * the list's scroll. It also covers the route preview with its back button, flying the selected
 * mission, and handing routes to an open flight school. Tests build the menu through MenuTest's
 * Menu and Family, some adding objects in the scene callback, then turn a row's toggle on and read
 * prefs, scroll-manager fields and active objects.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MissionSelectionTests : MenuTest
{
    // The menu's sky and weather panel, and the route preview (FlightMissionNewRoute).
    static void WeatherAndPreview(FlightMissionScrollManager l)
    {
        new GameObject("Sky").AddComponent<TOD_Sky>();
        new GameObject("Weather").AddComponent<HUDWeatherChange>();
        // This runs as Menu's scene callback after the menu is built, so the back button found
        // below is the menu's own. The preview uses its own RectTransform as its parent.
        FlightMissionNewRoute preview = new GameObject("NewRoute", typeof(RectTransform)).AddComponent<FlightMissionNewRoute>();
        preview.parent = preview.GetComponent<RectTransform>();
        preview.backButton = Object.FindObjectOfType<ButtonBackScript>();
        preview.loadingMessage = new GameObject("Loading");
    }

    [Fact]
    public void TappingAMissionSavesItSetsTheSkyOffersBuyAndExpandsTheRow()
    {
        // Flights 2 and 3 are unlocked through prefs, and flight 2 departs at 18:05, the time the
        // weather prefs and sky are checked against.
        Menu(Cezna(1) + Mission("cezna172", "2", "18:05") + Mission("cezna172", "3"), null, WeatherAndPreview,
            ("MISSION_UNLOCKED_cezna172_2", 1), ("MISSION_UNLOCKED_cezna172_3", 1));
        FlightMissionButton[] rows = Family("cezna172");
        rows[1].toggleButton.isOn = true;

        Assert.Equal(("2", "TFFG", "18:05"), (PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER"), PlayerPrefs.GetString("SELECTED_MISSION_TO_ICAO"),
            PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_HOUR")));
        Assert.EndsWith("TNCM|-1#TFFG|-2", PlayerPrefs.GetString("SELECTED_MISSION_ROUTE"));
        // 18:05 is written as hour 6 and minute 5 with the AMPM key at -1, while the sky takes the
        // 24-hour value 18 + 5/60 ≈ 18.0833.
        Assert.Equal((6, 5, -1), (PlayerPrefs.GetInt("WEATHER_TIME_HOUR"), PlayerPrefs.GetInt("WEATHER_TIME_MINUTE"), PlayerPrefs.GetInt("WEATHER_TIME_AMPM")));
        Assert.Equal(18f + 5f / 60f, TOD_Sky.Instance.Cycle.Hour, 4);
        Assert.Equal((true, false, false), (list.buyButton.gameObject.activeSelf, list.unlockMisionsButton.activeSelf, list.imageHoursToUnlock.activeSelf));
        Assert.Same(rows[1], list.flyNowButton.lastMissionSelected);

        // Ten frames let the rows settle. The selected row grows to 447.1 with its details and
        // play image, the others stay at 201, and the content scrolls to 205.5.
        StandInHost.RunFrames(10);
        Assert.Equal((447.1f, true, true), (rows[1].layoutElement.preferredHeight, rows[1].expandedInfoObject.activeSelf, rows[1].playImage.activeSelf));
        Assert.Equal((201f, false, false), (rows[2].layoutElement.preferredHeight, rows[2].expandedInfoObject.activeSelf, rows[2].selected.activeSelf));
        Assert.Equal(205.5f, list.content.GetComponent<RectTransform>().anchoredPosition.y);

        rows[1].PreviewRoute();
        StandInHost.RunFrames(2);
        GPSMissionsManager gps = Object.FindObjectOfType<GPSMissionsManager>();
        Assert.Same(rows[1].myMission, gps.selectedMission);
        Assert.Same(gps.gameObject, Object.FindObjectOfType<ButtonBackScript>().objectToDisableOnBackClick);
        Assert.Empty(StandInHost.Exceptions);
    }

    // Fly now flies the selected mission once it is unlocked.
    [Fact]
    public void FlyNowFliesTheSelectedUnlockedMission()
    {
        // With no unlock prefs only flight 1 is unlocked, so pressing fly now on flight 2 stays in
        // the menu.
        Menu(Cezna(2));
        FlightMissionButton[] rows = Family("cezna172");
        Button flyNow = list.flyNowButton.GetComponent<Button>();
        rows[1].toggleButton.isOn = true;
        flyNow.onClick.Invoke(); // locked
        Assert.Equal("MenuScene", StandInHost.ActiveScene);
        rows[0].toggleButton.isOn = true;
        flyNow.onClick.Invoke();
        StandInHost.RunFrames(1);
        Assert.Equal("GameScene", StandInHost.ActiveScene);
        Assert.Same(rows[0].myMission, TGGameManager.selectedMission);
        // TFFG is the mission block's TO_ICAO.
        Assert.Equal("TFFG", TGAircraftFacade.missionEndingAirport);
    }

    // Back from a route's preview keeps the player's mission selected, with its prefs.
    [Fact]
    public void BackFromAPreviewKeepsThePlayersMission()
    {
        Menu(Cezna(3));
        FlightMissionButton[] rows = Family("cezna172");
        rows[1].toggleButton.isOn = true;
        rows[1].PreviewRoute();
        StandInHost.RunFrames(2);
        Object.FindObjectOfType<ButtonBackScript>().GetComponent<Button>().onClick.Invoke();
        Assert.Equal("FLIGHT 02", Rows().Single(r => r.toggleButton.isOn).FLIGHT_NUMBER.text);
        Assert.Equal("2", PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER"));
    }

    // Families won with flight hours (baron, leerjet, embrear170) show their promo's hours text, not the buy button
    // (shown above); the player's routes offer to fly, unless the flight school is open: its button takes them.
    [Theory]
    [InlineData("baron", false, "hours")]
    [InlineData("customplayermission", false, "buy,fly")]
    [InlineData("customplayermission", true, "school")]
    public void TheSelectedMissionOffersBuyHoursOrFlight(string bundle, bool school, string shown)
    {
        FlightSchoolMissionButton previous = null;
        bool route = bundle == "customplayermission";
        Menu(route ? Mission("cezna172", "2") : Mission(bundle, "1"), route ? Route("5") : null, l => // flight 2 is locked: the route is selected
        {
            // The second promo item belongs to the tested family and needs 12.5 hours to unlock.
            // The buy button starts hidden, so seeing it afterwards means the selection showed it.
            l.promoItems = new[] { "cezna172_promo", bundle + "_promo" }.Select(n => new GameObject(n).AddComponent<PromoItemsBehaviour>()).ToArray();
            l.promoItems[1].hoursToUnlock = 12.5f;
            l.buyButton.gameObject.SetActive(false);
            previous = new GameObject("FS").AddComponent<FlightSchoolReader>().PreviousMissionsSelected = new GameObject("Previous").AddComponent<FlightSchoolMissionButton>();
        });
        // In the school case a flight-school canvas is opened through the back button before the
        // family is tapped. The selection is then expected to land on the reader's
        // previous-missions button.
        if (school)
            Object.FindObjectOfType<ButtonBackScript>().EnableBack(Object.Instantiate(new GameObject("FSCanvas")));
        FlightMissionButton row = Family(route ? "cezna172" : bundle)[0];
        row.toggleButton.isOn = true;

        // Lists each outcome that holds, in the fixed order hours, buy, fly, school, so one string
        // compares all four at once.
        Assert.Equal(shown, string.Join(",", new[] { ("hours", list.imageHoursToUnlock.activeSelf), ("buy", list.buyButton.gameObject.activeSelf),
            ("fly", TGGameManager.selectedMission == row.myMission), ("school", previous.isSelected) }.Where(s => s.Item2).Select(s => s.Item1)));
        Assert.False(list.unlockMisionsButton.activeSelf);
        // The hours image's text must match the promo item's own hours text.
        if (shown == "hours")
            Assert.Equal(list.promoItems[1].GetHoursText(), list.imageHoursToUnlock.GetComponentInChildren<TextMeshProUGUI>().text);
        Assert.Empty(StandInHost.Exceptions);
    }
}
