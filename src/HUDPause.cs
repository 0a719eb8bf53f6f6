using UnityEngine;

/// <summary>
/// The pause menu: shown while the game is paused. Firstpaused tells that the player has paused
/// at least once.
/// </summary>
public class HUDPause : MonoBehaviour
{
    [HideInInspector]
    public bool isPaused;
    [HideInInspector]
    public bool Firstpaused;

    public void setPause(bool pause)
    {
        isPaused = pause;
        if (pause)
            Firstpaused = true;
        Time.timeScale = pause ? 0f : 1f;
        gameObject.SetActive(pause);
    }
}
