/*
 * Turns a light's glow to face a camera, can make the light blink by toggling its scale, and
 * places a ground projection under the glow that grows as altitude drops. Each blink call shows
 * the light at scale and sets ctdLightOff to 3. LateUpdate counts that down and hides the light
 * when it reaches 0, so each flash lasts a few frames. turnLightOnOff sets lightOff, which
 * LateUpdate checks every frame before the altitude branch.
 */
using UnityEngine;

public class TGLight : MonoBehaviour
{
    /// <summary>
    /// Any value other than LIGHT_NORMAL blinks; LIGHT_BLINK adds a second flash 0.15 s after the
    /// first in every 1.35 s cycle.
    /// </summary>
    public static int LIGHT_NORMAL = 0;
    public static int LIGHT_BLINK = 1;
    public static int LIGHT_TRANSPONDER = 2;
    public int isBlink = LIGHT_NORMAL;

    public TGAircraftFacade.Lights lightGroup;

    [HideInInspector]
    public Transform pivotTransform;
    
    private Vector3 ajust = new Vector3(180, 180, 0);

    public Transform glowTransform;
    public Transform projectionTransform;
    public Transform cameraTransform;

    public Vector3 scale;
    public Vector3 axisPosition = Vector3.zero;

    public bool changePositionOfProjection;

    Vector3 firstScale = Vector3.zero;
    private Vector3 scaleWithAltitude;

    private Quaternion projectionFirstRotation;

    private Vector3 desloc;

    private bool lightOff;

    private float maxAltitudeForProjections = 3.0f;

    /// <summary>
    /// Starts far below zero, so the countdown in LateUpdate hides nothing until the first blink
    /// sets it to 3.
    /// </summary>
    private int ctdLightOff = -999;

    // Use this for initialization
    void Start()
    {
        scaleWithAltitude = scale;
        if (projectionTransform != null) projectionFirstRotation = projectionTransform.localRotation;

        firstScale = transform.localScale;

        if (isBlink != LIGHT_NORMAL)
        {
            transform.localScale = Vector3.zero;
            // A random first delay keeps separate lights from flashing in step.
            float firstBlinkDelay = Random.Range(0.01f, 1.35f);
            InvokeRepeating("blink", firstBlinkDelay, 1.35f);
            
            // é um vermelho, entao repete +2 vezes
            if(isBlink == LIGHT_BLINK)
            {
                InvokeRepeating("blink", firstBlinkDelay + 0.15f, 1.35f);
            }            
        }

        ajust = new Vector3(180, 180, 0);
    }

    void LateUpdate()
    {
        // Without both a pivot and a camera the whole update is skipped, including the blink
        // countdown and the projection placement.
        if (pivotTransform == null) return;
        if (cameraTransform == null) return;

        //posiciona o objeto em relação reta com a camera
        pivotTransform.LookAt(cameraTransform);

        // LookAt aims the pivot's forward axis at the camera, ajust then turns it by a fixed
        // amount, and the glow copies the result.
        pivotTransform.Rotate(ajust);
        glowTransform.rotation = pivotTransform.rotation;

        // Restores the local rotation captured in Start every frame.
        if (projectionTransform != null) projectionTransform.localRotation = projectionFirstRotation;

        if (ctdLightOff == 0)
        {
            transform.localScale = Vector3.zero;
        }
        ctdLightOff--;

        if (lightOff)
        {
            transform.localScale = Vector3.zero;
        }
        else if (TGAircraftFacade.altimeterAltitude <= maxAltitudeForProjections)
        {            
            float ctd = TGAircraftFacade.altimeterAltitude;

            // Clamped to 1..3, so the projection is at its largest, two thirds of scale, at 1 or
            // lower.
            ctd = TGStaticsAndTools.clamp(ctd, 1, maxAltitudeForProjections);

            // E.g. altitude 1.5 gives 1 - 0.5 = 0.5, so the projection is half of scale.
            float percent = 1f - (ctd / maxAltitudeForProjections);


            // Values under 0.1, which means altitudes above 2.7, shrink the projection to zero.
            percent = (percent < 0.1f) ? 0 : percent;

            
            desloc = scale;
            //nao pode ter x no scale
            desloc = (percent == 0) ? Vector3.zero : desloc * percent;

            scaleWithAltitude = desloc;

            if (projectionTransform != null){
                projectionTransform.localScale = scaleWithAltitude;

                desloc = projectionTransform.position;
                desloc.x = glowTransform.position.x;
                // The projection keeps the glow's x and z but takes its height from
                // ShadowManager.altitudeShadow.
                desloc.y = ShadowManager.altitudeShadow.y;
                desloc.z = glowTransform.position.z;
                projectionTransform.position = desloc;
            }
        }
        else
        {
            // Above the altitude limit the projection still follows the glow but keeps its last
            // scale.
            if (projectionTransform != null)
            {
                desloc = projectionTransform.position;
                desloc.x = glowTransform.position.x;
                desloc.y = ShadowManager.altitudeShadow.y;
                desloc.z = glowTransform.position.z;
                projectionTransform.position = desloc;
            }
        }
    }

    private void blink()
    {
        transform.localScale = scale;
        ctdLightOff = 3;
    }

    /// <summary>
    /// utilizado no botao antigo
    /// </summary>
    /// <param name="isOn"></param>
    public void turnLightOnOff(bool isOn)
    {
        lightOff = !isOn;
        // Turning on restores the scale captured in Start, not the scale field used by blink.
        transform.localScale = isOn ? firstScale : Vector3.zero;
    }
}
