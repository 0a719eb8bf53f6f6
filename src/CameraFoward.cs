/*
 * Camera move that starts at a fixed pose with a 20° field of view. Each late frame it closes in
 * on the target at speed units per second while drifting left and up, keeping the target in view.
 */
using UnityEngine;

public class CameraFoward : CameraAnimation
{

    void Start()
    {

    }

    void LateUpdate()
    {
        //Update Camera Position
        if (target != null)
        {
            CamTransform.position = Vector3.MoveTowards(CamTransform.position, target.position, Time.deltaTime * speed);
            // Drift per second is speed/2 left and speed/20 up; with speed 20 that is 10 left and
            // 1 up.
            CamTransform.Translate(new Vector3((-10 * Time.deltaTime * speed) / 20, (1 * Time.deltaTime * speed) / 20, 0));
            CamTransform.LookAt(target);
        }
    }

    protected override void TargetUpdated(bool is_ww2)
    {
        if (target != null)
        {
            CamTransform.GetComponent<Camera>().fieldOfView = 20;
            CamTransform.position = new Vector3(199.729f, 74.56721f + target.transform.position.y, -104.9677f);
            CamTransform.eulerAngles = new Vector3(15.9486f, -55.6524f, 358.8562f);
            CamTransform.LookAt(target);
        }
    }
}
