using UnityEngine;

/// <summary>
/// Hides the HUD panels (for a clean shot) and shows them again, one click each.
/// </summary>
public class HUDHidePanels : MonoBehaviour
{
    public GameObject[] panels = new GameObject[0];
    public bool isToHide;

    public void onClick()
    {
        isToHide = !isToHide;
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i] != null)
                panels[i].SetActive(!isToHide);
        }
    }
}
