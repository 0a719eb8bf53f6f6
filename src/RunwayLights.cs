using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lights of one runway between the starts of its two ends: edge lights on both sides every
/// edgeSpacing metres and centreline lights every centerSpacing metres when the runway has them,
/// and a bar of threshold lights across each landing threshold.
/// </summary>
public class RunwayLights : MonoBehaviour
{
    public GameObject lightPrefab;
    public float edgeSpacing = 60f;
    public float centerSpacing = 30f;
    public float halfWidth = 25f;

    [HideInInspector]
    public List<Transform> lights = new List<Transform>();

    /// <summary>
    /// start1 and start2 are the world positions where the two ends begin; distance is how far
    /// the landing threshold of the first end lies from its start. Returns this object, placed at
    /// start1 and holding the lights.
    /// </summary>
    public GameObject init(Quaternion rotation, Vector3 start1, Vector3 start2, float distance, RunwayInfo runway)
    {
        transform.position = start1;
        transform.rotation = rotation;

        Vector3 along = start2 - start1;
        float length = along.magnitude;
        Vector3 dir = length > 0f ? along / length : rotation * Vector3.forward;
        Vector3 side = Vector3.Cross(Vector3.up, dir).normalized * halfWidth;

        if (runway.edgeLights)
        {
            for (float d = 0f; d <= length; d += Mathf.Max(1f, edgeSpacing))
            {
                AddLight("EdgeLight", start1 + dir * d + side);
                AddLight("EdgeLight", start1 + dir * d - side);
            }
        }
        if (runway.centerlineLights)
        {
            for (float d = 0f; d <= length; d += Mathf.Max(1f, centerSpacing))
                AddLight("CenterLight", start1 + dir * d);
        }

        float distance2 = Vector3.Distance(runway.Threshold2Position, runway.Threshold2StartPosition);
        for (int i = -2; i <= 2; i++)
        {
            AddLight("ThresholdLight", start1 + dir * distance + side * (i / 2f));
            AddLight("ThresholdLight", start2 - dir * distance2 + side * (i / 2f));
        }
        return gameObject;
    }

    private void AddLight(string lightName, Vector3 position)
    {
        GameObject light = lightPrefab != null ? Instantiate(lightPrefab) : new GameObject();
        light.name = lightName;
        light.transform.position = position;
        light.transform.SetParent(transform, true);
        lights.Add(light.transform);
    }
}
