/*
 * Tips are shown through the static FSsetText, which reaches the scene's FSHudTip (found on demand
 * if Awake has not run) and schedules Hide to close the panel showTime seconds later; Hide leaves
 * tipText and currentText as they are.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The flight-school tip line of the HUD: a tip shows for showTime seconds.
/// </summary>
public class FSHudTip : MonoBehaviour
{
    public static string currentText;

    public Text tipText;
    public GameObject panel;
    public float showTime = 5f;

    private static FSHudTip instance;

    private void Awake()
    {
        instance = this;
    }

    public static void FSsetText(string text)
    {
        // currentText is kept even when no FSHudTip exists, so the last tip is still readable.
        currentText = text;
        if (instance == null)
            instance = FindObjectOfType<FSHudTip>();
        if (instance == null)
            return;
        if (instance.tipText != null)
            instance.tipText.text = text;
        if (instance.panel != null)
            instance.panel.SetActive(true);
        // Cancelling first restarts the timer: a tip set while another shows stays a full showTime
        // instead of closing at the earlier tip's time.
        instance.CancelInvoke("Hide");
        instance.Invoke("Hide", instance.showTime);
    }

    private void Hide()
    {
        if (panel != null)
            panel.SetActive(false);
    }
}
