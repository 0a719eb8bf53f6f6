/*
 * Moves a wheel collider's transform against a fixed pivot. The pivot is created at the wheel's
 * start pose, then reparented to the wheel's parent. A debounced grounded flag records the pivot
 * height while the wheel is on the ground. The wheel is then shifted by how far the pivot has
 * risen since that record, clamped between the recorded height and the pivot.
 */
using UnityEngine;

public class TGSuspensionTest : MonoBehaviour
{
    private WheelCollider wheel;

    private float lastYGrounded;

    private Transform firstPivot;

    private bool forceGrounded=true;

    private int ctdGround;

    private bool canMove;

    // Start is called before the first frame update
    void Start()
    {

        wheel = GetComponentInChildren<WheelCollider>();

        GameObject _pivot = new GameObject("Pivot");

        // Parenting to the wheel first puts the pivot at the wheel's pose, and moving it under the
        // wheel's parent keeps it in place as the wheel moves.
        _pivot.transform.parent = wheel.transform;

        _pivot.transform.localPosition = Vector3.zero;
        _pivot.transform.localEulerAngles = Vector3.zero;

        _pivot.transform.parent = wheel.transform.parent;

        firstPivot = _pivot.transform;

    }

    // Update is called once per frame
    void Update()
    {

        int maxCtd = 10;

        // The counter moves by one each frame within 0 to 10, and forceGrounded changes only at
        // those ends, after 10 frames of steady contact or no contact.
        ctdGround = wheel.isGrounded? ctdGround + 1 : ctdGround - 1;
        ctdGround = ctdGround <= 0 ? 0 : ctdGround >= maxCtd ? maxCtd : ctdGround;

        forceGrounded = ctdGround == 0 ? false : ctdGround == maxCtd ? true : forceGrounded;


        if (forceGrounded) {
            
            lastYGrounded = firstPivot.position.y;

            canMove = true;
        }

        if (canMove) { 

        float dist= firstPivot.position.y - lastYGrounded;

        float diffToFirstPivot = Mathf.Abs(wheel.transform.position.y-firstPivot.position.y);

        // The shift applies only while the wheel is within 1 unit vertically of the pivot.
        if (diffToFirstPivot < 1)
        {
            wheel.transform.position = new Vector3(wheel.transform.position.x, wheel.transform.position.y - dist, wheel.transform.position.z);
        }

        if (wheel.transform.position.y < lastYGrounded)
        {


                wheel.transform.position = new Vector3(wheel.transform.position.x, lastYGrounded,
                    wheel.transform.position.z);
        }

        if (wheel.transform.position.y > firstPivot.position.y)
        {
                wheel.transform.position = new Vector3(wheel.transform.position.x, firstPivot.position.y, wheel.transform.position.z);
            }


        }




    }
}
