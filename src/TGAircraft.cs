using UnityEngine;

public class TGAircraft : MonoBehaviour
{
    private static Transform aircraftTransformPrivate;
    public static GameObject dummieForTests; //created to prevent startup error without prefab list

    public static Transform aircraftTransform
    {
        get
        {
            // Builds a placeholder object at most once, so reads made before init() find a
            // transform; once init() assigns the real one, the placeholder is no longer returned.
            if (aircraftTransformPrivate == null && dummieForTests == null)
            {
                dummieForTests = new GameObject("pretentionOfNullError");
                aircraftTransformPrivate = dummieForTests.transform;
            }
            return aircraftTransformPrivate;
        }
        set { aircraftTransformPrivate = value; }
    }
    public float Throttle { get; set; }
    public bool AirBrakes { get; private set; }
    public float ForwardSpeed { get; private set; }
    public float MaxEnginePower { get { return m_MaxEnginePower; } }
    public float RollAngle { get; private set; }
    public float PitchAngle { get; private set; }
    public float RollInput { get; private set; }
    public float PitchInput { get; private set; }
    public float YawInput { get; private set; }

    public bool isTailWheel;
    public int IAS;
    public bool spoilersOn;
    public bool gearDown;
    public float speed;
    public float verticalSpeed;
    public bool tiresBrake;
    public float maxIAS;
    [HideInInspector] public TGDestroyAircraft destroyAircraft;
    public float m_MaxEnginePower = 40f;                 //Power to thrust forward lineraly (tweakable)
    public float m_Lift = 0.002f;                        //Scaler for aircraft's overall lift (tweakable). OBSOLETO
    public float m_ZeroLiftSpeed = 300;                  //Speed where the lift is negligible (tweakable)
    public float m_RollEffect = 1f;
    public float m_PitchEffect = 1f;
    public float m_YawEffect = 0.2f;
    public float m_BankedTurnEffect = 0.5f;              //Rotation around the roll axis (spinning our yaw axis) affecting yaw
    public float m_AerodynamicEffect = 0.02f;            //Aligns nose in the direction of travel (aka: hard to stall) (tweakable)
    public float m_AutoTurnPitch = 0.5f;                 //Aligns nose up when banking (tweakable)
    public float m_AutoRollLevel = 0.2f;                 //Auto stabilizes (tweakable)
    public float m_AutoPitchLevel = 0.2f;                //Auto stabilizes (tweakable)
    public float m_ThrottleChangeSpeed = 0.3f;
    public float m_DragIncreaseFactor = 0.001f;          //Drag factor
    private Rigidbody myBody;
    private float areaWing;
    private float areaElevator;
    private float areaRudder;
    private float areaNonLiftSurface;

    [HideInInspector] public TGCenterOfMass centerOfMass;
    [HideInInspector] public AirplaneController airplaneController;
    [HideInInspector] public TGEnginesManager engineManager;
    [HideInInspector] public FlapManager flapManager;
    [HideInInspector] public TGAircraftInfo aircraftInfo;
    [HideInInspector] public GearManager gearManager;
    [HideInInspector] public TGAircraftCreator aircraftCreator;
    [HideInInspector] public ReverseManager reverseManager;
    [HideInInspector] public CameraManager cameraManager;
    [HideInInspector] public TGAutoPilot autoPilot;
    [HideInInspector] public Light directionalLight;
    [HideInInspector] public TGMainWheels mainWheels;
    [HideInInspector] public TGPlaneSoundControl planeSoundControl;

    public float EnginePower;
    private Vector3 posAnterior;
    float m_OriginalAngularDrag;
    float m_AeroFactor;
    float m_BankedTurnAmount;
    private float multiplicador = 1;
    
    private int timingUpDown = 10;
    private bool turbulenceUp=true;
    private int nextTurbulence = 10;
    private Vector3 forceTurbulence = Vector3.zero;

    [HideInInspector]
    public TGWheelsManager wheelsManager;
    [HideInInspector]
    public float magnitudeRigidbody;
    public int ctd=0;
    public Vector3 startVelocity;
    private bool inited;
    public ChopperController chopperController;

