/*
 * Keeps a flare quad turned toward the game camera, refreshed every 0.2 s, and scales it to 2 for
 * aircraft sizes above 15. When blinkTime is non-zero, the child renderers' objects are switched
 * on every blinkTime seconds, starting at a random offset, and apagar switches them off 0.1 s
 * later.
 */
using UnityEngine;


public class LightManager : MonoBehaviour {

    public float blinkTime;
    public bool isBigFlare;
    MeshRenderer[] quads;
    public float aircraftSize;
    private Transform cameraTransform;
    public bool isFarol;
    void Start()
    {

        setFlareBig(aircraftSize);

        InvokeRepeating("lookAt", 0.2f, 0.2f);

        if (isFarol)
        {
            Light farolLight = gameObject.GetComponentInChildren<Light>();
            // Moves the child Light under this object's parent, so the flare's rotation and scale
            // no longer carry it.
            farolLight.gameObject.transform.parent = gameObject.transform.parent;

        }


        if (blinkTime != 0)
        {
            // Collected once here while still active; after apagar they are inactive, and this
            // lookup skips inactive objects by default.
            quads = gameObject.GetComponentsInChildren<MeshRenderer>();
            InvokeRepeating("blink", Random.Range(0, blinkTime), blinkTime);
        }
    }

    void blink()
    {
        for (int i = 0; i < quads.Length; i++)
        {
            quads[i].gameObject.SetActive(true);
        }

        Invoke("apagar", 0.1f);

    }

    void apagar()
    {

        for (int i = 0; i < quads.Length; i++)
        {
            quads[i].gameObject.SetActive(false);
        }
    }

    void lookAt()
    {
        // The camera is found lazily, and the call that finds it returns without turning, so
        // facing starts on the next tick.
        if (cameraTransform == null)
        {
            TGGameCamera gameCamera = FindObjectOfType<TGGameCamera>();
            if (gameCamera != null)
            {
                cameraTransform = gameCamera.gameObject.transform;
            }
            return;
        }

        // Points the quad's forward along the camera's back direction and its up along the
        // camera's down.
        transform.LookAt(transform.position + cameraTransform.rotation * Vector3.back, cameraTransform.rotation * -Vector3.up);

    }

    public void setFlareBig(float size)
    {
        aircraftSize = size;
        isBigFlare = size > 15;
        float bigFlareScale = 2;
        transform.localScale = new Vector3(isBigFlare ? bigFlareScale : 1, isBigFlare ? bigFlareScale : 1, isBigFlare ? bigFlareScale : 1);
    }
}
