// Stands in for UnityEngine.UI (uGUI): the components keep what the game sets (colours, texts, sprites, sizes);
// CrossFadeAlpha fades over time; Button and Toggle call their listeners; a Toggle in a ToggleGroup turns the
// group's other toggles off; Slider clamps its value. Nothing is drawn or laid out.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        float fadeFrom, fadeTo, fadeTime, fadeLength = -1;
        bool fadeUnscaled;

        // Unity fades the CanvasRenderer's alpha; with no CanvasRenderer here the fade acts on color.a.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = color.a;
            fadeTo = alpha;
            fadeTime = 0;
            fadeLength = duration;
            fadeUnscaled = ignoreTimeScale;
            if (duration <= 0 || !isActiveAndEnabled)
            {
                color.a = alpha;
                fadeLength = -1;
            }
        }

        protected internal override void EngineUpdate()
        {
            if (fadeLength < 0) return;
            fadeTime += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            color.a = Mathf.Lerp(fadeFrom, fadeTo, fadeTime / fadeLength);
            if (fadeTime >= fadeLength) fadeLength = -1;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        ToggleGroup g;
        bool on;

        public ToggleGroup group
        {
            get => g;
            set
            {
                g = value;
                if (g != null && on && isActiveAndEnabled) g.NotifyToggleOn(this);
            }
        }

        // As Unity's with allowSwitchOff false: the last toggle on in an active group stays on (and still reports).
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (g != null && g.isActiveAndEnabled && isActiveAndEnabled && (on || !g.AnyTogglesOn()))
                {
                    on = true;
                    g.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(on);
            }
        }
    }

    // Its toggles are the active, enabled scene toggles whose group is this one.
    public class ToggleGroup : UIBehaviour
    {
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in FindObjectsOfType<Toggle>())
            {
                if (t != toggle && t.group == this && t.isActiveAndEnabled) t.isOn = false;
            }
        }

        public bool AnyTogglesOn() => Array.Exists(FindObjectsOfType<Toggle>(), t => t.group == this && t.isActiveAndEnabled && t.isOn);
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue; // the top stays at 1
        float v;

        public float value
        {
            get => v;
            set
            {
                float c = Mathf.Clamp(value, minValue, 1f);
                if (c == v) return;
                v = c;
                onValueChanged.Invoke(c);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredHeight = -1;
    }

    public class CanvasScaler : UIBehaviour
    {
    }
}