    private float turbulenceForce;
    private int timingTurbulence;
    private float angleTurbulence;

    //physics control
    private float throtteHasToBe;
    public static bool Stall;
    private int ctdVerticalSpeed = 0;
    private float velocityY = 0;
    private TGDestroyRcManager rcDestroyManager;
    private int magnitudeColisao = 0;
    public float lFactor = 1;

    public static TGAircraft aircraft = null;

    private void Awake()
    {
        // init() may be called directly before Awake; the flag stops a second run, which would add
        // every surface area into the totals twice.
        if (!inited)
        {
            init();
        }
    }

    public void init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        
        // The static points at whichever aircraft ran init() last.
        aircraft = this;

        aircraftTransform = GetComponent<Transform>();
        destroyAircraft = GameObject.FindObjectOfType<TGDestroyAircraft>();
        myBody = GetComponent<Rigidbody>();
        engineManager = GetComponent<TGEnginesManager>();
        flapManager = GetComponent<FlapManager>();
        wheelsManager = GetComponent<TGWheelsManager>();
        aircraftInfo = GetComponent<TGAircraftInfo>();
        gearManager = GetComponent<GearManager>();

        airplaneController = GetComponent<AirplaneController>();
        centerOfMass = GetComponentInChildren<TGCenterOfMass>();
        aircraftCreator = GetComponent<TGAircraftCreator>();
        reverseManager = GetComponent<ReverseManager>();
        cameraManager = GetComponentInChildren<CameraManager>();
        autoPilot = GetComponent<TGAutoPilot>();
        mainWheels = GetComponentInChildren<TGMainWheels>();
        rcDestroyManager = GetComponentInChildren<TGDestroyRcManager>();
        planeSoundControl = GetComponent<TGPlaneSoundControl>();

        Light[] lights = GameObject.FindObjectsOfType<Light>();
        for (int t = 0; t < lights.Length; t++)
        {
            if (lights[t].type == LightType.Directional)
            {
                directionalLight = lights[t];
                break;
            }
        }

        // Areas are summed per surface kind with +=, so they rely on init() running once; kinds
        // not listed in the switch are ignored.
        TGSolid[] solids = GetComponentsInChildren<TGSolid>();

        for (int t = 0; t < solids.Length; t++)
        {
            switch (solids[t].surface)
            {
                case TGSolid.Surface.NonLift:
                    areaNonLiftSurface += solids[t].area;
                    break;
                case TGSolid.Surface.Wing:
                    areaWing += solids[t].area;
                    break;
                case TGSolid.Surface.Elevator:
                    areaElevator += solids[t].area;
                    break;
                case TGSolid.Surface.Rudder:
                    areaRudder += solids[t].area;
                    break;
            }            
        }
        

        TGAircraftFacade.aircraftRigidBody = GetComponent<Rigidbody>(); //assim ele enxerga o rigidbody do aviao atual

        // Captured once, because CalculateDrag overwrites angularDrag every step with this value
        // times ForwardSpeed; reading it later would compound the scaling.
        m_OriginalAngularDrag = myBody.angularDrag;

        TGAircraftFacade facade = GameObject.FindObjectOfType<TGAircraftFacade>();
        if (facade == null)
        {
            GameObject facadeObj = new GameObject("FacadeObj");
            facade = facadeObj.AddComponent<TGAircraftFacade>();
        }
        facade.Init();
        facade.initFacade();
        // One thousandth of the mass, kept within 200..400, e.g. 250000 kg gives 250 and anything
        // under 200000 kg gives 200.
        maxIAS = TGStaticsAndTools.clamp(myBody.mass / 1000, 200, 400);
        // The body stays kinematic until FixedUpdate's 100th tick releases it with startVelocity.
        myBody.isKinematic = true;

        #region ajustes de tags de colisão

