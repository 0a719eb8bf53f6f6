using UnityEngine;

/// <summary>
/// Orbit view: stays distance behind the target along its heading, raised by alturaCamera times
/// the distance, looking at it. A one-finger drag turns the view around the target. The view
/// starts sumFirstDistance farther out and closes in on distance.
/// </summary>
public class TGMouseOrbit : MonoBehaviour
{
    public Transform target;
    public float distance = 20f;
    public float sumFirstDistance;
    public float zoomInSpeed = 0.5f;
    public float alturaCamera = 0.25f;
    public float dragSpeed = 0.2f;

    [HideInInspector]
    public float angle;

    private void LateUpdate()
    {
        if (target == null && TGAircraft.aircraft != null)
            target = TGAircraft.aircraftTransform;
        if (target == null)
            return;

        if (Input.touchCount == 1)
            angle += Input.GetTouch(0).deltaPosition.x * dragSpeed;

        float d = distance + sumFirstDistance;
        Quaternion heading = Quaternion.Euler(0f, target.eulerAngles.y + angle, 0f);
        transform.position = target.position + heading * new Vector3(0f, d * alturaCamera, -d);
        transform.LookAt(target);

        sumFirstDistance = Mathf.Lerp(sumFirstDistance, 0f, zoomInSpeed * Time.deltaTime);
    }
}
