/*
 * Applies hand-tuned aerodynamic forces to the aircraft's Rigidbody every physics step, using
 * input axes from an AirplaneController on the same object. Start finds reference points under
 * _refs and Cog, scales the inertia tensor and sets the center of mass. FixedUpdate reads the
 * local velocity at those points and adds damping, drag, aileron, elevator and rudder forces
 * there, turns the steerable wheel and tracks takeoff. Touching down after a long enough airborne
 * stretch starts a forced landing mode that zeroes vertical and angular velocity and brakes until
 * it clears. Update separately derives altimeterAltitude from height minus a shared static
 * correction.
 */
using UnityEngine;


//Aerodinamica

public class TGPlaneControl : MonoBehaviour
{

    void Start()
    {
        // AirplaneController, TGAircraftInfo and Rigidbody must sit on this same object, since
        // each result is used without a null check.
        myTransform = GetComponent<Transform>();
        airplaneController = GetComponent<AirplaneController>();
        haveSpoiler = GetComponent<TGAircraftInfo>().haveSpoiler;

        GearDwn = true;
        wheelon = false;
        myBody = GetComponent<Rigidbody>();
        myBody.inertiaTensor = new Vector3(myBody.inertiaTensor.x * inertiaTensors.x,
                                           myBody.inertiaTensor.x * inertiaTensors.y,
                                           myBody.inertiaTensor.x * inertiaTensors.z);

        // Starts the body moving along world z at the inspector's Speed, which FixedUpdate then
        // overwrites with the measured forward speed.
        myBody.velocity = new Vector3(myBody.velocity.x, myBody.velocity.y, Speed);
        // Each path must exist under this object; if Find returns null, the .transform access
        // throws a NullReferenceException.
        A1 = myTransform.Find("_refs/A1").transform;
        A2 = myTransform.Find("_refs/A2").transform;
        LAileron = myTransform.Find("_refs/L_aileronPoint").transform;
        RAileron = myTransform.Find("_refs/R_aileronPoint").transform;
        elevatorActionPoint = myTransform.Find("_refs/elevatorPoint").transform;
        vertStabActionPoint = myTransform.Find("_refs/vertStabPoint").transform;
        Cog = myTransform.Find("Cog").transform;
        // The center of mass follows Cog's local position, so moving that child shifts the
        // balance.
        myBody.centerOfMass = Cog.localPosition;

        // For WW2 aircraft, the first child of Collider is repositioned and stretched to 5 along
        // z.
        if(FindObjectOfType<TGAircraftInfo>().aircraftType == TGAircraftBuilder.AircraftPadrao.WW2)
        {
            transform.Find("Collider").GetChild(0).transform.localPosition = new Vector3(0, 1.05f, -1.0f);            
            transform.Find("Collider").GetChild(0).transform.localScale = new Vector3(1, 1, 5);
        }

    }

    /// <summary>
    /// Turns the Cog object into a kinematic trigger box sized from eixoDistancia, longer and
    /// shifted forward for Fighter types.
    /// </summary>
    private void AddCollision()
    {
        TGAircraftCreator tgAircraftCreator = FindObjectOfType<TGAircraftCreator>();

        pilotHead = Cog.gameObject;

        pilotHead.AddComponent<BoxCollider>().isTrigger = true;

        // E.g. eixoDistancia 10 gives a 2 × 1 × 11.5 box centered at (0, 1, about 1.11).
        pilotHead.GetComponent<BoxCollider>().size = new Vector3(2, 1, tgAircraftCreator.eixoDistancia * 1.15f);
        pilotHead.GetComponent<BoxCollider>().center = new Vector3(0, tgAircraftCreator.eixoDistancia / 10, tgAircraftCreator.eixoDistancia / 9);


        if (FindObjectOfType<TGAircraftInfo>().aircraftType == TGAircraftBuilder.AircraftPadrao.Fighter){
            // Fighters get 5 more length, and the center moves 3 forward along z.
            pilotHead.GetComponent<BoxCollider>().size = new Vector3(2, 1, pilotHead.GetComponent<BoxCollider>().size.z + 5);
            pilotHead.GetComponent<BoxCollider>().center = new Vector3(0, pilotHead.GetComponent<BoxCollider>().center.y, pilotHead.GetComponent<BoxCollider>().center.z + 3);
        }

        pilotHead.AddComponent<Rigidbody>().isKinematic = true;
        pilotHead.GetComponent<Rigidbody>().mass = 0;
    }

