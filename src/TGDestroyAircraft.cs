using UnityEngine;

/// <summary>
/// The aircraft's wreck state and the sparks its airframe makes where it scrapes along a surface.
/// A dead aircraft is frozen by TGAircraft.
/// </summary>
public class TGDestroyAircraft : MonoBehaviour
{
    public bool isAirplaneDead;
    public GameObject[] sparks = new GameObject[0];

    public void updateSparkePosition(int index, Vector3 position, bool active)
    {
        if (index < 0 || index >= sparks.Length || sparks[index] == null)
            return;
        sparks[index].transform.position = position;
        sparks[index].SetActive(active);
    }
}
