/*
 * Camera move that jumps to a fixed pose raised by the target's height, with a 20° field of view.
 * Each late frame it then moves right, down and back along its own axes while aiming at the
 * target.
 */
using UnityEngine;

public class CameraBack : CameraAnimation
{

    void Start()
    {

    }

    void LateUpdate()
    {
        //Update Camera Position
        if (target != null)
        {
            // Per second the camera moves speed units on each axis; with speed 20 that is 20
            // right, 20 down and 20 back.
            CamTransform.Translate(new Vector3(Time.deltaTime * speed, -Time.deltaTime * speed, -Time.deltaTime * speed));
            CamTransform.LookAt(target);
        }
    }

    protected override void TargetUpdated(bool is_ww2)
    {
        if (target != null)
        {
            CamTransform.GetComponent<Camera>().fieldOfView = 20;
            CamTransform.LookAt(target);
            CamTransform.position = new Vector3(-87.4f, 64.9f + target.transform.position.y, -91.10f);
            CamTransform.eulerAngles = new Vector3(24.17890f, 44.40367f, 7.447601f);
        }
    }
}