    void FixedUpdate()
    {
        // Point velocities include rotation, so the two aileron points differ while rolling, and
        // their local y parts drive the wing damping below.
        FusAero = myBody.GetPointVelocity(A2.position);
        wingAero = myBody.GetPointVelocity(LAileron.position);
        wingAero2 = myBody.GetPointVelocity(RAileron.position);
        float leftWingAeroY = myTransform.InverseTransformDirection(wingAero).y;
        float rightWingAeroY = myTransform.InverseTransformDirection(wingAero2).y;

        FusAero2 = myBody.GetPointVelocity(A1.position);

        FusAeroX = myTransform.InverseTransformDirection(FusAero).x;
        FusAeroY = myTransform.InverseTransformDirection(FusAero).y;
        FusAeroY2 = myTransform.InverseTransformDirection(FusAero2).y;

        FusAeroZ = myTransform.InverseTransformDirection(FusAero).z;

        // Forward speed is the local z velocity at A2, so moving backward makes Speed negative and
        // flips the sign of every speed-scaled force.
        Speed = FusAeroZ;
        IAS = (int)(Speed * ConversionsHelicopter.MeterPerSecondToKnots);

        // Drag coefficient is CurveDrag sampled at IAS, times dragOnMachSpeed.
        dragCoeff = CurveDrag.Evaluate(IAS) * dragOnMachSpeed;

        VerticalSpeed = myBody.velocity.y;

        localDesloc.x = 0;
        // Opposes vertical motion at A1, growing with speed: at Speed 50 the force is just
        // forwardStab times minus the local vertical velocity there.
        localDesloc.y = -FusAeroY2 * forwardStab * (Speed / 50);
        localDesloc.z = 0;
        // All damping, drag and control-surface forces in this block are skipped while a forced
        // landing runs.
        if (!forceLanding)
        {
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), A1.position);

