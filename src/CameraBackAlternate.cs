/*
 * Camera move that starts at a fixed pose lifted by the target's height, with a 15° field of view.
 * It then orbits the target about world up at speed degrees per second.
 */
using UnityEngine;

public class CameraBackAlternate : CameraAnimation
{

    void Start()
    {

    }

    void LateUpdate()
    {
        //Update Camera Position
        if (target != null)
        {
            CamTransform.LookAt(target);
            CamTransform.RotateAround(target.transform.position, Vector3.up, Time.deltaTime * speed);
        }
    }

    protected override void TargetUpdated(bool is_ww2)
    {
        if (target != null)
        {
            CamTransform.GetComponent<Camera>().fieldOfView = 15;
            CamTransform.position = new Vector3(-85.02218f, 51 + target.transform.position.y, -193.8261f);
            CamTransform.eulerAngles = new Vector3(15.58430f, 22.32410f, 1.365262f);
            // Called last, so the preset Euler angles are replaced by a direct aim at the target.
            CamTransform.LookAt(target);
        }
    }
}
