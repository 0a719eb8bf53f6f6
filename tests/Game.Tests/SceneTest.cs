using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The scene is global: the tests run one at a time, each on a fresh stand-in and data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected readonly string Data;

    protected SceneTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; // the game formats numbers with the device's culture
        StandInHost.Reset();
        Data = Directory.CreateTempSubdirectory("game-test-").FullName;
        StandInHost.DataRoot = Data;
    }

    public void Dispose()
    {
        StandInHost.Reset();
        // Statics outlive a scene as they outlive a Unity scene load; the next test is another launch.
        TGTools.Billing.onPurchasedInApp = null;
        TGTools.Billing.purchased.Clear();
        TGTools.Social.onUpdatedSocialInformation = null;
        TGTools.RecordGameplay.available = false;
        TGTools.RecordGameplay.shown.Clear();
        TGGameManager.selectedMission = null;
        TGBuildConfig.BUILD_TYPE = TGBuildType.Free;
        Directory.Delete(Data, true);
    }
}
