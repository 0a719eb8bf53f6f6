/*
 * Base class for camera moves. SetTarget stores a non-null target and size and, only while this
 * component is enabled, calls the TargetUpdated hook that subclasses override to place
 * CamTransform.
 */
using UnityEngine;

public class CameraAnimation : MonoBehaviour
{
    public Transform target;
    [HideInInspector]
    public Transform CamTransform;
    public float size = 1.0f;
    public float speed = 20.0f;
    /// <summary>
    /// Seconds CameraAnimationController keeps this animation active before switching.
    /// </summary>
    public float animationTotalTime = 8;

    void Awake()
    {

    }

    public void SetTarget(Transform newTarget, float newSize, bool is_ww2)
    {
        if( newTarget != null )
        {
            target = newTarget;
            size = newSize;
            if (enabled == true)
                TargetUpdated(is_ww2);
        }
    }

    protected virtual void TargetUpdated(bool is_ww2)
    {

    }
}
