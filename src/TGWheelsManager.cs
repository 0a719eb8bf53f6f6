using UnityEngine;

/// <summary>
/// Ground contact of the aircraft, read from the WheelColliders under it (an inactive wheel does
/// not touch).
/// </summary>
public class TGWheelsManager : MonoBehaviour
{
    public WheelCollider[] wheels;

    private int WheelsOnGround()
    {
        if (wheels == null || wheels.Length == 0)
            wheels = GetComponentsInChildren<WheelCollider>(true);
        int count = 0;
        for (int i = 0; i < wheels.Length; i++)
        {
            if (wheels[i] != null && wheels[i].gameObject.activeInHierarchy && wheels[i].isGrounded)
                count++;
        }
        return count;
    }

    public bool isGrounded()
    {
        return WheelsOnGround() > 0;
    }

    public bool anyHitsGround()
    {
        return WheelsOnGround() > 0;
    }

    public bool isGroundedTwoWheelsOrMore()
    {
        return WheelsOnGround() >= 2;
    }
}
