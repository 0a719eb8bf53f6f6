/*
 * Camera move starting at a fixed pose with a 20° field of view. Once an object named CAMERACabine
 * exists, the camera is shifted once by the cabin's local height. After that it drifts in its own
 * axes and orbits the target at half speed in the negative direction, aiming at the cabin instead
 * of the target.
 */
using UnityEngine;

public class CameraRotateTop : CameraAnimation
{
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
            // The one-time shift happens only on the frame the cabin is first found; until then
            // the camera stays still.
            if(cabin != null)
                CamTransform.Translate(new Vector3(-cabin.transform.localPosition.y, 0, 0));
        }

        if (target != null && cabin != null)
        {
            CamTransform.Translate(new Vector3(Time.deltaTime * speed, -Time.deltaTime * speed, Time.deltaTime * speed));
            CamTransform.RotateAround(target.transform.position, Vector3.up, -Time.deltaTime * speed / 2);
            // Aims at the cabin while the orbit centre stays the target.
            CamTransform.LookAt(cabin.transform);
        }
    }

    protected override void TargetUpdated(bool is_ww2)
    {
        if (target != null)
        {
            CamTransform.GetComponent<Camera>().fieldOfView = 20;
            CamTransform.eulerAngles = new Vector3(36.579f, 207.4793f, 1.0806f);
            CamTransform.position = new Vector3(47.85692f, 82.20704f + target.transform.position.y, 108.6002f);
            CamTransform.LookAt(target);
        }
    }
}
