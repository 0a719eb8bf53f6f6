using UnityEngine;

/// <summary>
/// The camera the game renders with; it is carried by whichever camera view is selected. A new
/// flight's camera starts outside the cockpit until a cockpit view takes it.
/// </summary>
[RequireComponent(typeof(Camera))]
public class TGGameCamera : MonoBehaviour
{
    public static bool isCameraCockpit;

    public Camera gameCamera;

    private void Awake()
    {
        isCameraCockpit = false;
        if (gameCamera == null)
            gameCamera = GetComponent<Camera>();
    }
}
