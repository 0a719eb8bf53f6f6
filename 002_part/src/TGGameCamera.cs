using UnityEngine;

/// <summary>
/// The camera the game renders with; it is carried by whichever camera view is selected.
/// </summary>
[RequireComponent(typeof(Camera))]
public class TGGameCamera : MonoBehaviour
{
    public static bool isCameraCockpit;

    public Camera gameCamera;

    private void Awake()
    {
        if (gameCamera == null)
            gameCamera = GetComponent<Camera>();
    }
}
