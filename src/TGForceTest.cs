/*
 * Holds the body still for its first 10 physics steps by zeroing its velocity, then lets it move
 * and prints its velocity every step.
 */
using UnityEngine;

public class TGForceTest : MonoBehaviour
{

    public Rigidbody myBody;
    public GameObject centerOfMass;

    public float force = 100;

    private int ctd;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    private void FixedUpdate()
    {

        if (ctd < 10)
        {
            myBody.velocity=Vector3.zero;
        }

        ctd++;

        print(myBody.velocity);
    }
}
