/*
 * Scales a volume mesh up as the aircraft's directional light dims, and enlarges a glow as the
 * camera lines up with it. Update eases scaleVolume toward 1 minus the light's intensity, using
 * zero scale when intensity is above 0.3. It then spins pivotVolume, copies its angles to fix, and
 * eases the glow scale toward a target set by the camera's offset from the glow.
 */
using UnityEngine;

public class TGVolumeLight : MonoBehaviour
{
    public Transform glowTransform;
    public Transform projectionTransform;
    public Transform cameraTransform;

    public bool frente = false;
    private Vector3 desloc;

    Vector3 glowFirstScale;

    float scale = 0;
    float scaleVolume = 0;
    Vector3 firstScaleVolume;

    public Transform pivotVolume;
    public Transform fix;
    public float sum = 90.0f;
    public Vector3 diferenca = Vector3.zero;

    float speed = 0.25f;

    float sMax = 0.5f;

    // Use this for initialization
    void Start()
    {
        firstScaleVolume = transform.localScale;
        glowFirstScale = glowTransform.localScale;
        fix.Rotate(0, Random.Range(0.0f, 360.0f), 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (TGAircraft.aircraft == null) return;

        float intensity = TGAircraft.aircraft.directionalLight.intensity;        

        if (intensity <= 0.3f)
        {
            float percentAlpha = 1 - intensity;

            // Moves 0.02 per frame and snaps once within 0.04; e.g. intensity 0.2 gives a target
            // of 0.8, reached in about 40 frames from 0.
            scaleVolume += (scaleVolume < percentAlpha) ? 0.02f : -0.02f;

            scaleVolume = (Mathf.Abs(scaleVolume - percentAlpha) < 0.04f) ? percentAlpha : scaleVolume;

            transform.localScale = firstScaleVolume * scaleVolume;
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
        
        pivotVolume.Rotate(0, 0, speed);
        fix.eulerAngles = pivotVolume.eulerAngles;

        frente = cameraTransform.position.z > glowTransform.position.z;

        // diferenca.x holds the height difference and diferenca.y the x difference.
        diferenca.x = cameraTransform.position.y - glowTransform.position.y;
        diferenca.y = cameraTransform.position.x - glowTransform.position.x;
        diferenca.z = cameraTransform.position.z - glowTransform.position.z;

        float diffX = Mathf.Abs(diferenca.x);
        float diffY = Mathf.Abs(diferenca.y);

        float scaleTarget = 0;
        // Within 10 units on both axes, with the camera at or ahead in z, each axis adds up to
        // sMax; e.g. differences of 2 and 5 give 0.8·0.5 + 0.5·0.5 = 0.65.
        if (diffX < 10.0f && diffY < 10.0f && diferenca.z >= 0)
        {
            scaleTarget = ((10.0f - diffX) / 10.0f) * sMax;
            scaleTarget += ((10.0f - diffY) / 10.0f) * sMax;
        }else
        {
            scaleTarget = 0;
        }

        float scaleSpeed = 0.6f;
        scale += (scale < scaleTarget) ? scaleSpeed : -scaleSpeed;

        // With a 0.6 step and targets of at most 1, scale snaps to the target within a frame or
        // two.
        scale = (Mathf.Abs(scale - scaleTarget) < scaleSpeed * 2) ? scaleTarget : scale;

        // The glow is its start size times 1 + scale, uniform on all axes from the x component;
        // scale 0.65 gives 1.65 times.
        float target = glowFirstScale.x + glowFirstScale.x * scale;
        desloc.x = target;
        desloc.y = target;
        desloc.z = target;
        glowTransform.localScale = desloc;
    }
}
