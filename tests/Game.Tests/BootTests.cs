/*
 * Checks that booting through TutorialLoader goes to the tutorial on the first launch and to the
 * menu on a later one, once the saved prefs are read back from Data.
 */
using UnityEngine;
using Xunit;

public class BootTests : SceneTest
{
    [Fact]
    public void FirstLaunchLoadsTheTutorialAndLaterLaunchesTheMenu()
    {
        StandInHost.RegisterScene("Boot", () => new GameObject("Loader").AddComponent<TutorialLoader>());
        StandInHost.RegisterScene("TutorialScene", () => { });
        StandInHost.RegisterScene("MenuScene", () => { });

        StandInHost.LoadScene("Boot");
        Assert.Equal("TutorialScene", StandInHost.ActiveScene);

        StandInHost.DataRoot = Data; // a new launch reads the saved prefs back
        StandInHost.LoadScene("Boot");
        Assert.Equal("MenuScene", StandInHost.ActiveScene);
    }
}
