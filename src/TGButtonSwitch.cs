using UnityEngine;

/// <summary>
/// An on/off switch of a HUD panel; onMark shows while it is on.
/// </summary>
public class TGButtonSwitch : MonoBehaviour
{
    public bool isOn;
    public GameObject onMark;

    public void onClick()
    {
        isOn = !isOn;
        if (onMark != null)
            onMark.SetActive(isOn);
    }
}
