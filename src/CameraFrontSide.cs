/*
 * Camera move starting at a fixed pose with a 15° field of view. Each late frame it moves forward
 * and down along its own axes and orbits the target about world up at minus speed degrees per
 * second.
 */
using UnityEngine;

public class CameraFrontSide : CameraAnimation
{
    void LateUpdate()
    {
        //Update Camera Position
        if (target != null)
        {
            // Per second this is speed/0.65 forward and speed/1.5 down; with speed 20, about 30.8
            // and 13.3.
            CamTransform.Translate(new Vector3(0, -Time.deltaTime * speed / 1.5f, Time.deltaTime * speed / 0.65f));
            CamTransform.RotateAround(target.transform.position, Vector3.up, -Time.deltaTime * speed);
            CamTransform.LookAt(target);
        }
    }

    protected override void TargetUpdated(bool is_ww2)
    {
        if (target != null)
        {
            CamTransform.GetComponent<Camera>().fieldOfView = 15;
            CamTransform.eulerAngles = new Vector3(19.11580f, 171.5092f, 7.5502f);
            CamTransform.position = new Vector3(-22.05235f, 56.38491f + target.transform.position.y, 142.6327f);
            CamTransform.LookAt(target);
        }
    }
}
