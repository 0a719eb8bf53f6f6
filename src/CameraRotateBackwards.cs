/*
 * Camera move starting at a fixed pose with a 20° field of view. Each late frame it moves right
 * and forward along its own axes, orbits the target about world up at speed degrees per second,
 * and aims at the target.
 */
using UnityEngine;

public class CameraRotateBackwards : CameraAnimation
{
    void Start()
    {
    }

    void LateUpdate()
    {
        //Update Camera Position
        if (target != null)
        {
            // Moves speed units per second on x and z; with speed 20 that is 20 each.
            CamTransform.Translate(new Vector3(Time.deltaTime * speed, 0, Time.deltaTime * speed));
            CamTransform.RotateAround(target.transform.position, Vector3.up, Time.deltaTime * speed);
            CamTransform.LookAt(target);
        }
    }

    protected override void TargetUpdated(bool is_ww2)
    {
        if (target != null)
        {
            CamTransform.GetComponent<Camera>().fieldOfView = 20;
            CamTransform.eulerAngles = new Vector3(18.47840f, -56.2299f, -2.9998f);
            CamTransform.position = new Vector3(95.67728f, 45.39730f + target.transform.position.y, -65.49682f);
            CamTransform.LookAt(target);
        }
    }
}
