using UnityEngine;

/// <summary>
/// A HUD tab: a click opens its drawer (gaveta) and closes the other tabs, or closes it when open.
/// </summary>
public class HUDButtonAba : MonoBehaviour
{
    public GameObject gaveta;
    public bool isButtonPressed;

    public void onClick()
    {
        bool open = !isButtonPressed;
        HUDAbasController bar = GetComponentInParent<HUDAbasController>();
        if (bar != null)
            bar.closeAll();
        setPressed(open);
    }

    public void setPressed(bool pressed)
    {
        isButtonPressed = pressed;
        if (gaveta != null)
            gaveta.SetActive(pressed);
    }
}
