using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TestRigTests : SceneTest
{
    [Fact]
    public void CrashRigLaunchesTheModelAtTheWallOnKUntilItBreaks()
    {
        TGAircraft a = CrashTests.Load(CrashTests.Rc(), Vector3.up * 20f, 0f);
        StandInHost.SetKey(KeyCode.K, true);
        StandInHost.RunFrames(1);
        StandInHost.SetKey(KeyCode.K, false);
        StandInHost.RunFrames(1); // released: 20 m back and 10 m up from the rig, facing the wall
        Assert.Equal(new Vector3(0f, 10f, -20f), a.transform.position);
        Assert.Equal(7.1f, a.transform.eulerAngles.y, 1);
        Assert.Equal(1f, TGAircraftFacade.getThrottle()); // the HUD's lever pushed full
        StandInHost.RunSeconds(1f);
        Assert.Equal(new Vector3(0f, 0f, 20f), a.GetComponent<Rigidbody>().velocity); // thrust / 3, along z
        Assert.Contains("iniciou colisoes", StandInHost.Logs); // contacts counted from now on

        CrashTests.Hit("Fuselage", 20f);
        Assert.False(Object.FindObjectOfType<TGCrashTest>().acelerar);
        StandInHost.RunSeconds(0.5f);
        Assert.True(a.GetComponent<Rigidbody>().velocity.z < 19f);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Fact]
    public void ForceRigLogsTheVelocityOnceFree()
    {
        StandInHost.RegisterScene("Rig", () => new GameObject("Body", typeof(Rigidbody), typeof(TGForceTest)).GetComponent<TGForceTest>().myBody = GameObject.Find("Body").GetComponent<Rigidbody>());
        StandInHost.LoadScene("Rig");
        StandInHost.RunSeconds(0.24f); // 12 physics steps: held still for 10
        Assert.Equal(Enumerable.Repeat("(0.0, 0.0, 0.0)", 10).Concat(new[] { "(0.0, -0.2, 0.0)", "(0.0, -0.4, 0.0)" }), StandInHost.Logs);
    }

    [Theory]
    [InlineData(20, 0f)] // off the ground: the wheel stays down where it last touched
    [InlineData(5, 0.3f)] // a gap under 10 frames: still grounded, the wheel rises with the body
    public void SuspensionRigKeepsTheWheelOnTheGround(int framesOff, float wheelHeight)
    {
        StandInHost.RegisterScene("Rig", () =>
        {
            GameObject body = new GameObject("Body", typeof(TGSuspensionTest));
            body.transform.position = Vector3.up * 0.5f;
            HelicopterTests.Child("Wheel", body.transform).AddComponent<WheelCollider>().transform.localPosition = Vector3.down * 0.5f;
        });
        StandInHost.LoadScene("Rig");
        WheelCollider wheel = Object.FindObjectOfType<WheelCollider>();
        StandInHost.SetGrounded(wheel, true);
        StandInHost.RunFrames(15);
        StandInHost.SetGrounded(wheel, false);
        StandInHost.RunFrames(framesOff);
        GameObject.Find("Body").transform.position += Vector3.up * 0.3f;
        StandInHost.RunFrames(3);
        Assert.Equal(wheelHeight, wheel.transform.position.y, 4);
    }

    // A part holding a unit box mesh (8 corners, 12 triangles facing out) and TGAreaTest, x metres east of the origin.
    static void Measure(Vector3 scale, float turn, float x = 30f)
    {
        Vector3[] v = Enumerable.Range(0, 8).Select(i => new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)).ToArray();
        Mesh box = new Mesh { vertices = v, triangles = new[] { 0, 1, 3, 0, 3, 2, 4, 6, 7, 4, 7, 5, 0, 4, 5, 0, 5, 1, 2, 3, 7, 2, 7, 6, 0, 2, 6, 0, 6, 4, 1, 5, 7, 1, 7, 3 } };
        StandInHost.RegisterScene("Rig", () =>
        {
            GameObject go = new GameObject("Part", typeof(MeshFilter), typeof(TGAreaTest));
            go.GetComponent<MeshFilter>().sharedMesh = box;
            go.transform.position = new Vector3(x, 5f, -7f);
            go.transform.rotation = Quaternion.Euler(turn, turn, 0f);
            go.transform.localScale = scale;
        });
        StandInHost.LoadScene("Rig");
        StandInHost.RunFrames(1);
    }

    [Fact]
    public void AreaRigLogsTheMeshAreaAndVolume()
    {
        Measure(new Vector3(2f, 3f, 4f), 0f);
        Assert.Equal(new[] { "Area: 52", "Volume: 24" }, StandInHost.Logs);
    }

    [Theory]
    [InlineData(2f, 1f, 1f, 45f, 10f, 2f)] // turning does not change them
    [InlineData(-1f, 2f, 1f, 0f, 10f, 2f)] // a mirrored part still has a positive volume
    [InlineData(0.05f, 1f, 2f, 30f, 4.3f, 0.1f, 14600f)] // as exact 14.6 km out
    public void AMeshsAreaAndVolumeTakeItsScale(float sx, float sy, float sz, float turn, float area, float volume, float x = 30f)
    {
        Measure(new Vector3(sx, sy, sz), turn, x);
        float[] logged = StandInHost.Logs.Select(l => float.Parse(l.Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        Assert.Equal(area, logged[0], 4);
        Assert.Equal(volume, logged[1], 4);
    }
}
