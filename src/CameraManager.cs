using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The aircraft's camera views. Each view is a child object, in the order of
/// TGAircraftFacade.Cameras; one is active at a time and carries the game camera.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public GameObject[] cameras;
    public TGGameCamera gameCamera;

    [HideInInspector]
    public GameObject mainCamera;
    [HideInInspector]
    public int cameraIndex = -1;
    [HideInInspector]
    public bool playerChoice;
    [HideInInspector]
    public bool doneAnim;

    private void Awake()
    {
        FindCameras();
    }

    /// <summary>
    /// Without views set in the inspector, the direct children other than the game camera are the
    /// views.
    /// </summary>
    private void FindCameras()
    {
        if (gameCamera == null)
            gameCamera = GetComponentInChildren<TGGameCamera>(true);
        if (cameras == null || cameras.Length == 0)
        {
            List<GameObject> views = new List<GameObject>();
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (gameCamera == null || child != gameCamera.transform)
                    views.Add(child.gameObject);
            }
            cameras = views.ToArray();
        }
        if (mainCamera == null && gameCamera != null)
            mainCamera = gameCamera.gameObject;
    }

    /// <summary>
    /// Switches the previous view off and the view at index on, and moves the game camera onto
    /// it. mainCamera is the game camera, or the view itself when there is no game camera.
    /// </summary>
    public void setMainCameraToCameraIndex(int index, bool playerChoice)
    {
        FindCameras();
        if (index < 0 || index >= cameras.Length)
            return;

        this.playerChoice = playerChoice;
        GameObject previous = (cameraIndex >= 0 && cameraIndex < cameras.Length) ? cameras[cameraIndex] : null;
        if (previous != null && cameraIndex != index && previous.GetComponent<AircraftCamera>() != null)
            previous.GetComponent<AircraftCamera>().disable();

        for (int i = 0; i < cameras.Length; i++)
            cameras[i].SetActive(i == index);

        GameObject selected = cameras[index];
        if (gameCamera != null)
        {
            Transform cam = gameCamera.transform;
            cam.SetParent(selected.transform, false);
            cam.localPosition = Vector3.zero;
            cam.localRotation = Quaternion.identity;
            mainCamera = gameCamera.gameObject;
        }
        else
        {
            mainCamera = selected;
        }

        if (cameraIndex != index && selected.GetComponent<AircraftCamera>() != null)
            selected.GetComponent<AircraftCamera>().enable();
        cameraIndex = index;
    }

    /// <summary>
    /// Ends the opening camera move at once: the orbit views skip their zoom in.
    /// </summary>
    public void SetDoneAnim()
    {
        doneAnim = true;
        TGMouseOrbit[] orbits = GetComponentsInChildren<TGMouseOrbit>(true);
        for (int i = 0; i < orbits.Length; i++)
            orbits[i].sumFirstDistance = 0f;
    }
}
