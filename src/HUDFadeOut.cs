using UnityEngine;

/// <summary>
/// A full-screen cover: fadeOut(true) fades it away over fadeTime seconds and then switches it
/// off, fadeOut(false) brings it back.
/// </summary>
public class HUDFadeOut : MonoBehaviour
{
    public CanvasGroup group;
    public float fadeTime = 1f;

    [HideInInspector]
    public bool fadingOut;

    private static HUDFadeOut instance;

    private void Awake()
    {
        instance = this;
        if (group == null)
            group = GetComponent<CanvasGroup>();
    }

    public static void fadeOut(bool fadingOut)
    {
        if (instance == null)
            instance = FindObjectOfType<HUDFadeOut>();
        if (instance == null)
            return;
        instance.fadingOut = fadingOut;
        instance.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (group != null)
            group.alpha = Mathf.MoveTowards(group.alpha, fadingOut ? 0f : 1f, Time.deltaTime / fadeTime);
        if (fadingOut && (group == null || group.alpha <= 0f))
            gameObject.SetActive(false);
    }
}
