// Stand-in for the Time of Day asset's component references: the transform turning the billboards.
using UnityEngine;

[System.Serializable]
public class TOD_Components
{
    public Transform BillboardTransform;
}
