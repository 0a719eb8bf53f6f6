using UnityEngine;

/// <summary>
/// Moves clouds with the wind.
/// </summary>
public class TOD_Animation : MonoBehaviour
{
    /// <summary>
    /// Speed of the wind that is acting on the clouds.
    /// </summary>
    [Tooltip("Speed of the wind that is acting on the clouds.")]
    public float WindSpeed = 1.0f;

    /// <summary>
    /// Wind direction in degrees.
    /// </summary>
    [Tooltip("Wind direction in degrees.")]
    public float WindDegrees = 0.0f;

    /// <summary>
    /// Cloud texture uv offset.
    /// </summary>
    public Vector3 CloudUV { get; set; }

    /// <summary>
    /// Converts sky dome space into billboard cloud space.
    /// </summary>
    public Vector3 OffsetUV
    {
        get
        {
            // Scales position by 0.0001, so 1000 units of travel shifts the UV by 0.1. The
            // object's yaw is then undone.
            Vector3 pos = transform.position * 0.0001f;
            Quaternion rot = Quaternion.Euler(0, -transform.rotation.eulerAngles.y, 0);
            return rot * pos;
        }
    }

    private TOD_Sky sky;

    // Use this for initialization
    protected void Start()
    {
        // Update reads sky.Components, so a TOD_Sky must be on this same GameObject.
        sky = GetComponent<TOD_Sky>();
        CloudUV = new Vector3(Random.value, Random.value, Random.value);
    }

    // Update is called once per frame
    protected void Update()
    {
        float s = Mathf.Sin(Mathf.Deg2Rad * WindDegrees);
        float c = Mathf.Cos(Mathf.Deg2Rad * WindDegrees);

        float dt = Time.deltaTime * 0.001f;
        float v = WindSpeed * dt;

        float dx = CloudUV.x;
        float dy = CloudUV.y;
        float dz = CloudUV.z;

        // dy grows by 0.0001 per second whatever the wind, so the billboards make one full turn
        // every 10,000 seconds.
        dy += dt * 0.1f;
        // With WindDegrees 0, s is 0 and c is 1, so only z moves.
        dx -= v * s;
        dz -= v * c;

        // Keeps each component in [0, 1), so -0.02 becomes 0.98.
        dx -= Mathf.Floor(dx);
        dy -= Mathf.Floor(dy);
        dz -= Mathf.Floor(dz);

        CloudUV = new Vector3(dx, dy, dz);
        sky.Components.BillboardTransform.localRotation = Quaternion.Euler(0, dy * 360f, 0);
    }
}
