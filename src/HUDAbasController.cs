using UnityEngine;

/// <summary>
/// The HUD tab bar: at most one of its tabs (HUDButtonAba) is open at a time.
/// </summary>
public class HUDAbasController : MonoBehaviour
{
    public void closeAll()
    {
        HUDButtonAba[] tabs = GetComponentsInChildren<HUDButtonAba>(true);
        for (int i = 0; i < tabs.Length; i++)
            tabs[i].setPressed(false);
    }
}
