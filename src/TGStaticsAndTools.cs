using UnityEngine;

/// <summary>
/// Small numeric helpers and mesh measures used across the aircraft scripts.
/// </summary>
public static class TGStaticsAndTools
{
    public static float clamp(float value, float min, float max)
    {
        return (value <= min) ? min : (value >= max) ? max : value;
    }

    /// <summary>
    /// Returns target once value is within one step (speed per second) of it, so a value moved
    /// toward a target step by step settles on it instead of swinging around it.
    /// </summary>
    public static float snap(float value, float target, float speed)
    {
        return Mathf.Abs(value - target) <= speed * Time.deltaTime ? target : value;
    }

    public static GameObject InstantiateAtZero(GameObject prefab, Transform parent)
    {
        GameObject instance = Object.Instantiate(prefab, parent);
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localRotation = Quaternion.identity;
        return instance;
    }

    /// <summary>
    /// Sum of the areas of the mesh's triangles, with the vertices scaled and turned by t.
    /// </summary>
    public static float AreaOfAMesh(Mesh mesh, Transform t)
    {
        Vector3[] v = mesh.vertices;
        int[] tri = mesh.triangles;
        float area = 0f;
        for (int i = 0; i + 2 < tri.Length; i += 3)
        {
            Vector3 a = t.TransformVector(v[tri[i]]);
            Vector3 b = t.TransformVector(v[tri[i + 1]]);
            Vector3 c = t.TransformVector(v[tri[i + 2]]);
            area += Vector3.Cross(b - a, c - a).magnitude * 0.5f;
        }
        return area;
    }

    /// <summary>
    /// Volume enclosed by a closed mesh: the signed volumes of the tetrahedra from the origin to
    /// each triangle, summed, with the vertices scaled and turned by t.
    /// </summary>
    public static float VolumeOfMesh(Mesh mesh, Transform t)
    {
        Vector3[] v = mesh.vertices;
        int[] tri = mesh.triangles;
        float volume = 0f;
        for (int i = 0; i + 2 < tri.Length; i += 3)
        {
            Vector3 a = t.TransformVector(v[tri[i]]);
            Vector3 b = t.TransformVector(v[tri[i + 1]]);
            Vector3 c = t.TransformVector(v[tri[i + 2]]);
            volume += Vector3.Dot(a, Vector3.Cross(b, c)) / 6f;
        }
        return Mathf.Abs(volume);
    }
}
