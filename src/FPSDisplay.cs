/*
 * Lifts the frame cap, then shows a smoothed frame time and frame rate on a label.
 */
using UnityEngine;
using UnityEngine.UI;
public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    public Text uiText;

    float msec, fps;
    // Use this for initialization
    void Start()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 500;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves a tenth of the way toward each new frame time, so 0.01 averaged with 0.02 gives
        // 0.011.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        msec = deltaTime * 1000.0f;
        fps = 1.0f / deltaTime;
        uiText.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
    }
}
