using UnityEngine;

/// <summary>
/// Spins the object about the world up axis at 200 degrees per second.
/// </summary>
public class FSUfo : MonoBehaviour
{
    private Transform MyTransform;

    private void Start()
    {
        MyTransform = GetComponent<Transform>();
    }

    // Update is called once per frame
    private void Update()
    {
        MyTransform.Rotate(0, 200 * Time.deltaTime, 0, Space.World);
    }
}
