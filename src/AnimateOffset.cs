/*
 * Scrolls a RawImage's texture sideways by advancing its uvRect x by scrollSpeed per second; Start
 * disables the component when no image is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimateOffset : MonoBehaviour
{
    public float scrollSpeed = 0.5f;
    public RawImage image;

    private float offset;
    private Rect uv;

    void Start()
    {
        if (image == null)
        {
            enabled = false;
        }
    }

    void Update()
    {
        offset += Time.deltaTime * scrollSpeed;
        // Shifts by 2 to keep offset within [-1, 1]: 1.05 becomes -0.95.
        offset = (offset > 1.0f) ? offset - 2.0f : ((offset < -1.0f) ?  offset + 2.0f : offset);

        uv = image.uvRect;
        uv.x = offset;
        image.uvRect = uv;
    }
}
