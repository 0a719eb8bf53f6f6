/*
 * Camera move that takes a fixed pose with a 25° field of view and then clears its target. Later
 * frames aim at a scene object named target_camera, once one is found, while drifting along the
 * camera's own axes.
 */
using UnityEngine;

public class CameraFront : CameraAnimation
{
    void LateUpdate()
    {
        if (target == null)
        {
            // Searched every frame until found; while none exists the camera stays still.
            GameObject TargetObj = GameObject.Find("target_camera");
            if (TargetObj != null)
                target = TargetObj.transform;
        }

        //Update Camera Position
        if (target != null)
        {
            CamTransform.Translate(new Vector3(Time.deltaTime * speed * 2, -Time.deltaTime * speed, Time.deltaTime * speed));
            CamTransform.LookAt(target);
        }
    }

    protected override void TargetUpdated(bool is_ww2)
    {
        if (target != null)
        {
            CamTransform.GetComponent<Camera>().fieldOfView = 25;
            CamTransform.position = new Vector3(37.05f, 18 + target.transform.position.y, 64.47f);
            CamTransform.eulerAngles = new Vector3(15.9506f, -145.7413f, -1.3915f);
            CamTransform.LookAt(target);

            // Cleared so that LateUpdate switches to the target_camera object rather than the
            // target passed in.
            target = null;
        }
    }
}
