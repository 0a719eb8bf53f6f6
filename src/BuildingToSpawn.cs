using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buildings of one sector still waiting to be spawned, and the object they go under.
/// </summary>
public class BuildingToSpawn
{
    public List<BuildingInfo> buildingsToSpawn = new List<BuildingInfo>();
    public Transform parent;
}
