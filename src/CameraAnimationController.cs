/*
 * Coordinates a set of CameraAnimation components that all drive this object's Transform, and
 * Awake disables each of them. A new target is passed to every animation. After that, either the
 * animation at cameraIndex is enabled, or the controller cycles through them, giving each its own
 * animationTotalTime before enabling the next.
 */
using UnityEngine;

public class CameraAnimationController : CameraAnimation
{
    [Space(20, order = 0)]
    public int cameraIndex = 0;
    public bool useCameraIndex = false;
    [Space(20, order = 1)]
    public CameraAnimation[] cameraAnimations;

    private int actualCameraIndex;
    public bool is_ww2 = false;

    void Start()
    {

    }

    void Awake()
    {
        // Starts at the last index so that the first ActivateNextCamera wraps to 0.
        actualCameraIndex = cameraAnimations.Length - 1;
        foreach (CameraAnimation cameraAnimation in cameraAnimations)
        {
            cameraAnimation.enabled = false;
            cameraAnimation.CamTransform = GetComponent<Transform>();
        }
    }

    protected override void TargetUpdated(bool _is_ww2)
    {
        is_ww2 = _is_ww2;

        foreach (CameraAnimation cameraAnimation in cameraAnimations)
        {
            // Animations that are disabled only store the target here; their TargetUpdated runs
            // later, when they are enabled and given the target again.
            cameraAnimation.SetTarget(target, size, is_ww2);
        }

        if(useCameraIndex == false)
        {
            // Drops any pending switch so a new target does not leave two cycles scheduled.
            CancelInvoke();

            ActivateNextCamera();
        }
        else
        {
            cameraAnimations[cameraIndex].enabled = true;
            cameraAnimations[cameraIndex].SetTarget(target, size, is_ww2);
        }
    }

    private void ActivateNextCamera()
    {
        cameraAnimations[actualCameraIndex].enabled = false;
        actualCameraIndex++;
        actualCameraIndex %= cameraAnimations.Length;
        // In ww2 mode, reaching index 7 restarts at 0, so animations from index 7 onward are never
        // shown.
        if (is_ww2 == true && actualCameraIndex == 7) { actualCameraIndex = 0; }

        cameraAnimations[actualCameraIndex].enabled = true;
        // Enabled first so that this SetTarget runs the animation's TargetUpdated placement.
        cameraAnimations[actualCameraIndex].SetTarget(target, size, is_ww2);

        Invoke("ActivateNextCamera", cameraAnimations[actualCameraIndex].animationTotalTime);
    }
}
