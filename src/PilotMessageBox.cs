using UnityEngine;
using TMPro;

/// <summary>
/// A pilot's message shown on the menu for a few seconds.
/// </summary>
public class PilotMessageBox : MonoBehaviour
{
    public GameObject panel;
    public TextMeshProUGUI messageText;
    public float showSeconds = 4f;

    public void ShowMessage(string msg)
    {
        if (messageText != null)
            messageText.text = msg;
        panel.SetActive(true);

        CancelInvoke("Hide");
        Invoke("Hide", showSeconds);
    }

    void Hide()
    {
        panel.SetActive(false);
    }
}
