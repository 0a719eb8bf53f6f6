/*
 * On Start, hides the renderer of blurProp's child named graph.
 */
using UnityEngine;

public class TGPropBlur : MonoBehaviour
{
    private Transform normalProp;
    public Transform blurProp;
    
	// Use this for initialization
	void Start ()
    {
        blurProp.Find("graph").GetComponent<Renderer>().enabled = false;

    }

}
