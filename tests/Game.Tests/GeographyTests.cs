/*
 * Tests for the geometry and geography helpers. Each test builds its own inputs and checks the
 * returned values. The city-bounds test has a fixed order: it writes the bounds file, loads the
 * scene, calls LoadCityPositions, and only then reads the static fields that call fills in. The
 * last test checks small list, path and name-table helpers.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class GeographyTests : SceneTest
{
    // TQPF to TFFJ, against the haversine on a 6371 km earth: km, nautical and statute miles.
    [Theory]
    [InlineData('K', 40.20f)]
    [InlineData('N', 21.69f)]
    [InlineData('M', 24.98f)]
    public void MeasuresDistancesOverTheEarth(char unit, float expected)
    {
        // All three rows use the same two points, so only the unit changes the result. The
        // expected values match the unit ratios: 40.20 / 21.69 ≈ 1.853 km per nautical mile, and
        // 40.20 / 24.98 ≈ 1.609 km per statute mile.
        Assert.Equal(expected, TGGameManager.DistanceTo(18.2048f, -63.0551f, 17.9044f, -62.8436f, unit), 0.1f);
    }

    // A mesh (0,0,0) (2,0,0) (0,0,10) (2,1,10), triangles 0 1 2 / 2 1 3, at x 100 scaled 2, with a copy 10 to its right
    // as its child.
    [Fact]
    public void FindsMiddlesAndSizesOfMeshesInTheWorld()
    {
        Vector3[] vertices = { Vector3.zero, new Vector3(2f, 0f, 0f), new Vector3(0f, 0f, 10f), new Vector3(2f, 1f, 10f) };
        Mesh mesh = new Mesh { vertices = vertices, triangles = new[] { 0, 1, 2, 2, 1, 3 } };
        GameObject quad = new GameObject("quad"), child = new GameObject("child");
        // Both filters share one Mesh, so the child's world vertices are the same vertices moved
        // by the child's own transform.
        quad.AddComponent<MeshFilter>().sharedMesh = child.AddComponent<MeshFilter>().sharedMesh = mesh;
        quad.transform.position = new Vector3(100f, 0f, 0f);
        quad.transform.localScale = Vector3.one * 2f;
        // Because SetParent is called with false, the child keeps its local values and inherits
        // the parent's scale of 2. Its local x of 10 therefore lands at world x 100 + 10 × 2 =
        // 120, and its mesh spans x 120 to 124.
        child.transform.SetParent(quad.transform, false);
        child.transform.localPosition = new Vector3(10f, 0f, 0f);

        Assert.Equal(new Vector3(102f, 0f, 10f), TGGameManager.GetQuadMiddle(quad)); // between triangle corners 1 and 2
        Assert.Equal(new Vector3(102f, 1f, 10f), TGUtils.GetMiddle(quad));
        // The parent's middle is (102, 1, 10) and the child's is (122, 1, 10), so the combined
        // middle is x = (102 + 122) / 2 = 112.
        Assert.Equal(new Vector3(112f, 1f, 10f), TGUtils.FindMiddleChildrenAndParent(quad));
        // The x size runs from the parent's 100 to the child's 124, which is 24. The z size is 10
        // × 2 = 20.
        Assert.Equal(new Vector2(24f, 20f), TGUtils.MeasureObjectSize(quad.transform));
        Assert.Equal(new Vector3(102f, 1f, 10f), TGUtils.GetTriMiddle(quad.transform, vertices));
        // Vertex 1 in world space is (104, 0, 0). The query is 0.005 off in y and still matches
        // index 1, so the lookup tolerates that offset.
        Assert.Equal(1, TGUtils.FindVerticeInList(new Vector3(104f, 0.005f, 0f), new List<Vector3>(vertices))); // now in world space
    }

    // world/<city>/rawassets/<city>_position.bytes, the city being the scene's name before '_'; degrees until "meters";
    // its dotted numbers read alike on a device writing decimal commas.
    [Fact]
    public void ReadsTheCityBoundsOfTheScene()
    {
        // Under de-DE, numbers are written with decimal commas, so reading the dotted values below
        // must not depend on the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        string folder = Directory.CreateDirectory(Path.Combine(Application.dataPath, "world", "SaintMartin", "rawassets")).FullName;
        // The keys are in mixed case ("Top", "left", "Right", "Meters"), so the assertions below
        // only pass if case is ignored. Lines before "Meters" are degrees and lines after it are
        // meters.
        File.WriteAllText(Path.Combine(folder, "SaintMartin_position.bytes"), "Top 18.3\nleft -63.2\nbottom 17.8\nRight -62.7\nMeters\ntop 25287\nleft -25287\nbottom -25286\nright 25286\n");
        // The scene name's part before '_' is "SaintMartin", which matches the folder written
        // above.
        StandInHost.RegisterScene("SaintMartin_Night", () => { });
        StandInHost.LoadScene("SaintMartin_Night");
        TGUtils.LoadCityPositions();
        Assert.Equal("SaintMartin", TGUtils.GetCityName());
        Assert.Equal(new[] { 18.3, -63.2, 17.8, -62.7, 25287, -25287, -25286, 25286 }, new[] { TGUtils.topDegrees, TGUtils.leftDegrees,
            TGUtils.bottomDegrees, TGUtils.rightDegrees, TGUtils.topMeters, TGUtils.leftMeters, TGUtils.bottomMeters, TGUtils.rightMeters });
    }

    [Fact]
    public void CombinesPathsInvertsListsAndNamesBuildings()
    {
        Assert.Equal(Path.Combine("root", "world_files", "saintmartin"), TGUtils.ProperPathCombine("root", "world_files/saintmartin"));
        List<int> list = new List<int> { 1, 2, 3 };
        Assert.Equal(new[] { 3, 2, 1 }, TGUtils.InvertList(list));
        Assert.Equal(new[] { 1, 2, 3 }, list);
        // Every index-to-name pair must map back to its own index, so the two tables are exact
        // inverses. A repeated name would fail this check, because the name table holds only one
        // index per name.
        Assert.Equal(59, BuildingInfo.BuildingNameByIndex.Count);
        Assert.All(BuildingInfo.BuildingNameByIndex, p => Assert.Equal(p.Key, BuildingInfo.BuildingIndexByName[p.Value]));
    }
}
