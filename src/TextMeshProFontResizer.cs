/*
 * Shrinks or grows a TextMeshPro label against the box size and font size it had in Awake, so
 * SetScale must not run before Awake.
 */
using UnityEngine;
using TMPro;


public class TextMeshProFontResizer : MonoBehaviour
{
    private float originalX;
    private float originalY;

    private float originalFontSize;

    private RectTransform myRectTransform;
    private TextMeshProUGUI myText;

    private void Awake()
    {
        myRectTransform = GetComponent<RectTransform>();

        originalX = myRectTransform.sizeDelta.x;
        originalY = myRectTransform.sizeDelta.y;

        myText = GetComponent<TextMeshProUGUI>();
        originalFontSize = myText.fontSize;
    }

    public void SetScale(float scale)
    {
        // Divides by scale, so the effect is inverse: scale 2 turns a 200-wide box and a 30-point
        // font into 100 and 15.
        myRectTransform.sizeDelta = new Vector2((originalX * 1) / scale, (originalY * 1) / scale);
        myText.fontSize = originalFontSize * ((1) / scale);
    }

    public void Activate(bool activate)
    {
        gameObject.SetActive(activate);
    }
}
