using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldStreamingTests : SceneTest
{
    // Sectors x -1..3, z -1..1 with a building each (type 4 in even columns, 5 in odd); sector 0_0 has a one-way road
    // and the airports TNCM (a lit runway 3-5 km east) and TQPF; a terrain tile at x 20 km. Departure (4000, 4, 2500).
    static void World()
    {
        string bundle = Path.Combine(Application.streamingAssetsPath, "world_files", "saintmartin");
        Scenes.WriteWorld(new WorldInfo
        {
            terrains = new[] { new TerrainInfo { meshName = "t7", materialIndex = 7, edgeDistance = 2500f, Position = new Vector3(20000f, 0f, 2500f) } },
            airports = new[] { new ThresholdInfos { thresholdName = "TNCM_10", rotation = 90f, Position = new Vector3(4000f, 4f, 2500f) },
                new ThresholdInfos { thresholdName = "TQPF_28", Position = new Vector3(30000f, 39f, 2500f) } }
        }, (from x in Enumerable.Range(-1, 5) from z in Enumerable.Range(-1, 3) let home = x == 0 && z == 0 select (x, z, new SectorInfo
        {
            buildings = new[] { new BuildingInfo { buildingType = 4 + (x & 1), Position = new Vector3(x * 5000 + 2600, 0f, z * 5000 + 2600) } },
            roads = home ? new[] { new RoadInfo { roadType = 1 } } : new RoadInfo[0],
            airports = (home ? new[] { "TNCM", "TQPF" } : new string[0]).Select(a => new AirportInfoSerializable { airportName = a }).ToArray()
        })).ToArray());
        foreach (string t in new[] { "buildings/buildings_city_day", "buildings/buildings_city_night", "buildings/buildings_city_reflection",
            "roads/highway-texture-tile", "roads/highway-texture-cars_one_way", "runway/taxilines" })
        {
            string folder = Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "world_textures", t)).FullName;
            File.WriteAllText(Path.Combine(folder, Path.GetFileName(t) + ".png"), ""); // a bundle holding the texture
        }
        foreach (string icao in new[] { "TNCM", "TQPF" })
        {
            GameObject airport = StandInHost.Prefab(new GameObject(icao)), taxi = new GameObject("taxilines");
            taxi.transform.SetParent(airport.transform);
            taxi.AddComponent<MeshRenderer>().gameObject.AddComponent<MeshFilter>();
            airport.AddComponent<AirportInfo>().runways = new[] { new RunwayInfo { edgeLights = true, Threshold1Rotation = 90f,
                Threshold1StartPosition = new Vector3(3000f, 4f, 2500f), Threshold2StartPosition = new Vector3(5000f, 4f, 2500f) } };
            StandInHost.PlaceInBundle(bundle, airport);
        }
    }

    static Transform W { get { return TGGameManager.Instance.worldTransform; } }

    static string Columns()
    {
        return string.Join(" ", W.Cast<Transform>().Where(t => t.name.Contains('_')).Select(t => int.Parse(t.name.Split('_')[0])).Distinct().OrderBy(c => c));
    }

    static void Fly(float x, float z, int frames = 1)
    {
        TGAircraft.aircraftTransform.position = new Vector3(x, 4f, z);
        StandInHost.RunFrames(frames);
    }

    [Fact]
    public void KeepsTheSectorsAroundTheAircraftAndShiftsTheWorldBackPast10Km()
    {
        MissionStartTests.Start("TNCM", "10", "TQPF", "28", World);
        Assert.Equal("-1 0 1", Columns());
        Transform home = W.Find("0_0"), tncm = home.Find("TNCM");
        Assert.Equal(new Vector3(2500f, 0f, 2500f), home.position);
        RunwayLights lights = tncm.GetComponentInChildren<RunwayLights>();
        Assert.Equal(new Vector3(3000f, 4f, 2500f), lights.transform.position);
        Assert.Equal(2 * 34, lights.lights.Count(l => l.name == "EdgeLight")); // every 60 m along 2 km, both sides
        Assert.Equal("DESTINATIONAIRPORT", home.Find("TQPF").tag);
        Assert.Equal("taxilines", tncm.Find("taxilines").GetComponent<MeshRenderer>().sharedMaterial.GetTexture("_MainTex").name);
        Assert.Equal("highway-texture-tile", home.Find("road_0").GetComponent<MeshRenderer>().sharedMaterial.GetTexture("_RoadTex").name);

        // Queued buildings come two new ones a frame (at quality 2) under their sector.
        Assert.Equal(2, W.GetComponentsInChildren<MeshFilter>().Count(f => f.name == "4" || f.name == "5"));
        StandInHost.RunFrames(5);
        Transform west = W.Find("-1_0/-1_0_buildings").GetChild(0);
        Assert.Equal(new Vector3(-2400f, 0f, 2600f), west.position);

        // Into sector 1: the west column goes, its buildings back to the pool.
        Fly(5000f, 2500f, 6);
        Assert.Equal("0 1 2", Columns());
        Assert.False(west.gameObject.activeSelf);
        Assert.Null(west.parent);

        // Past 10 km the world moves back to put the aircraft at the origin; the destination follows; the new column of
        // type-5 buildings reuses the pooled ones.
        Fly(10100f, 2500f, 6);
        Assert.Equal("1 2 3", Columns());
        Assert.Equal(new Vector3(10100f, 0f, 2500f), TGGameManager.Instance.worldOffset);
        Assert.Equal(0f, TGAircraft.aircraftTransform.position.x);
        Assert.Equal(new Vector3(2400f, 0f, 0f), W.Find("2_0").position);
        Assert.Equal(new Vector3(19900f, 39f, 0f), TGGameManager.toAirport);
        Assert.True(west.gameObject.activeSelf);
        Assert.Equal(3 * 5000 + 2600 - 10100f, west.position.x);

        // Near the terrain tile it is laid, in shifted space.
        Assert.Null(TGGameManager.Instance.worldTerrainTransform.Find("7"));
        Fly(7000f, 0f);
        Assert.Equal(new Vector3(9900f, 0f, 0f), TGGameManager.Instance.worldTerrainTransform.Find("7").position);
        Assert.Empty(StandInHost.Exceptions);
    }

    // 5 km sectors counted from the floor (x -0.5 is column -1): the 3x3 around the aircraft stays; past 10 km on x or
    // z the world shifts by the aircraft's x and z.
    [Theory]
    [InlineData(4999f, 2500f, "-1 0 1", 0f, 0f)]
    [InlineData(5000f, 2500f, "0 1 2", 0f, 0f)]
    [InlineData(-0.5f, 2500f, "-1 0", 0f, 0f)]
    [InlineData(10001f, 2500f, "1 2 3", 10001f, 2500f)]
    [InlineData(4000f, -10001f, "", 4000f, -10001f)]
    public void StreamsSectorsAtTheirBoundariesAndShiftsPast10Km(float x, float z, string columns, float offsetX, float offsetZ)
    {
        MissionStartTests.Start("TNCM", "10", "TQPF", "28", World);
        Fly(x, z);
        Assert.Equal(columns, Columns());
        Assert.Equal(new Vector3(offsetX, 0f, offsetZ), TGGameManager.Instance.worldOffset);
        Assert.Empty(StandInHost.Exceptions);
    }
}
