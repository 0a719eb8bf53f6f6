/*
 * Breaks the aircraft into separate pieces. iniciarDestruicao hides the whole-aircraft meshes,
 * shows the pieces, detaches the game camera and disables the flight model, engines and wings.
 * destruirPeca frees a named piece as its own physics body and first calls iniciarDestruicao if
 * the static flag is still false. While the flag is set, Update makes the camera chase the piece
 * at indexBiggerPiece and spawns smoke and dust once.
 */
using UnityEngine;

public class TGDestroyRcManager : MonoBehaviour
{

    public Transform[] pieces;

    public Transform brokerAirplane;

    public int indexBiggerPiece;

    private TGCrashTest teste;

    public GameObject prefabParticleDust;

    public GameObject prefabParticleSmoke;

    private bool destacouAviao=false;

    private float timeForParticle;

    private bool particleSmokeCreated;

    /// <summary>
    /// The flag is shared by every instance, and Start resets it to false when this object starts.
    /// </summary>
    public static bool iniciouDestruicao=false;

    private Transform gameCamera;

    /// <summary>
    /// Follow distance and height above the tracked piece. distance is replaced by the orbit
    /// camera's distance when destruction starts, then grows each frame.
    /// </summary>
    private float distance = 10.0f;
    private float height = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        teste = FindObjectOfType<TGCrashTest>();
        iniciouDestruicao = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (iniciouDestruicao) {

            // When the aircraft or the camera drops below height 1, the camera is unparented, and
            // destacouAviao makes this happen only once.
            if (TGAircraft.aircraftTransform.position.y<1|| gameCamera.position.y < 1) {
                if (!destacouAviao) {
                    destacouAviao = true;
                    gameCamera.parent = null;


                }
            }

            float wantedAngle = pieces[indexBiggerPiece].eulerAngles.y ;
            float wantedHeight = pieces[indexBiggerPiece].position.y + height;

            float currentAngle = gameCamera.eulerAngles.y;
            float currentHeight = gameCamera.position.y;

            // A factor of deltaTime closes about that fraction of the gap each frame; at 60 fps
            // that is roughly 1/60 of the remaining angle and height, so the camera eases behind
            // the piece.
            currentAngle = Mathf.LerpAngle(currentAngle, wantedAngle, 1.0f * Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, 1.0f * Time.deltaTime);

            Quaternion currentRotation = Quaternion.Euler(0, currentAngle, 0);

            // The position is rebuilt from the piece every frame. The camera steps back by
            // distance along the eased heading, then its y is replaced by the eased height.
            gameCamera.position = pieces[indexBiggerPiece].position;
            gameCamera.position -= currentRotation * Vector3.forward * distance;

            gameCamera.position = new Vector3(gameCamera.position.x, currentHeight, gameCamera.position.z);
            gameCamera.LookAt(pieces[indexBiggerPiece]);


            // The growth is per frame, so at 60 fps the camera pulls back by about 0.06 per
            // second.
            distance += .001f;

            timeForParticle += Time.deltaTime;

            // The timer restarts every 5 s, but particleSmokeCreated limits spawning to the first
            // pass, about 5 s after destruction starts.
            if (timeForParticle > 5f) {

                timeForParticle = 0;

                if (!particleSmokeCreated) {

                    TGStaticsAndTools.InstantiateAtZero(prefabParticleSmoke, TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor[0].transform);

                    TGStaticsAndTools.InstantiateAtZero(prefabParticleDust, pieces[indexBiggerPiece]);
                    // The random index can select the biggest piece again.
                    TGStaticsAndTools.InstantiateAtZero(prefabParticleDust, pieces[Random.Range(0, pieces.Length)]);

                    particleSmokeCreated = true;
                }
                
            }

        }

    }

    public void destruirPeca(string peca)
    {
        if (!iniciouDestruicao)
        {
            iniciarDestruicao();
        }

        for (int i = 0; i < pieces.Length; i++)
        {

            if (pieces[i].name.Equals(peca))
            {

                // A piece that already has a Rigidbody was freed earlier, so repeated calls for
                // that name add nothing.
                if (pieces[i].gameObject.GetComponent<Rigidbody>() == null)
                {

                    Rigidbody rb= pieces[i].gameObject.AddComponent<Rigidbody>();

                    TGSolid solid = pieces[i].gameObject.GetComponent<TGSolid>();

                    // The piece takes its mass from its TGSolid and the aircraft's current
                    // velocity, so it carries on with the wreck's momentum instead of starting at
                    // rest.
                    rb.mass = solid.mass;
                    rb.drag = 1.8f;
                    rb.angularDrag = 1.8f;
                    rb.velocity = TGAircraftFacade.aircraftRigidBody.velocity;
                    rb.interpolation = RigidbodyInterpolation.Interpolate;
                    rb.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
                    pieces[i].parent = null;
                    
                    if (teste != null)
                        teste.acelerar = false;
                    GameObject dust=TGStaticsAndTools.InstantiateAtZero(prefabParticleDust, pieces[i]);
                    dust.transform.parent = null;

                    Vector3 velocity = rb.velocity;

                    rb.AddRelativeForce(new Vector3(
                        Random.Range(0, velocity.x), Random.Range(0, velocity.y),
                        Random.Range(0, velocity.z)));

                    rb.AddRelativeTorque(new Vector3(
                        Random.Range(-velocity.x, velocity.x), Random.Range(-velocity.y, velocity.y),
                        Random.Range(-velocity.z, velocity.z)));
                }
            }
        }
    }

    public void iniciarDestruicao() { 


        // This switches to the orbit camera before that camera's transform and TGMouseOrbit
        // distance are read below.
        TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex((int)TGAircraftFacade.Cameras.orbit, false);

        for (int i = 0; i < pieces.Length; i++)
        {
            pieces[i].gameObject.SetActive(true);

            // Pieces are reset to unit scale as they are shown.
            pieces[i].localScale = new Vector3(1, 1, 1);
        }

       

        SkinnedMeshRenderer airplaneSkin = TGAircraft.aircraft.aircraftCreator.airplane.GetComponent<SkinnedMeshRenderer>();
        SkinnedMeshRenderer opacitySkin = TGAircraft.aircraft.aircraftCreator.opacity.GetComponent<SkinnedMeshRenderer>();

        airplaneSkin.enabled = false;
        opacitySkin.enabled = false;

        TGAircraft.aircraft.destroyAircraft.gameObject.SetActive(false);
        TGAircraft.aircraft.enabled = false;


        TGHeliceCockpit[] heliceCockpits = TGAircraft.aircraft.GetComponentsInChildren<TGHeliceCockpit>();

        if (heliceCockpits != null && heliceCockpits.Length>0) {

            for (int i = 0; i < heliceCockpits.Length; i++)
            {
                heliceCockpits[i].gameObject.SetActive(false);
            }

        }

        gameCamera = TGAircraft.aircraft.cameraManager.gameCamera.transform;
        gameCamera.parent = null;

        distance = TGAircraft.aircraft.GetComponentInChildren<TGMouseOrbit>().distance;



        // With the wheels off, higher drag, and every Engine and Wing in the scene disabled, the
        // body falls and slows with no flight forces.
        TGAircraft.aircraft.mainWheels.gameObject.SetActive(false);

        TGAircraftFacade.aircraftRigidBody.drag = 0.8f;
        TGAircraftFacade.aircraftRigidBody.angularDrag = 1.8f;

        Engine[] lstEngine = FindObjectsOfType<Engine>();
        for (int i = 0; i < lstEngine.Length; i++)
        {
            lstEngine[i].enabled = false;
        }

        Wing[] lstWing = FindObjectsOfType<Wing>();
        for (int i = 0; i < lstWing.Length; i++)
        {
            lstWing[i].enabled = false;
        }

        // The flag is set last, so Update runs its chase only after gameCamera and distance are
        // assigned.
        iniciouDestruicao = true;

    }
}
