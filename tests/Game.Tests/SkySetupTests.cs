/*
 * Tests sky setup by building small sky scenes from code and reading the resulting hour, renderer
 * state and cloud offsets. One test goes through the menu: the mission chosen there sets the
 * flight's hour.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// TOD_LoadSkyFromFile applies a sky configuration; TOD_Animation moves the clouds with the wind and turns the billboards.
public class SkySetupTests : SceneTest
{
    [Fact]
    public void ConfigurationTextSetsTheSkysHour()
    {
        Directory.CreateDirectory(Path.Combine(Data, "Resources"));
        // The configuration sets only Cycle.Hour, here to 21.5.
        File.WriteAllText(Path.Combine(Data, "Resources", "NightSky.xml"), "<Parameters><Cycle><Hour>21.5</Hour></Cycle></Parameters>");
        StandInHost.RegisterScene("Sky", () =>
        {
            new GameObject("Sky").AddComponent<TOD_Sky>();
            // Loaded by name without the .xml extension from the Resources folder under the data
            // folder.
            new GameObject("Loader").AddComponent<TOD_LoadSkyFromFile>().textAsset = Resources.Load<TextAsset>("NightSky");
            new GameObject("Stars").AddComponent<MeshRenderer>().gameObject.AddComponent<TOD_RenderAtNight>();
        });
        StandInHost.LoadScene("Sky");
        StandInHost.RunFrames(2);

        Assert.Equal(21.5f, TOD_Sky.Instance.Cycle.Hour);
        // At 21.5 h the night-only renderer is switched on.
        Assert.True(GameObject.Find("Stars").GetComponent<Renderer>().enabled);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void ALoaderAppliesItsTextToItsOwnSkyAndWithoutTextLeavesTheSkyAsItIs()
    {
        TOD_Sky own = null, shared = null;
        StandInHost.RegisterScene("Sky", () =>
        {
            own = new GameObject("Own").AddComponent<TOD_Sky>();
            shared = new GameObject("Shared").AddComponent<TOD_Sky>(); // the last awake is TOD_Sky.Instance
            TOD_LoadSkyFromFile loader = new GameObject("Loader").AddComponent<TOD_LoadSkyFromFile>();
            loader.sky = own;
            loader.textAsset = new TextAsset("<Parameters><Cycle><Hour>3</Hour></Cycle></Parameters>");
            // A loader with no text asset, which must leave every sky unchanged and throw nothing.
            new GameObject("Empty").AddComponent<TOD_LoadSkyFromFile>();
        });
        StandInHost.LoadScene("Sky");
        StandInHost.RunFrames(1);

        Assert.Equal(3f, own.Cycle.Hour);
        // 12 is the hour a sky keeps when no loader targets it.
        Assert.Equal(12f, shared.Cycle.Hour);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void TheFlightsSkyIsAtTheHourOfTheMissionSelectedInTheMenu()
    {
        Scenes.Setup(Flight.Missions);
        StandInHost.LoadScene("MenuScene");
        StandInHost.RunFrames(2);
        Object.FindObjectOfType<TGMenuItemButton>().GetComponent<Button>().onClick.Invoke(); // its first flight selected, at 16:30
        Flight.Start();
        // The selected flight's 16:30 becomes 16 + 30 / 60 = 16.5.
        Assert.Equal(16.5f, TOD_Sky.Instance.Cycle.Hour);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void WindMovesTheCloudsAndTheBillboardsTurn()
    {
        TOD_Animation wind = null;
        StandInHost.RegisterScene("Sky", () =>
        {
            GameObject sky = new GameObject("Sky");
            sky.AddComponent<TOD_Sky>();
            wind = sky.AddComponent<TOD_Animation>();
            wind.WindSpeed = 20f;
            wind.WindDegrees = 90f;
        });
        StandInHost.LoadScene("Sky");
        // A first 0.1 s frame settles the animation before the starting offsets are read.
        StandInHost.RunFrames(1, 0.1f);
        Vector3 before = wind.CloudUV;
        StandInHost.RunFrames(100, 0.1f); // 10 s

        // Wind from 90 degrees moves only x, by speed * 0.001 per second; y turns by 0.0001 per second.
        Vector3 after = wind.CloudUV;
        // 20 × 0.001 × 10 s moves x by 0.2, and Mathf.Repeat maps a decrease of 0.2 to 0.8.
        Assert.Equal(0.8f, Mathf.Repeat(after.x - before.x, 1f), 3);
        // 0.0001 per second over 10 s gives 0.001.
        Assert.Equal(0.001f, Mathf.Repeat(after.y - before.y, 1f), 4);
        Assert.Equal(0f, Mathf.DeltaAngle(after.z * 360f, before.z * 360f), 1);
        float yaw = TOD_Sky.Instance.Components.BillboardTransform.localEulerAngles.y;
        // The billboard yaw follows the cloud turn: y as a fraction of a turn, times 360 degrees.
        Assert.Equal(0f, Mathf.DeltaAngle(yaw, after.y * 360f), 2);
        Assert.Empty(StandInHost.Exceptions);
    }
}
