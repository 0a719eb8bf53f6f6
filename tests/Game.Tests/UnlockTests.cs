using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class UnlockTests : MenuTest
{
    AirplaneBoughtCallBack bought;

    // The menu's unlock-all purchase (over the family strip) and its bought-family message.
    void Unlocks(FlightMissionScrollManager list)
    {
        UnlockAllMissions unlock = new GameObject("UnlockAll").AddComponent<UnlockAllMissions>();
        unlock.missionScrollManager = list;
        unlock.familyScrollContent = GameObject.Find("Families").transform;
        bought = new GameObject("Bought").AddComponent<AirplaneBoughtCallBack>();
        bought.txt = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        bought.MessageScreen = new GameObject("Message");
        bought.MessageScreen.SetActive(false);
    }

    static string States(FlightMissionButton[] rows) => string.Join(",", rows.Select(r => (r.toggleButton.isOn ? "*" : "") + (r.unlocked ? "u" : "-")));

    [Fact]
    public void BuyingUnlockMissionsUnlocksEveryFamilyAndRebuildsTheList()
    {
        Menu(Cezna(3) + Mission("arbus380", "1"), null, Unlocks);
        FlightMissionButton[] rows = Family("cezna172");
        rows[1].toggleButton.isOn = true;
        Assert.Equal("u,*-,-", States(rows));

        TGTools.Billing.onPurchasedInApp("unlockmissions");
        StandInHost.RunFrames(10);
        Assert.Equal("u,*u,u", States(Rows())); // the saved selection restored
        StandInHost.DataRoot = Data; // saved: read back as at the next launch
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("ALL_MISSIONS_CLEARED"), PlayerPrefs.GetInt("MISSION_UNLOCKED_arbus380_99"), PlayerPrefs.GetInt("MISSION_UNLOCKED_arbus380_100")));
        Assert.False(bought.MessageScreen.activeSelf); // no family was bought
        Assert.Empty(StandInHost.Exceptions);
    }

    // With the player's route selected, the unlock-all rebuild keeps the family shown.
    [Fact]
    public void TheUnlockRebuildsTheFamilyShownWhenARouteIsSelected()
    {
        Menu(Cezna(2), Route("7"), Unlocks);
        Family("cezna172")[0].toggleButton.isOn = true;
        TGTools.Billing.Purchase("unlockmissions");
        Assert.Equal("cezna172", list.lastFamilySelected);
        Assert.Equal("*u,u,u", States(Rows())); // the route still selected
    }

    // A family bought by a test's purchase: its flight is flown, not bought, and the player may make a new route.
    [Fact]
    public void ABoughtFamilyIsRememberedAndOffersNewRoutes()
    {
        Menu(Cezna(1) + Mission("arbus380", "1"));
        FlightMissionButton row = Family("arbus380")[0];
        FlightMissionNewRoute newRoute = Object.FindObjectOfType<FlightMissionNewRoute>();
        newRoute.SwitchToNewRoute();
        Assert.True(newRoute.message.panel.activeSelf); // refused: unpaid
        Assert.Null(TGGameManager.selectedMission);

        TGTools.Billing.Purchase("arbus380");
        Assert.Same(row.myMission, TGGameManager.selectedMission);
        newRoute.message.panel.SetActive(false);
        newRoute.SwitchToNewRoute();
        StandInHost.RunFrames(2);
        Assert.False(newRoute.message.panel.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<GPSMissionsManager>());
    }

    // Once only (ALL_MISSIONS_CLEARED), and only for its own purchase.
    [Theory]
    [InlineData("unlockmissions", 0, 1)]
    [InlineData("unlockmissions", 1, 0)]
    [InlineData("cezna172", 0, 0)]
    public void TheUnlockRunsOnceAndOnlyForItsPurchase(string bundle, int cleared, int unlocked)
    {
        Menu(Cezna(2), null, Unlocks, ("ALL_MISSIONS_CLEARED", cleared));
        TGTools.Billing.onPurchasedInApp(bundle);
        Assert.Equal(unlocked, PlayerPrefs.GetInt("MISSION_UNLOCKED_cezna172_2"));
    }

    // Without the unlock-all object the rows still take the purchase: all unlocked, the open one refreshed (play icon).
    [Theory]
    [InlineData("unlockmissions", true)]
    [InlineData("baron", false)]
    public void TheRowsTakeThePurchaseAndTheOpenOneRefreshes(string bundle, bool unlocked)
    {
        Menu(Cezna(3));
        FlightMissionButton[] rows = Family("cezna172");
        rows[1].toggleButton.isOn = true;
        StandInHost.RunFrames(10);
        TGTools.Billing.onPurchasedInApp(bundle);
        StandInHost.RunFrames(10);
        Assert.Equal((unlocked, unlocked, unlocked), (rows[1].unlocked, rows[2].unlocked, rows[1].playImage.activeSelf));
    }

    [Theory]
    [InlineData("baron", "Baron Family\nis now unlocked")]
    [InlineData("leerjet", "Learjet Family\nis now unlocked")]
    [InlineData("unlockmissions", "")]
    public void ABoughtFamilyShowsItsTitle(string bundle, string message)
    {
        Menu(Cezna(1), null, Unlocks);
        TGTools.Billing.onPurchasedInApp(bundle);
        Assert.Equal((message, message != ""), (bought.txt.text, bought.MessageScreen.activeSelf));
    }

    // The premium build turns the object's button off; other builds drop the script.
    [Theory]
    [InlineData(TGBuildType.Premium, false)]
    [InlineData(TGBuildType.Free, true)]
    public void DisableIfPremiumFollowsTheBuildType(TGBuildType build, bool buttonOn)
    {
        TGBuildConfig.BUILD_TYPE = build;
        DisableIfPremium d = null;
        Menu(Cezna(1), null, l => d = new GameObject("Promo", typeof(Button)).AddComponent<DisableIfPremium>());
        Assert.Equal((buttonOn, !buttonOn), (d.GetComponent<Button>().enabled, d.enabled));
    }
}
