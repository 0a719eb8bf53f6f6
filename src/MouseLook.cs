using UnityEngine;

/// <summary>
/// Looks around from a fixed camera view with a one-finger drag, within limits; centerView turns
/// back to the view's own direction.
/// </summary>
public class MouseLook : MonoBehaviour
{
    public float sensitivity = 0.2f;
    public float maxYaw = 120f;
    public float maxPitch = 60f;

    private Quaternion rest;
    private bool restTaken;
    private float yaw;
    private float pitch;

    private void TakeRest()
    {
        if (!restTaken)
        {
            rest = transform.localRotation;
            restTaken = true;
        }
    }

    private void Awake()
    {
        TakeRest();
    }

    public void centerView()
    {
        TakeRest();
        yaw = 0f;
        pitch = 0f;
        transform.localRotation = rest;
    }

    private void Update()
    {
        if (Input.touchCount != 1)
            return;
        Vector2 delta = Input.GetTouch(0).deltaPosition;
        yaw = Mathf.Clamp(yaw + delta.x * sensitivity, -maxYaw, maxYaw);
        pitch = Mathf.Clamp(pitch - delta.y * sensitivity, -maxPitch, maxPitch);
        transform.localRotation = rest * Quaternion.Euler(pitch, yaw, 0f);
    }
}
