using UnityEngine;

/// <summary>
/// One point of the route on the GPS: the fix and the city whose fixes hold it.
/// </summary>
public class RoutePartInfo : MonoBehaviour
{
    public string city;
    public GameObject fixGameObject;
    public FixInfo fixInfo;
}
