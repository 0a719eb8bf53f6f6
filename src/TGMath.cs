using UnityEngine;

public static class TGMath
{
    /// <summary>
    /// Whether segment a1-a2 crosses segment b1-b2 in the XZ plane; a crossing up to tolerance
    /// (in plane units) beyond a segment's end still counts. The crossing point is set, or zero
    /// when they do not cross.
    /// </summary>
    public static bool CheckSegmentsCrossnew(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2, out Vector3 intersection, float tolerance)
    {
        intersection = Vector3.zero;

        float ax = a2.x - a1.x, az = a2.z - a1.z;
        float bx = b2.x - b1.x, bz = b2.z - b1.z;
        float den = ax * bz - az * bx;
        if (den == 0f)
            return false;

        float ex = b1.x - a1.x, ez = b1.z - a1.z;
        float t = (ex * bz - ez * bx) / den;
        float u = (ex * az - ez * ax) / den;
        float ta = tolerance / Mathf.Sqrt(ax * ax + az * az);
        float tb = tolerance / Mathf.Sqrt(bx * bx + bz * bz);
        if (t < -ta || t > 1f + ta || u < -tb || u > 1f + tb)
            return false;

        intersection = a1 + (a2 - a1) * t;
        return true;
    }
}