            localDesloc.x = 0;
            // Each aileron point gets a force against its own vertical velocity, which resists
            // roll rate.
            localDesloc.y = -leftWingAeroY * aileronDamp * (Speed / 30);
            localDesloc.z = 0;
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), LAileron.position);


            localDesloc.x = 0;
            localDesloc.y = -rightWingAeroY * aileronDamp * (Speed / 30);
            localDesloc.z = 0;
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), RAileron.position);


            localDesloc.x = 0;
            localDesloc.y = 0;
            // Drag acts at Cog along local -z and grows with speed only through CurveDrag.
            localDesloc.z = -parasitDrag * dragCoeff;
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), Cog.position);

            // Sideways velocity at A2 is pushed back by vertStabForce at vertStabActionPoint.
            localDesloc.x = -FusAeroX * vertStabForce;
            localDesloc.y = 0;
            localDesloc.z = 0;
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), vertStabActionPoint.position);

            // Equal and opposite forces at the two aileron points make a roll couple, e.g.
            // aileronForce 100, axis 0.5 and Speed 40 give 25 up on the left and 25 down on the
            // right.
            float ctdAileronForce = aileronForce * airplaneController.axisAileron * (Speed / 80);

            localDesloc.x = 0;
            localDesloc.y = ctdAileronForce;
            localDesloc.z = 0;
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), LAileron.position);


            localDesloc.x = 0;
            localDesloc.y = -ctdAileronForce;
            localDesloc.z = 0;
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), RAileron.position);

            localDesloc.x = 0;
            // A smaller elevatorThreshold gives more force at the same speed; when Speed equals
            // the threshold, the force is elevatorForce times the axis.
            localDesloc.y = -elevatorForce * airplaneController.axisElevator * (Speed / elevatorThreshold);
            localDesloc.z = 0;
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), elevatorActionPoint.position);

        }

        // Rudder force works in the air at Speed/20; on the ground only tail-wheel aircraft get
        // it, at half that rate.
        if (!grounded)
        {
            localDesloc.x = -rudderForce * airplaneController.axisRudder * (Speed / 20);
            localDesloc.y = 0;
            localDesloc.z = 0;
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), vertStabActionPoint.position);
        }
        else if (isTailWheel)
        {
            //sterring on the ground
            localDesloc.x = -rudderForce * airplaneController.axisRudder * (Speed / 40);
            localDesloc.y = 0;
            localDesloc.z = 0;
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), vertStabActionPoint.position);
        }



        // With spoilers the brake works in the air too; without them it acts only on the ground.
        if (aerobrakeon)
        {
            if(haveSpoiler)
            {
                localDesloc.x = 0;
                localDesloc.y = 0;
                localDesloc.z = -aeroBrake * (Speed / 50); //(Speed/50)=>aerobrak diminu com a velocidade   
                myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), A2.position);
            }
            else
            {
                if(grounded)
                {
                    localDesloc.x = 0;
                    localDesloc.y = 0;
                    localDesloc.z = -aeroBrake * (Speed / 50); //(Speed/50)=>aerobrak diminu com a velocidade   
                    myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), A2.position);
                }
            }          
        }

        // Nose and tail wheels yaw in opposite directions for the same rudder input, and the
        // wheel's x and z euler angles are kept.
        if (!isTailWheel)
        {
            //Steering
            localDesloc.x = steerWheel.localEulerAngles.x;
            localDesloc.y = maxSteerAngle * airplaneController.axisRudder;
            localDesloc.z = steerWheel.localEulerAngles.z;
            steerWheel.localEulerAngles = localDesloc;
        }
        else
        {
            //tail wheel steer
            localDesloc.x = steerWheel.localEulerAngles.x;
            localDesloc.y = -maxSteerAngle * airplaneController.axisRudder;
            localDesloc.z = steerWheel.localEulerAngles.z;
            steerWheel.localEulerAngles = localDesloc;
        }

        // ctdTakeoff counts airborne physics steps; past 500, about 10 s at the default 0.02 s
        // fixed step, the flight counts as a takeoff.
        if (!grounded)
        {
            ctdTakeoff++;
            if (ctdTakeoff > 500)
            {
                alreadyTakeOff = true;
            }
        }
        else
        {
            // Touching the ground after a counted takeoff starts the forced landing mode.
            if (ctdTakeoff > 0 && alreadyTakeOff)
            {
                ctdTakeoff = 0;
                forceLanding = true;

                ajustXLanding = true;
                ajustZLanding = true;
            }
        }

        // At throttle 0.2 or below, the same brake force is added whether or not aerobrakeon is
        // set.
        if (throttle <= 0.2f)
        {
            localDesloc.x = 0;
            localDesloc.y = 0;
            localDesloc.z = -aeroBrake * (Speed / 50); //(Speed/50)=>aerobrak diminu com a velocidade   
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), A2.position);
        }


        if (forceLanding)
        {
            ctdTakeoff--;
            myBody.velocity = new Vector3(myBody.velocity.x, 0, myBody.velocity.z);

            localDesloc.x = 0;
            localDesloc.y = 0;
            localDesloc.z = -aeroBrake * (Speed / 50); //(Speed/50)=>aerobrak diminu com a velocidade   
            myBody.AddForceAtPosition(myTransform.TransformDirection(localDesloc), A2.position);

            myBody.angularVelocity = Vector3.zero;
            float x = this.transform.localEulerAngles.x;
            float z = this.transform.localEulerAngles.z;

            // Euler angles come back in 0 to 360; subtracting 360 above 180 makes them signed,
            // e.g. 350 becomes -10.
            x = (x > 180) ? x - 360 : x;
            z = (z > 180) ? z - 360 : z;

            // Steps are one hundredth of the angle's size, e.g. 10 degrees gives 0.1.
            float pitchStep = Mathf.Abs(x) / 100;
            float rollStep = Mathf.Abs(z) / 100;

            auxLanding = transform.localEulerAngles; 
            ajustXLanding = false;
            if (ajustXLanding)
            {
                float signedPitch = auxLanding.x > 180 ? auxLanding.x - 360 : auxLanding.x;
                auxLanding.x += signedPitch > 0 ? -pitchStep : pitchStep;
                if(pitchStep < 0.1f)
                {
                    ajustXLanding = false;
                }
            }

            // Roll eases toward zero by rollStep until rollStep drops below 0.1, which means a
            // roll within 10 degrees; then that axis is done.
            if (ajustZLanding)
            {
                float signedRoll = auxLanding.z > 180 ? auxLanding.z - 360 : auxLanding.z;
                auxLanding.z += signedRoll > 0 ? -rollStep : rollStep;
                if (rollStep < 0.1f)
                {
                    ajustZLanding = false;
                }
            }
            transform.localEulerAngles = auxLanding;


            // Once both axes are done, the takeoff state resets so the airborne count starts over.
            if(!ajustXLanding && !ajustZLanding)
            {
                alreadyTakeOff = false;
                forceLanding = false;
                ctdTakeoff = 0;
            }
        }
    }

    /// <summary>
    /// Static, so all instances share one correction; updateAltimeterCorrection writes it and
    /// Update subtracts it.
    /// </summary>
    [HideInInspector]
    public static float altimeterCorrection;

    public void updateAltimeterCorrection(float value)
    {
        altimeterCorrection = value;
    }

    void Update()
    {
        // E.g. height 120 with correction 20 gives 100.
        altimeterAltitude = myTransform.position.y - altimeterCorrection;
    }

    //Manual Variable
    public Vector3 inertiaTensors;
    public float Speed;

    [HideInInspector]
    public int StallSpeedWarning;

    public int IAS;

    public float altimeterAltitude;

    
    public float VerticalSpeed;
   
    [HideInInspector]
    public Transform LAileron;
   
    [HideInInspector]
    public Transform RAileron;
   
    public float aileronForce;
    public int elevatorThreshold;
    
    [HideInInspector]
    public Transform elevatorActionPoint;
    
    public float elevatorForce;
    
    [HideInInspector]
    public Transform rudderActionPoint;
   
    public float rudderForce;
   
    [HideInInspector]
    public Transform vertStabActionPoint;
    
    public float vertStabForce;
    public float horizStabDamp;
    public float aileronDamp;
    public float forwardStab;
    public float parasitDrag;

    [HideInInspector]
    public float dragCoeff;

    [HideInInspector]
    public Transform A1;

    [HideInInspector]
    public float dragOnMachSpeed = 1.00f;

    [HideInInspector]
    public Transform A2;

    [HideInInspector]
    public Vector3 FusAero;

    [HideInInspector]
    public Vector3 FusAero2;

    [HideInInspector]
    public float FusAeroX;

    [HideInInspector]
    public float FusAeroY;

    [HideInInspector]
    public float FusAeroY2;

    [HideInInspector]
    public float FusAeroZ;

    [HideInInspector]
    public Vector3 wingAero;

    [HideInInspector]
    public float winAeroY;

    [HideInInspector]
    public Vector3 wingAero2;

    [HideInInspector]
    public float winAeroY2;

    public AnimationCurve CurveDrag;

    [HideInInspector]
    public float AngleOfAttack;

    [HideInInspector]
    public Transform Cog;

    [HideInInspector]
    public bool GearDwn;

    [HideInInspector]
    public bool isRGear;

    public Transform steerWheel;
    public bool isTailWheel;
    public float maxSteerAngle;
    public float aeroBrake;

    [HideInInspector]
    public bool aerobrakeon;

    [HideInInspector]
    public float trimInput;

    public bool wheelon;

    private Rigidbody myBody;

    [HideInInspector]
    public AirplaneController airplaneController;

    [HideInInspector]
    public float throttle;

    [HideInInspector]
    public bool alreadyTakeOff;

    /// <summary>
    /// Positive airborne step count, reset to 0 when a forced landing starts or ends.
    /// </summary>
    private int ctdTakeoff;

    [HideInInspector]
    public bool grounded = true;

    private bool forceLanding;

    private bool ajustXLanding;
    private bool ajustZLanding;

    private GameObject pilotHead;
    private bool haveSpoiler;

    private Transform myTransform;

    private Vector3 localDesloc = Vector3.zero;

    Vector3 auxLanding = Vector3.zero;
}
