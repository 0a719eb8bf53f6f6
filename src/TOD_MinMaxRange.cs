using UnityEngine;

/// <summary>
/// Limits how low a value can go.
/// </summary>
public class TOD_MinAttribute : PropertyAttribute
{
    /// <summary>
    /// Holds the lower bound given in the attribute, as in [TOD_Min(0)].
    /// </summary>
    public float min;

    public TOD_MinAttribute(float min)
    {
        this.min = min;
    }
}

/// <summary>
/// Limits how high a value can go.
/// </summary>
public class TOD_MaxAttribute : PropertyAttribute
{
    public float max;

    public TOD_MaxAttribute(float max)
    {
        this.max = max;
    }
}

/// <summary>
/// Limits the value to specific range.
/// </summary>
public class TOD_RangeAttribute : PropertyAttribute
{
    public float min;
    public float max;

    /// <summary>
    /// min and max are stored as given, and min &lt;= max is not checked.
    /// </summary>
    public TOD_RangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
