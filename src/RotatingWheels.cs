/*
 * Spins a wheel every physics step by a per-axis Euler rotation that grows with aircraft speed,
 * and recomputes that rotation only every fifth step.
 */
using UnityEngine;

public class RotatingWheels : MonoBehaviour
{
    private	Vector3 rotation;
    public bool reverse;
	private int ctd;

    public Vector3 axis = new Vector3(0, 0, 1);

    // Start is called before the first frame update
    void Start()
    {
        rotation = new Vector3(0, 0, 0);
    }

    private void FixedUpdate()
    {
        ctd++;
        if (ctd % 5 == 0)
        {
           
			float distGround = TGAircraft.aircraftTransform.position.y;

            float speedMs = TGAircraft.aircraft.speed;

            // Speed is divided by 100 and capped at 1, then scaled by 60 degrees per step; for
            // example, speed 50 gives 30.
            float velocityClamped= speedMs/100;
            float maxVelocity = 60;

            velocityClamped = velocityClamped > 1 ? 1 : velocityClamped;

            rotation.x = (reverse ? -1 : 1) * velocityClamped * maxVelocity;
            // Above height 3 the spin is cut to a 25th on x and y and to a fifth on z.
            rotation.x = distGround > 3 ? rotation.x / 25 : rotation.x;

            rotation.y = (reverse ? -1 : 1) * velocityClamped * maxVelocity;
            rotation.y = distGround > 3 ? rotation.y / 25 : rotation.y;

            rotation.z = (reverse ? -1 : 1) * velocityClamped * maxVelocity;
            rotation.z = distGround > 3 ? rotation.z / 5 : rotation.z;

            // Axis components of 0 remove rotation on that axis, so the default spins only around
            // z.
            rotation.x = rotation.x * axis.x;
            rotation.y = rotation.y * axis.y;
            rotation.z = rotation.z * axis.z;

        }

        transform.Rotate(rotation);



    }
}
