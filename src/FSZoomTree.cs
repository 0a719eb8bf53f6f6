/*
 * Zooms and pans a map, Content inside Scroll, through a two-finger pinch, a slider, or a scripted
 * zoom onto SelectedObj. While FadeInZoom is set, Update raises scale to 0.8 and then centres the
 * selected object. Otherwise a pinch changes scale, turns off scrolling and the slider, and calls
 * DoMapScale. DoMapScale applies the new scale around the pinch point and clamps the content to
 * the visible area. UpdateSize sets the slider value as the scale directly. All three paths share
 * scale, and ZoomSlider is set back to it after a pinch.
 */
using UnityEngine;
using UnityEngine.UI;

public class FSZoomTree : MonoBehaviour
{
    public RectTransform Content;
    public Slider ZoomSlider;

    float maxValueX;
    float maxValueY;

    const float worldMapMaxZoom = 1.0f;
    public bool changed;

    /// <summary>
    /// Scale change for each pixel of change in the pinch distance: pinching 10 pixels closer
    /// lowers scale by 0.5.
    /// </summary>
    public float perspectiveZoomSpeed = 0.05f;
    public float scale = 0.5f;
    /// <summary>
    /// Lower bound for pinch zoom. The upper bound is 1, or 15 when OpenedCity is set.
    /// </summary>
    float minScale = 0.17f;
    bool enablezoom = true;
    private bool OpenedCity;
    private RectTransform scrollTransform;
    private RectTransform canvasTransform;
    private Vector2 TouchPos = Vector2.zero;
    public ScrollRect Scroll;
    public bool FadeInZoom;
    public Transform SelectedObj;
    public Image FadeImg;

    // Use this for initialization
    void Start ()
    {
        scrollTransform = Scroll.GetComponent<RectTransform>();
        canvasTransform = Scroll.transform.parent.GetComponent<RectTransform>();

        FadeImg.enabled = true;
    }

    public void UpdateSize()
    {
        // Z stays 1 so only the 2D size changes. Unlike DoMapScale, this does not recentre or
        // clamp the content.
        Content.localScale = new Vector3(ZoomSlider.value, ZoomSlider.value, 1);

    }

    // Update is called once per frame
    void Update ()
    {
        if (FadeInZoom)
        {
            if (scale < 0.8f)
            {
                // Grows by 2 per second, so going from 0.5 to 0.8 takes about 0.15 seconds.
                scale += Time.deltaTime * 2;
            }
            if (scale >= 0.79f)
            {
                scale = 0.8f;
                FadeInZoom = false;
                ZoomSlider.value = 0.8f;
                // Negating the selected object's local position, scaled, moves the content so that
                // object sits at the content anchor.
                Content.anchoredPosition = SelectedObj.GetComponent<RectTransform>().localPosition * -scale;
            }
        }
        if (enablezoom && !FadeInZoom)
        {
            if (Input.touchCount == 2)
            {
                // Store both touches.
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                // Find the position in the previous frame of each touch.
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                // Find the difference in the distances between each frame.
                float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

                // A change in distance between the two touches of half a pixel or less is ignored.
                if (prevTouchDeltaMag - touchDeltaMag > 0.5F || prevTouchDeltaMag - touchDeltaMag < -0.5F)
                {
                    // ... change the orthographic size based on the change in distance between the touches.
                    scale -= deltaMagnitudeDiff * perspectiveZoomSpeed;

                    if (!OpenedCity)
                        scale = Mathf.Clamp(scale, minScale, worldMapMaxZoom);
                    else
                        scale = Mathf.Clamp(scale, minScale, 15);

                    changed = true;
                    // Scrolling and the slider stay off while the pinch lasts and come back on any
                    // frame without exactly two touches.
                    Scroll.enabled = false;
                    ZoomSlider.enabled = false;
                    TouchPos = (touchZero.position + touchOne.position) / 2;
                }
            }
            else
            {
                changed = false;
                Scroll.enabled = true;
                ZoomSlider.enabled = true;
            }

            // changed holds only for pinch frames, so the slider tracks scale only during a pinch.
            if (changed)
            {
                DoMapScale(Vector3.zero);
                ZoomSlider.value = scale;
            }
        }
    }

    public Vector3 DoMapScale(Vector3 ForcePoint)
    {
        Vector2 touchpos = Vector2.zero;
        // A zero ForcePoint means the live pointer is used: the pinch midpoint on mobile, the
        // mouse elsewhere.
        if (ForcePoint == Vector3.zero)
        {
            if (TGTools.isMobilePlatform())
            {
                touchpos = TouchPos;
            }
            else
            {
                touchpos = Input.mousePosition;
            }
        }
        else
        {
            touchpos = ForcePoint;
        }

        // The content is treated as a square with this side length at scale 1.
        float contentSize = 8392.868f;

        // Pointer offset in screen pixels from the centre of the scroll view, measured against the
        // content's current offset.
        float moveX = touchpos.x - (Screen.width - Mathf.Abs(scrollTransform.offsetMax.x) * canvasTransform.localScale.x) / 2 - (Mathf.Abs(scrollTransform.offsetMin.x) * canvasTransform.localScale.x) - (Content.anchoredPosition.x * canvasTransform.localScale.x);
        float moveY = touchpos.y - (Screen.height - Mathf.Abs(scrollTransform.offsetMax.y) * canvasTransform.localScale.y) / 2 - (Mathf.Abs(scrollTransform.offsetMin.y) * canvasTransform.localScale.y) - (Content.anchoredPosition.y * canvasTransform.localScale.y);

        float sizeX = contentSize * Content.localScale.x * canvasTransform.localScale.x;
        float sizeY = contentSize * Content.localScale.y * canvasTransform.localScale.y;

        // Computed with the old localScale, before it changes, so the difference below gives how
        // far the point under the pointer moves.
        float moveX2 = moveX / sizeX * contentSize * Content.localScale.x;
        float moveY2 = moveY / sizeY * contentSize * Content.localScale.y;

        Content.localScale = new Vector2(scale, scale);
        // Half of how far the scaled content overflows the visible area; the position is clamped
        // to plus or minus this value.
        maxValueX = (contentSize * scale - (canvasTransform.sizeDelta.x - (Mathf.Abs(scrollTransform.offsetMin.x) + Mathf.Abs(scrollTransform.offsetMax.x)))) / 2;
        maxValueY = (contentSize * scale - (canvasTransform.sizeDelta.y - (Mathf.Abs(scrollTransform.offsetMin.y) + Mathf.Abs(scrollTransform.offsetMax.y)))) / 2;

        // The shift equals move*(new/old-1)/canvas scale, so the point under the pointer stays in
        // place. For example, zooming from 0.5 to 1 with moveX 100 and canvas scale 1 lowers x by
        // 100.
        Content.anchoredPosition = new Vector2(Mathf.Clamp(Content.anchoredPosition.x - ((moveX / sizeX * contentSize * Content.localScale.x) - moveX2), -maxValueX, maxValueX), Mathf.Clamp(Content.anchoredPosition.y - ((moveY / sizeY * contentSize * Content.localScale.y) - moveY2), -maxValueY, maxValueY));

        return touchpos;
    }

}
