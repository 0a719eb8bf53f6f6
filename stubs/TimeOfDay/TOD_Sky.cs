// Stand-in for the Time of Day asset's sky: the caller sets Cycle.Hour, day is from 6 to 18, and
// LoadParameters reads the hour back from the sky's parameter XML (<Cycle><Hour>14.5</Hour></Cycle>).
using System.Globalization;
using System.Xml.Linq;
using UnityEngine;

public class TOD_Sky : MonoBehaviour
{
    public const float SunriseHour = 6f;
    public const float SunsetHour = 18f;

    public static TOD_Sky Instance;

    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public TOD_Components Components = new TOD_Components();

    public bool IsDay
    {
        get { return Cycle.Hour >= SunriseHour && Cycle.Hour < SunsetHour; }
    }

    public bool IsNight
    {
        get { return !IsDay; }
    }

    void Awake()
    {
        Instance = this;
        if (Components.BillboardTransform == null)
        {
            Components.BillboardTransform = new GameObject("Billboards").transform;
            Components.BillboardTransform.SetParent(transform, false);
        }
    }

    void OnEnable()
    {
        Instance = this;
    }

    public void LoadParameters(string xml)
    {
        XElement root = XDocument.Parse(xml).Root;
        XElement cycle = root.Element("Cycle") ?? root;
        XElement hour = cycle.Element("Hour");
        if (hour != null)
            Cycle.Hour = float.Parse(hour.Value, CultureInfo.InvariantCulture);
    }
}
