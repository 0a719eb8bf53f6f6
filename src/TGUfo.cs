/*
 * Runs a scripted scene in which an object found by name is lifted and spun while the orbit camera
 * follows it; a light then shrinks away and the camera returns to its previous target. Start
 * stores the old camera target, points TGMouseOrbit at the object and gives the object a random
 * heading. Update waits 200 frames and then raises firstY by 0.005 every frame, with thresholds on
 * firstY starting the sound, the light shrink and the hiding.
 */
using UnityEngine;

public class TGUfo : MonoBehaviour
{
    Transform vacaTransform;
    Transform oldTarget;
    TGMouseOrbit mouseOrbit;
    Transform lightFarol;
    public AudioSource cow;

    int ctd = 0;
    bool executar = false;
    bool executarLight = false;
    float firstY = 0.0f;

    bool tocouSom = false;

    // Start is called before the first frame update
    void Start()
    {
        GameObject vacaObj = GameObject.Find("[BONECOW]001");
        GameObject lightObj = GameObject.Find("[LIGHT_FAROL]014");
        if (vacaObj != null)
        {
            vacaTransform = vacaObj.transform;
            lightFarol = lightObj.transform;
            firstY = vacaTransform.transform.localPosition.y;
            executar = true;
        }
        mouseOrbit = FindObjectOfType<TGMouseOrbit>();
        mouseOrbit.sumFirstDistance += mouseOrbit.distance / 2;
        oldTarget = mouseOrbit.target;
        mouseOrbit.target = vacaTransform;
        mouseOrbit.alturaCamera = 0.1f;
        vacaTransform.transform.eulerAngles = new Vector3(vacaTransform.transform.eulerAngles.x, Random.Range(0, 180), vacaTransform.transform.eulerAngles.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (!executar) return;
        ctd++;

        // Counted in frames, so the wait and the rise speed depend on frame rate; 200 frames is
        // about 3.3 s at 60 fps.
        if (ctd > 200)
        {
            vacaTransform.transform.localPosition = new Vector3(vacaTransform.transform.localPosition.x, firstY, vacaTransform.transform.localPosition.z);
            vacaTransform.transform.eulerAngles = new Vector3(vacaTransform.transform.eulerAngles.x, vacaTransform.transform.eulerAngles.y + 1, vacaTransform.transform.eulerAngles.z);
            firstY += 0.005f;
            // These thresholds test the height firstY itself, not the distance risen: the sound
            // plays once past 1.5, the light starts shrinking past 3, and past 4 the object is
            // also hidden.
            if (firstY > 4)
            {
                vacaTransform.localScale = Vector3.zero;
                executarLight = true;
            }
            if (firstY > 3)
            {
                executarLight = true;
            }
            if (firstY > 1.5f && !tocouSom)
            {
                cow.Play();
                tocouSom = true;
            }

            if (executarLight)
            {
                Vector3 beamScale = lightFarol.localScale;
                // The light shrinks by 0.01 per axis each frame. Once x is 0.1 or less, both the
                // light and the object are hidden, the camera gets its old target and height back,
                // and executar stops further updates.
                if (beamScale.x <= 0.1f)
                {
                    lightFarol.localScale = Vector3.zero;
                    vacaTransform.localScale = Vector3.zero;
                    executar = false;
                    mouseOrbit.alturaCamera = 0.25f;
                    mouseOrbit.target = oldTarget;
                }
                else
                {
                    beamScale.x -= 0.01f;
                    beamScale.y -= 0.01f;
                    beamScale.z -= 0.01f;
                    lightFarol.localScale = beamScale;
                }
            }
        }
    }
}
