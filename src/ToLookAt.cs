using UnityEngine;

/// <summary>
/// Points this object at target each frame, then applies the ajuste rotation.
/// </summary>
public class ToLookAt : MonoBehaviour
{
    public Transform target;
    public Vector3 ajuste = new Vector3(0, 90, 0); // normalmente para luzes, utiliza 180,180,0

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            transform.LookAt(target);
            transform.Rotate(ajuste);
        }
    }
}
