/*
 * Holds a rotor's slow and fast renderers, each with main and stripe materials tinted through
 * propertyName, the property RotorManager also reads; the alphas set here are later overwritten by
 * RotorManager. canPiscar(true) starts a loop: piscar hides both renderers for 0.05 s, and volta
 * shows them and schedules the next piscar 0.5 to 3 s later.
 */
using UnityEngine;

public class RotorScript : MonoBehaviour {

    public MeshRenderer slow;

    public MeshRenderer fast;

    public float factor=1;
    public Color mainColor;
    public Color stripeColor;

    public static string propertyName = "_Color";

	void Start () {

        ChangeColor();
	
	}
    public void ChangeColor()
    {
        mainColor.a = 0.65f;
        stripeColor.a = 0.55f;
        slow.materials[0].SetColor(propertyName, mainColor);
        slow.materials[1].SetColor(propertyName, stripeColor);

        fast.materials[0].SetColor(propertyName, mainColor);
        fast.materials[1].SetColor(propertyName, stripeColor);
    }

    bool can = false;

    void piscar()
    {
        slow.enabled = false;
        fast.enabled = false;
        Invoke("volta", 0.05f);
    }

    void volta()
    {
        slow.enabled = true;
        fast.enabled = true;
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
            slow.enabled = true;
            fast.enabled = true;
            can = false;
            CancelInvoke("piscar");
        }

    }
}
