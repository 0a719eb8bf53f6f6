using System.Linq;
using UnityEngine;
using Xunit;

public class MissionListTests : MenuTest
{
    // Selected (*), lock shown (L), unlocked (u) or not (-).
    static string States(FlightMissionButton[] rows) =>
        string.Join(",", rows.Select(r => (r.toggleButton.isOn ? "*" : "") + (r.lockedImage.activeSelf ? "L" : "") + (r.unlocked ? "u" : "-")));

    [Fact]
    public void AFamilyListsThePlayersRoutesThenItsMissionsWithTheFirstFlightSeededAndSelected()
    {
        Menu(Cezna(3) + Mission("arbus380", "1"), Route("7"));
        FlightMissionButton[] rows = Family("cezna172");

        Assert.Equal(new[] { "ROUTE 07", "FLIGHT 01", "FLIGHT 02", "FLIGHT 03" }, rows.Select(r => r.FLIGHT_NUMBER.text));
        Assert.Equal("u,*u,L-,L-", States(rows));
        Assert.Equal(("TNCM 10 - Juliana", "9,260.80", "00h05m"), (rows[1].FROM_NAME.text, rows[1].CASH_REWARD.text, rows[1].TIME_REWARD.text));
        Assert.True(rows[0].playerAvatar.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("MISSION_UNLOCKED_arbus380_1"));
        Assert.Equal("1", PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER"));
        Assert.Empty(StandInHost.Exceptions);
    }

    // MISSION_UNLOCKED_cezna172_1..3 (0 = no key; the first-run seeding already done): the selection ends on the last
    // unlocked flight whose next is locked, else on the first row (shown unlocked); 2 shows neither lock nor play.
    [Theory]
    [InlineData(1, 1, 0, "u,*u,L-")]
    [InlineData(1, 1, 1, "u,u,*u")]
    [InlineData(1, 2, 0, "*u,-,L-")]
    [InlineData(0, 0, 0, "*-,L-,L-")]
    public void TheUnlockPrefsGiveEachRowsStateAndTheFrontierTakesTheSelection(int f1, int f2, int f3, string states)
    {
        Menu(Cezna(3), null, null, ("MISSIONS_SAVE_GAME", 1), ("MISSION_UNLOCKED_cezna172_1", f1), ("MISSION_UNLOCKED_cezna172_2", f2), ("MISSION_UNLOCKED_cezna172_3", f3));
        Assert.Equal(states, States(Family("cezna172")));
    }

    // A route saved on the GPS screen asks the next rebuild (only) to restore the saved flight number, the frontier's
    // too; tapping the family shown keeps the list.
    [Fact]
    public void TheLastSelectionIsRestoredOnceAndTheSameFamilyKeepsItsList()
    {
        Menu(Cezna(2), Route("7") + Route("8"));
        FlightMissionButton[] rows = Family("cezna172");
        Assert.Equal(rows, Family("cezna172"));
        PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_NUMBER", "8");
        list.useLastSelectedMissionToggle = true;
        list.ReloadAllMissionsOnScreen();
        Assert.Equal("ROUTE 08", Rows().Single(r => r.toggleButton.isOn).FLIGHT_NUMBER.text);
        list.ReloadAllMissionsOnScreen();
        Assert.Equal("FLIGHT 01", Rows().Single(r => r.toggleButton.isOn).FLIGHT_NUMBER.text);
        PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_NUMBER", "1");
        list.useLastSelectedMissionToggle = true;
        list.ReloadAllMissionsOnScreen();
        Assert.Equal("FLIGHT 01", Rows().Single(r => r.toggleButton.isOn).FLIGHT_NUMBER.text);
    }

    [Fact]
    public void TheTypeStripShownOrHiddenMovesTheListsBottomEdge()
    {
        GameObject strip = null;
        Menu(Cezna(1), null, l => strip = new GameObject("AirplaneTypes", typeof(AirplanesTypesScrollManager)));
        strip.SetActive(false);
        Assert.Equal(178f, list.myRectTransform.offsetMin.y);
        strip.SetActive(true);
        Assert.Equal(312f, list.myRectTransform.offsetMin.y);
    }
}
