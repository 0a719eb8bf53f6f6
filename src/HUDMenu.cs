using UnityEngine;

/// <summary>
/// The HUD menu button: opens and closes the pause menu.
/// </summary>
public class HUDMenu : MonoBehaviour
{
    public HUDPause pauseMenu;

    public void onClick()
    {
        if (pauseMenu != null)
            pauseMenu.setPause(!pauseMenu.isPaused);
    }
}