        // Tags every MeshCollider in the scene whose name contains "COLLIDER"; OnCollisionStay
        // only makes sparks for contacts carrying this tag.
        AddColliderTags();
        #endregion

    }

    private void AddColliderTags()
    {
        MeshCollider[] mcs = GameObject.FindObjectsOfType<MeshCollider>();
        for (int t=0;t < mcs.Length; t++)
        {
            if (mcs[t].name.IndexOf("COLLIDER") >= 0)
            {
                mcs[t].tag = "AIRPLANECOLLIDER";
                
            }
        }

    }

    public static float altimeterCorrection;
    public void updateAltimeterCorrection(float value)
    {
        altimeterCorrection = value;
    }

    private void FixedUpdate()
    {
        if (aircraftTransform == null||myBody==null)
        {
            return;
        }
        // Counts physics ticks; tick 100 releases the body and OnCollisionStay ignores contacts
        // until the count passes 1.
        ctd++;
        if(ctd==500)
        {
            print("iniciou colisoes");
        }
        if (ctd == 100)
        {
            myBody.isKinematic = false;
            myBody.velocity = startVelocity;
        }
        // magnitudeRigidbody still holds the previous tick's speed here, since it is refreshed
        // further down; idle throttle and near-zero speed stop slow creep.
        if(Mathf.Abs( TGAircraftFacade.getThrottle())<0.05f&& Mathf.Abs(magnitudeRigidbody) < 0.01f)
        {
            myBody.velocity = Vector3.zero;
        }
        

        // A dead aircraft is frozen and skips the readouts, flight forces and weather below.
        if (destroyAircraft.isAirplaneDead)
        {
            myBody.velocity = Vector3.zero;
            myBody.isKinematic = true;
            return;
        }

        magnitudeRigidbody = myBody.velocity.magnitude;
        TGAircraftFacade.magnitudeRigidBody = magnitudeRigidbody;

        speed = magnitudeRigidbody;
        // m/s to km/h, truncated: 50 m/s gives 180.
        IAS = (int)(speed * 3.6f);
        TGAircraftFacade.IAS = IAS;
        verticalSpeed = myBody.velocity.y;
        // Altitude above the correction value, never below 0.
        TGAircraftFacade.altimeterAltitude = TGStaticsAndTools.clamp(aircraftTransform.position.y - altimeterCorrection, 0, 99999);
        TGAircraftFacade.verticalSpeed = verticalSpeed;

        tiresBrake = TGAircraftFacade.tiresBrake;

        // Helicopters get no flight forces here but still receive wind and turbulence below.
        if (aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Helicopter)
        {
        }
        else if (aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.RemoteControl)
        {
            MoveRc();
        }
        else if (autoPilot.autoPilotOn)
        {
            // With zero inputs, AutoLevel takes over roll and pitch completely.
            Move(0, 0, 0, false);
        }
        else
        {
            Move(airplaneController.inputAileron, -airplaneController.inputElevator, airplaneController.inputRudder, airplaneController.spoilersON);
        }
        weatherEffects();
    }

    private void MoveRc()
    {
        // RC models fly with no linear drag and fixed angular drag; none of the Move forces apply
        // to them.
        myBody.drag = 0;
        myBody.angularDrag = 0.05f;
    }

    public void weatherEffects()
    {

        float force = TGAircraftFacade.windSpeed;
        float angle = TGAircraftFacade.windDirection;

        // Rotates the wind heading by 270 degrees and wraps it: 100 becomes 370, then 10.
        angle = angle+270;
        angle = angle >= 360 ? angle - 360 : angle;

        // Heavier aircraft (5000 kg and up) get ten times the wind and turbulence force.
        float massFactor = myBody.mass < 5000 ? 10 : 100;

        if (TGAircraftFacade.turbulence != 0)
        {
            multiplicador = TGAircraftFacade.turbulence;
            // With no wind, turbulence starts from 2000, then adds 400 per turbulence level: wind
            // 0 and level 2 give 2800.
            turbulenceForce = force == 0 && multiplicador!=0 ? 2000 : force;
            turbulenceForce = turbulenceForce + (multiplicador*400);

            if (ctd % 100 == 0)
            {
                angleTurbulence = Random.Range(0, 360);
            }
            timingTurbulence++;
            if (timingTurbulence > nextTurbulence)
            {
                timingTurbulence = 0;
                // Ticks until the next burst: level 1 gives a random 400..800.
                float multiply = (5 - TGAircraftFacade.turbulence) * 100;
                nextTurbulence = (int)Random.Range(multiply, multiply * 2);
                float x = Mathf.Cos(Mathf.Deg2Rad * angleTurbulence);
                float z = Mathf.Sin(Mathf.Deg2Rad * angleTurbulence);

                // Always true here because the counter was just reset to 0, so the vertical push
                // alternates between up and down on each burst.
                if (timingTurbulence % timingUpDown == 0)
                {
                    turbulenceUp = !turbulenceUp;
                    timingUpDown = Random.Range(10, 50);
                }

                // IAS is an int, so this divides without a remainder: 250 km/h gives 2, and
                // anything under 200 gives 1.
                float iasFactorX = IAS / 100;
                iasFactorX = iasFactorX <= 1 ? 1 : iasFactorX;
                // Near the ground the burst is cut to a tenth, then scaled from 0 at ground level
                // to full strength at 30 m; at 15 m the height factor is 0.5.
                float forceIasFactor = TGAircraftFacade.altimeterAltitude < 20 ? turbulenceForce / 10 : turbulenceForce;
                forceIasFactor *= iasFactorX;
                float alturaFactor = TGStaticsAndTools.clamp(TGAircraftFacade.altimeterAltitude / 30, 0, 1);
                forceTurbulence = new Vector3(x * forceIasFactor, forceIasFactor * (turbulenceUp?1:-1), z * forceIasFactor) * massFactor * alturaFactor;

            }
            // The burst is pushed only during the first 5 ticks after it is computed.
            if (timingTurbulence < 5)
            {
                myBody.AddForceAtPosition(forceTurbulence, aircraftTransform.position);
            }
        }
        

        float windX = Mathf.Cos(Mathf.Deg2Rad * angle);
        float windZ = Mathf.Sin(Mathf.Deg2Rad * angle);
        // No wind push below 10 km/h, so a parked aircraft is not blown around.
        float forceIas = IAS < 10 ? 0 : force;
        
        Vector3 forceWind = new Vector3(windX * forceIas, 0, windZ * forceIas) * massFactor;

        myBody.AddForceAtPosition(forceWind, aircraftTransform.position);

    }

    /// <summary>
    /// Order matters: AutoLevel needs the angles, drag and alignment need ForwardSpeed, and the
    /// alignment step sets m_AeroFactor, which lift and torque then use.
    /// </summary>
    public void Move(float rollInput, float pitchInput, float yawInput, bool airBrakes)
    {

        RollInput = rollInput;
        PitchInput = pitchInput;
        YawInput = yawInput;
        AirBrakes = airBrakes;

        ClampInputs();
        CalculateRollAndPitchAngles();

        AutoLevel();
        CalculateForwardSpeed();
        ControlThrottle();
        CalculateDrag();
        CaluclateAerodynamicEffect();
        CalculateLinearForces();

        CalculateTorque();
    }

    private void ClampInputs()
    {
        // clamp the inputs to -1 to 1 range
        RollInput = Mathf.Clamp(RollInput, -1, 1);
        PitchInput = Mathf.Clamp(PitchInput, -1, 1);
        YawInput = Mathf.Clamp(YawInput, -1, 1);
    }

    private void CalculateRollAndPitchAngles()
    {
        // Calculate roll & pitch angles
        // Calculate the flat forward direction (with no y component).
        var flatForward = aircraftTransform.forward;
        flatForward.y = 0;

        // If the flat forward vector is non-zero (which would only happen if the plane was pointing exactly straight upwards)
        if (flatForward.sqrMagnitude > 0)
        {
            flatForward.Normalize();

            // calculate current pitch angle
            Vector3 localFlatForward = aircraftTransform.InverseTransformDirection(flatForward);
            // Angles are in radians.
            PitchAngle = Mathf.Atan2(localFlatForward.y, localFlatForward.z);


            // calculate current roll angle
            Vector3 flatRight = Vector3.Cross(Vector3.up, flatForward);
            Vector3 localFlatRight = aircraftTransform.InverseTransformDirection(flatRight);
            RollAngle = Mathf.Atan2(localFlatRight.y, localFlatRight.x);
        }
    }

    private void AutoLevel()
    {
        // Banked turn amount
        m_BankedTurnAmount = Mathf.Sin(RollAngle);

        //Auto straighten roll
        if (RollInput == 0f)
        {
            // Applies only when the input is exactly zero: a roll of 0.5 rad gives -0.1.
            RollInput = -RollAngle * m_AutoRollLevel;
        }


        // auto correct pitch (turn the nose downards when the plane is banked/rolled in a turn)
        // When the craft is "inverted" the banked turn amount will be negative, when rolling to the left or right it will be positive
        if (PitchInput == 0)
        {
            PitchInput = -(PitchAngle) * m_AutoPitchLevel;
            // Extra nose-down of sin² of the roll times m_AutoTurnPitch: 0.5 at a 90 degree bank.
            PitchInput -= Mathf.Abs(m_BankedTurnAmount * m_BankedTurnAmount * m_AutoTurnPitch);
        }
    }

    private void CalculateForwardSpeed()
    {
        // Forward speed is the speed in the planes's forward direction (in case the aircraft is pitched nose down or up, this will still return the "forward" speed correctly rather than just returning .velocity)
        Vector3 localVelocity = aircraftTransform.InverseTransformDirection(myBody.velocity);
        // Moving backwards counts as 0, so it produces no lift or control torque.
        ForwardSpeed = Mathf.Max(0, localVelocity.z);
    }

    private void ControlThrottle()
    {
        float targetThrottle= TGAircraftFacade.getThrottle();

        // Moves toward the target by m_ThrottleChangeSpeed per second; at 0.3 a full 0 to 1 change
        // takes about 3.3 s.
        Throttle += Throttle < targetThrottle ? m_ThrottleChangeSpeed * Time.deltaTime : -m_ThrottleChangeSpeed * Time.deltaTime;
        TGStaticsAndTools.clamp(Throttle, 0, 1);
        Throttle = TGStaticsAndTools.snap(Throttle, targetThrottle, m_ThrottleChangeSpeed);
        // Below 30 km/h a negative (reverse) throttle is held at 0.
        Throttle = IAS<30 ? (Throttle < 0?0 : Throttle) : Throttle;

        EnginePower = (engineManager.engineOnMultiplier * (Throttle * m_MaxEnginePower));
    }

    private void CalculateDrag()
    {
        // Increase the drag based on speed, since a constant drag doesn't seem "Realistic" (tweakable)
        float mass = myBody.mass;
        // Drag is built in whole units and divided by 100 at the end: base 5, gear up +1.5, flap
        // angle 25 adds 1, at 5000 m minus 2, so 5.5 becomes 0.055.
        float drag = 5f;

        //backBrake only if is brakeing
        drag = AirBrakes ? drag + 3 : drag;

        if (!gearDown)
        {
            drag += 1.5f;
        }

        drag += flapManager.getFlapAngle() / 25;

        drag = TGAircraftFacade.getThrottle() < 0 ? drag + 4 : drag;

        if (wheelsManager.isGrounded())
        {
            drag = drag + 0.5f;
        }

        if (wheelsManager.isGrounded() && tiresBrake)
        {
            drag = drag + 15;
        }

        float maxAlt = 5000;
        float alt = TGStaticsAndTools.clamp(TGAircraftFacade.altimeterAltitude, 0, maxAlt);
        // Thinner air: up to 2 units less drag, reached at 5000 m and above.
        float factorFromAltimeter = (alt / maxAlt)*2;
        drag = drag - factorFromAltimeter;

        myBody.drag = drag / 100;

        // Reduce angular drag when nose is facing into the wind, to make it easier to turn
        myBody.angularDrag = m_OriginalAngularDrag * ForwardSpeed;

        // A descending touchdown zeroes vertical velocity for 50 ticks, including this one.
        if (verticalSpeed < 0 && wheelsManager.anyHitsGround())
        {
            ctdVerticalSpeed = 50;
        }
        if (ctdVerticalSpeed > 0)
        {
            myBody.velocity = new Vector3(myBody.velocity.x, 0, myBody.velocity.z);
            ctdVerticalSpeed--;
        }

        // Stall speed is 120 km/h under 10000 kg, otherwise 200.
        float iasTest = mass < 10000 ? 120 : 200;

        if (TGAircraftFacade.IAS < iasTest && !wheelsManager.anyHitsGround())
        {
            
            // While stalled and airborne, vertical velocity is overwritten, dropping 0.05 per tick
            // until it is held at -10 m/s after 200 ticks; it resets on recovery.
            velocityY -= 0.05f;
            velocityY = velocityY < -10 ? -10 : velocityY;
            myBody.velocity = new Vector3(myBody.velocity.x, velocityY, myBody.velocity.z);
            Stall = true;
            
        }
        else
        {
            velocityY = 0;
            Stall = false;
        }
        
       
    }

    private void CaluclateAerodynamicEffect()
    {
        // The airplane rotates to match the direction it is facing when moving at high speed - this simulates the airflow keeping the nose pointed correctly even in normal flight, and if the player releases controls during flight.
        //I.e is an approximation of the kind of drag needed to cause the rotation that may be apparently unwanted after increaasing the accuracies
        if (magnitudeRigidbody > 0f)
        {
            // Below 2 m/s the nose is not pulled into the airflow.
            float auxAerodynamicEffect = magnitudeRigidbody > 2 ? m_AerodynamicEffect : 0;
            float flapAerodynamicEffect = flapManager.getFlapAngle() == 1f ? 0 : (flapManager.getFlapAngle0To1() * m_AerodynamicEffect*10 * TGAircraftFacade.getThrottle());
            flapAerodynamicEffect = IAS < 10 ? 0 : flapAerodynamicEffect;
            auxAerodynamicEffect += flapAerodynamicEffect;


            m_AeroFactor = Vector3.Dot(aircraftTransform.forward, myBody.velocity.normalized);
            // Squared, so sideways travel gives almost no alignment: 60 degrees off gives 0.5,
            // then 0.25.
            m_AeroFactor *= m_AeroFactor; //squared (if 0 then 0/1/... e if 0.5 then 0.25/1/...)
            // Vector3.Lerp clamps its factor to 0..1, so high speeds snap fully to the forward
            // direction.
            myBody.velocity = Vector3.Lerp(myBody.velocity, aircraftTransform.forward * ForwardSpeed, m_AeroFactor * ForwardSpeed * auxAerodynamicEffect * Time.deltaTime);

            // Also rotate the plane towards the direction of movement - this should be a very small effect, just enough to help align the plane after a stall, for example.
            if (magnitudeRigidbody > 0.001f && myBody.velocity != Vector3.zero)
            {
                Quaternion targetRotation = Quaternion.LookRotation(myBody.velocity, aircraftTransform.up);
                myBody.rotation = Quaternion.Slerp(myBody.rotation, targetRotation, auxAerodynamicEffect * Time.deltaTime);
            }
        }
    }

    private void CalculateLinearForces()
    {
        // Now calculate forces acting on the aeroplane:
        Vector3 forces = Vector3.zero;


        // Add thrust power: // This would be the normal calculation for the aeroplane engine. However, we actually only need the power for thrust at low speed, when the aerodynamic effect is not in use
        forces += EnginePower * aircraftTransform.forward;

        //https://www.grc.nasa.gov/www/k-12/VirtualAero/BottleRocket/airplane/lifteq.html - individual lift and drag equations for each surface type
        // Lift acts at right angles to both the velocity and the wing's right axis; it is
        // normalized so its size comes only from ForwardSpeed² × m_AeroFactor × lFactor: 50 m/s,
        // factor 1 gives 2500.
        Vector3 vectorCrossed = Vector3.Cross(myBody.velocity, aircraftTransform.right).normalized;
        Vector3 totalLift = ForwardSpeed * ForwardSpeed * m_AeroFactor * lFactor * vectorCrossed;
        forces += totalLift;

        myBody.AddForce(forces);
    }

    private void CalculateTorque()
    {
        Vector3 torque = Vector3.zero;

        // Add torque for the pitch based on the pitch input
        torque += PitchInput * m_PitchEffect * aircraftTransform.right;

        // Add torque for the yaw based on the yaw input.
        torque += YawInput * m_YawEffect * aircraftTransform.up;

        // Add torque for the roll based on the roll input.
        torque += -RollInput * m_RollEffect * aircraftTransform.forward;

        // Add torque for banked turning.
        torque += m_BankedTurnAmount * m_BankedTurnEffect * aircraftTransform.up;

        // The total torque is multiplied by the forward speed, so the controls have more effect at high speed,when the control surfaces are more effecitve, and also the torque from the main rotor is less / negligable.
        Vector3 finalTorque = torque * ForwardSpeed * m_AeroFactor;

        // Scaled by ForwardSpeed and m_AeroFactor, so the controls have no effect when stopped or
        // sliding sideways.
        myBody.AddTorque(finalTorque);
    }

    void OnCollisionStay(Collision collisionInfo)
    {
        if(aircraftInfo.aircraftType==TGAircraftBuilder.AircraftPadrao.RemoteControl)
        {
            
        }
        else if (ctd > 1)
        {
            // The index advances for every contact, tagged or not, so each contact keeps the spark
            // slot of its position.
            int sparkIndex = 0;
            foreach (ContactPoint contact in collisionInfo.contacts)
            {
                if (contact.thisCollider.CompareTag("AIRPLANECOLLIDER"))
                {

                    // On the ground, sparks only show above 80 km/h; airborne contacts always
                    // spark.
                    bool isSparkActivated = wheelsManager.anyHitsGround()?IAS>80:true;
                    destroyAircraft.updateSparkePosition(sparkIndex, contact.point, isSparkActivated);
                }
                else if (contact.otherCollider.CompareTag("AIRPLANECOLLIDER"))
                {
                    bool isSparkActivated = wheelsManager.anyHitsGround() ? IAS > 80 : true;
                    destroyAircraft.updateSparkePosition(sparkIndex, contact.point, isSparkActivated);
                }
                sparkIndex++;
            }

           
        }
    }

    

    void OnCollisionEnter(Collision coll)
    {
        if(aircraftInfo.aircraftType==TGAircraftBuilder.AircraftPadrao.RemoteControl)
        {
            // The first hit needs any impact speed above 0; after a damaging hit the threshold
            // becomes 1.
            if (coll.relativeVelocity.magnitude > magnitudeColisao)
            {
                foreach (ContactPoint contact in coll.contacts)
                {
                    string path = contact.thisCollider.name + " " + contact.otherCollider.name;
                    // Contacts where either collider's name contains "Wheel" cause no damage.
                    if(path.IndexOf("Wheel")<0)
                    {
                        rcDestroyManager.destruirPeca(contact.thisCollider.name);
                        // The integer Random.Range excludes the upper bound, so this picks 0, 1 or
                        // 2.
                        int crashSound = Random.Range(0, 3);
                        switch (crashSound)
                        {
                            case 0:
                                // A crash sound that is already playing is not restarted.
                                if (!planeSoundControl.rcCrash1.isPlaying)
                                {
                                    planeSoundControl.rcCrash1.Play();
                                }
                                break;
                            case 1:
                                if (!planeSoundControl.rcCrash2.isPlaying)
                                {
                                    planeSoundControl.rcCrash2.Play();
                                }
                                break;
                            case 2:
                                if (!planeSoundControl.rcCrash3.isPlaying)
                                {
                                    planeSoundControl.rcCrash3.Play();
                                }
                                break;
                        }
                        magnitudeColisao = 1;
                    }
                }
                
            }
            
        }

    }
}
