/*
 * Builds and places an aircraft's ground shadow. After a one-second wait plus end of frame, init
 * sets up an orthographic camera pointing straight down, 55 units above the aircraft's middle and
 * sized from its larger dimension. Update then runs a frame-counted sequence that hides parts,
 * enables the camera for a few frames and restores everything. After that, each frame casts a ray
 * downward and moves shadowTrasform onto the ground, keeping the point in the static
 * altitudeShadow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ShadowManager : MonoBehaviour {

    public static float maxAltitudeForRaycast = 500;
    public static Vector3 altitudeShadow = Vector3.zero;
    Vector3 desloc = Vector3.zero;
    Camera mycamera;

    public Transform shadowPivotForRaycast;
    public Transform shadowTrasform;

    public LayerMask mascara;
    float size;

    bool Started = false;

    int ctd = 0;

    bool updatePosition = false;
    Vector3[] firstShadowPivotScale;

    RaycastHit hit;
    public LayerMask collisionLayers;

    public GameObject debugShadow;

    void Start()
    {
            StartCoroutine(LateStart());
    }
    /// <summary>
    /// init reads TGAircraft.aircraft and its creator, so it runs only after one second and the end
    /// of that frame.
    /// </summary>
    IEnumerator LateStart(){
        yield return new WaitForSeconds(1);
        yield return new WaitForEndOfFrame();
        init();
    }
    void init()
    {
        mycamera = transform.GetComponent<Camera>();
        // An euler x of 90 points the camera straight down.
        mycamera.transform.localEulerAngles = new Vector3(90, 0, 0);

        GameObject pivotShadow = new GameObject("pivotShadow");
        pivotShadow.transform.parent = transform.parent;
        // Local z is aircraftBack z plus half the size: with the back at -6 and a size of 10, the
        // pivot sits at -1.
        pivotShadow.transform.localPosition = new Vector3(0, 0, TGAircraft.aircraft.aircraftCreator.aircraftBack.localPosition.z + TGAircraft.aircraft.aircraftInfo.aircraftSize / 2);
        // Zero world rotation makes the offset below straight up in world space, whatever the
        // aircraft's attitude.
        pivotShadow.transform.eulerAngles = Vector3.zero;

        mycamera.transform.parent = pivotShadow.transform;
        mycamera.transform.localPosition = new Vector3(0, 55, 0);
        // Reparenting keeps the world position, so the pivot can be destroyed afterwards.
        mycamera.transform.parent = pivotShadow.transform.parent;

        // A culling mask of 0 renders nothing until tick 1 sets mascara.
        mycamera.cullingMask = 0;

        size = TGAircraft.aircraft.aircraftInfo.aircraftSizeWings > TGAircraft.aircraft.aircraftInfo.aircraftSize ? TGAircraft.aircraft.aircraftInfo.aircraftSizeWings : TGAircraft.aircraft.aircraftInfo.aircraftSize;

        // Orthographic size is half the view height, so the view spans 1.2 times the larger of
        // length and wingspan.
        mycamera.orthographicSize = size * 0.6f;

        Destroy(pivotShadow);

        desloc = Vector3.zero;
        Started = true;

    }

    /// <summary>
    /// Frame-counted sequence: tick 1 hides extras and the helicopter rotors, tick 3 renders, tick
    /// 6 restores everything, and from tick 8 on the shadow follows the ground.
    /// </summary>
    void Update()
    {

        if (!Started)
        {
            return;
        }
        ctd++;

        if (ctd == 7)
        {
            updatePosition = true;
        }
        else if (ctd == 1)
        {
            mycamera.cullingMask = mascara;
            TGAircraft.aircraft.aircraftCreator.opacity.SetActive(false);
            TGAircraft.aircraft.aircraftCreator.particleShuriken.SetActive(false);
            // Unparented so the aircraft's motion does not move the camera during the capture
            // frames.
            mycamera.transform.parent = null;


            if (TGAircraftFacade.aircraftType == TGAircraftBuilder.AircraftPadrao.Helicopter) {
                // Each rotor's scale is stored before being zeroed; tick 6 restores from this
                // array, and both steps run only for helicopters.
                firstShadowPivotScale = new Vector3[TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor.Length];
                for(int i=0;i< TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor.Length;i++)
                {
                    firstShadowPivotScale[i] = TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor[i].transform.localScale;
                    TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor[i].transform.localScale = Vector3.zero;

                }


            }


        }
        else if (ctd == 3)
        {
            // The camera stays enabled from tick 3 until tick 6 turns it off.
            mycamera.enabled = true;
        }
        else if (ctd == 6)
        {
            mycamera.enabled = false;
            mycamera.transform.parent = TGAircraft.aircraftTransform;
            TGAircraft.aircraft.aircraftCreator.opacity.SetActive(true);
            TGAircraft.aircraft.aircraftCreator.particleShuriken.SetActive(true);

            // The shadow grows 10% and its first child is recentred.
            float scale = shadowTrasform.localScale.x * 1.1f;
            Vector3 escala = new Vector3(scale, scale, scale);
            shadowTrasform.GetChild(0).localPosition = Vector3.zero;

            shadowTrasform.localScale = escala;

            if (TGAircraftFacade.aircraftType == TGAircraftBuilder.AircraftPadrao.Helicopter)
            {
                for (int i = 0; i < TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor.Length; i++)
                {
                    TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor[i].transform.localScale = firstShadowPivotScale[i];
                }
            }

            TGAircraft.aircraft.mainWheels.alignRotationIfTailWheel();

        }
        else if (ctd > 6)
        {

            updateShadowAltitude();
        }

	}

    void updateShadowAltitude()
    {
        
        if (TGAircraft.aircraft == null)
        {
            //this method is call after destroyed
            return;
        }

        // Created on first use and moved along with the shadow every frame.
        if (debugShadow == null)
        {
            debugShadow = new GameObject("DebugShadow");
        }

        Vector3 raycastStartAt = shadowPivotForRaycast.position;
        // The ray starts 2 units above the pivot, so ground slightly above the pivot is still hit.
        raycastStartAt.y = raycastStartAt.y + 2;

        // Trigger colliders are ignored, and the ray reaches maxAltitudeForRaycast, 500 by
        // default.
        if (Physics.Raycast(raycastStartAt, Vector3.down, out hit, maxAltitudeForRaycast, collisionLayers, QueryTriggerInteraction.Ignore))
        {
            altitudeShadow = hit.point;
            shadowTrasform.rotation = Quaternion.Euler(0, TGAircraft.aircraftTransform.eulerAngles.y, 0);
        }
        else    //se o raycast n bateu com nada
        {
            // On a miss only y changes, to the negative of the aircraft's height; x and z keep
            // their values from the last hit.
            altitudeShadow.y = (-TGAircraft.aircraftTransform.position.y);
        }

        shadowTrasform.position = altitudeShadow;
        debugShadow.transform.position = altitudeShadow;

    }

    public void desactivateShadow(){
        GetComponent<MeshRenderer>().enabled = false;
    }


    public void ActivateShadow(){

        GetComponent<MeshRenderer>().enabled = true;
    }

}
