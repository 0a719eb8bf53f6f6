/*
 * Single-renderer version of the rotor flicker loop; Start tints both fast materials' _TintColor
 * with the colours scaled by 0.4, alpha included.
 */
using UnityEngine;

public class RotorScript2 : MonoBehaviour {


    public MeshRenderer fast;

    public float factor = 1;
    public Color mainColor;
    public Color stripeColor;

    void Start()
    {

        fast.materials[0].SetColor("_TintColor", mainColor*0.4f);
        fast.materials[1].SetColor("_TintColor", stripeColor*0.4f);
    }

    bool can = false;

    void piscar()
    {
        fast.enabled = false;
        Invoke("volta", 0.05f);
    }

    void volta()
    {
        fast.enabled = true;
        // Checking can here ends the loop after canPiscar(false), even if volta was already
        // pending.
        if (can)
            Invoke("piscar", Random.Range(0.5f, 3f));
    }

    public void canPiscar(bool status)
    {
        if (status)
        {
            can = true;
            Invoke("piscar", Random.Range(0.5f, 3f));
        }
        else
        {
            fast.enabled = true;
            can = false;
            CancelInvoke("piscar");
        }

    }
}
