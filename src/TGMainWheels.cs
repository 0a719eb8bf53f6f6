using UnityEngine;

/// <summary>
/// The main landing gear. On a tail-wheel aircraft, which sits nose up, it is turned level with
/// the ground.
/// </summary>
public class TGMainWheels : MonoBehaviour
{
    public void alignRotationIfTailWheel()
    {
        if (TGAircraft.aircraft != null && TGAircraft.aircraft.isTailWheel)
            transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
    }
}
