/*
 * Holds references to control-surface and gear animations plus flap and gear timing fields, and on
 * Start only stops the Animation component on its own object.
 */
using UnityEngine;

public class TGPlaneAnimation : MonoBehaviour
{
    //DECLARAR AS ANIMAÇÕES
    public Animation aileronAnimation;
    public Animation rudderAnimation;
    public Animation elevatorAnimation;
    public Animation flapsAnimation;
    public Animation gearAnimation;
    public float gearTime = 0;
    public float[] flapsPos;
    public int flapInt;
    public float FlapTime;

    void Start()
    {
         
        GetComponent<Animation>().Stop();
    }
    
}
