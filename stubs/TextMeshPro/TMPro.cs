// Stands in for TextMeshPro (namespace TMPro): UI text that keeps its text, font size, colour and alpha; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public string text = "";
        public float fontSize = 36;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
