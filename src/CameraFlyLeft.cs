/*
 * Camera move that starts at a fixed pose with a 15° field of view. Once an object named
 * CAMERACabine exists, each late frame the camera slides left and slightly down. At the same time
 * it circles that object on a tilted axis while aiming at the target.
 */
using UnityEngine;

public class CameraFlyLeft : CameraAnimation
{
    /// <summary>
    /// Looked up lazily in LateUpdate; until it is found the camera does not move.
    /// </summary>
    private GameObject cabin;

    void Start()
    {
    }

    void LateUpdate()
    {
        //Update Camera Position
        if (cabin == null)
        {
            cabin = GameObject.Find("CAMERACabine");
            // Runs once, when the cabin is first found: shifts the camera along its local x by
            // minus the cabin's local y.
            if (cabin != null)
                CamTransform.Translate(new Vector3(-cabin.transform.localPosition.y, 0, 0));
        }

        if (target != null && cabin != null)
        {
            CamTransform.Translate(new Vector3(-Time.deltaTime * speed, -Time.deltaTime * speed / 4, 0));
            // The axis (0, 1, 0.25) tilts the orbit; the angle is half of speed per second, in the
            // negative direction.
            CamTransform.RotateAround(cabin.transform.position, new Vector3(0, 1, 0.25f), -Time.deltaTime * speed / 2);
            CamTransform.LookAt(target);
        }
    }

    protected override void TargetUpdated(bool is_ww2)
    {
        if (target != null)
        {
            CamTransform.GetComponent<Camera>().fieldOfView = 15;
            CamTransform.position = new Vector3(146.6059f, 56.67799f + target.transform.position.y, -13.59322f);
            CamTransform.eulerAngles = new Vector3(16.56200f, -65.6701f, 0.3148f);
            CamTransform.LookAt(target);
        }
    }
}
