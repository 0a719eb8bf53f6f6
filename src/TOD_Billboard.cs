/*
 * Holds size, distance, altitude and azimuth settings, and searches this object and then each
 * parent in turn for a component, returning the first match or null.
 */
using UnityEngine;

public class TOD_Billboard : MonoBehaviour
{
    public float Size = 1.0f;
    public float Distance = 1.0f;
    public float Altitude = 0.0f;
    public float Azimuth = 0.0f;

    private T GetComponentInParents<T>() where T : Component
    {
        Transform t = transform;
        var component = t.GetComponent<T>();

        while (component == null && t.parent != null)
        {
            t = t.parent;
            component = t.GetComponent<T>();
        }

        return component;
    }
}
