using UnityEngine;

/// <summary>
/// Marks the pilot's meshes, which are hidden while the view is inside the cockpit.
/// </summary>
public class TGHidePilot : MonoBehaviour
{
    public static void hidePilot(bool hide)
    {
        TGHidePilot[] pilots = FindObjectsOfType<TGHidePilot>();
        for (int i = 0; i < pilots.Length; i++)
        {
            Renderer[] renderers = pilots[i].GetComponentsInChildren<Renderer>(true);
            for (int r = 0; r < renderers.Length; r++)
                renderers[r].enabled = !hide;
        }
    }
}
