using UnityEngine;

/// <summary>
/// Plays the interface click. After a click, further clicks stay silent for timerSound frames.
/// </summary>
public class HUDClickSound : MonoBehaviour
{
    public static int timerSound;

    public AudioSource clickSound;

    static HUDClickSound instance;
    static int lastClickFrame;

    void Awake()
    {
        instance = this;
        lastClickFrame = int.MinValue / 2;
    }

    public static void playClickSound()
    {
        if (instance == null)
            return;
        if (Time.frameCount - lastClickFrame <= timerSound)
            return;
        lastClickFrame = Time.frameCount;

        if (instance.clickSound != null)
            instance.clickSound.Play();
    }
}
