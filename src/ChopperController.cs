/*
 * Flies a helicopter-style body from throttle, aileron, elevator and rudder inputs read through
 * TGAircraftFacade. Update eases the throttle into motorInput and moves PropellerRPM toward a
 * target RPM. FixedUpdate then pushes the Rigidbody with lift and forward force, turns it directly
 * with MoveRotation, and adds a downward force that grows with pitch. Start must run first: it
 * caches the Rigidbody and begins the engine boot, which sets engineRunning after engineBootTime
 * plus 0.5 seconds. A repeating timer places ground smoke and sets Landing, and collision
 * callbacks set isLanded, which cancels all turning input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChopperController : MonoBehaviour
{

    public float HelicopterSpeed;
    public bool engineRunning;

    [HideInInspector]
    public float motorInput;
    [HideInInspector]
    public float rollInput;
    [HideInInspector]
    public float yawInput;
    [HideInInspector]
    public float pitchInput;
    [HideInInspector]
    public float pitchRate = 0.0f;
    /// <summary>
    /// Downward force per degree of pitch, applied in OtherPhysics.
    /// </summary>
    float StallMultiplier = 500f;
    public float altitudeSpeed;
    /// <summary>
    /// Ceiling on upward velocity in the body's own frame; at or above it Engine adds no lift or
    /// forward force.
    /// </summary>
    float MaxRaisingSpeed = 20;
    public float MaxYawSpeed = 1f;
    float fallG;
    Transform COM;

    public float altitude;
    public float airSpeed;

    public float gyro;


    [HideInInspector]
    public float PropellerRPM;
    [HideInInspector]
    public float PropellerRPMNext;
    [HideInInspector]
    public float PropellerRPMIdle;

    [HideInInspector]
    bool propellerIdle=false;

    public float maxRPM;


    public float deaccelerationYawSpeed = 500000f;
    public float engineBootTime = 2;
    public bool Landing = false;
    public GameObject GroundSmoke;



    float minSound = 0.05f;

    /// <summary>
    /// Starts true, so turning inputs stay zeroed until the first OnCollisionExit.
    /// </summary>
    public bool isLanded = true;
    void Start()
    {
        myBody = GetComponent<Rigidbody>();

        COM = GetComponentInChildren<TGCenterOfMass>().transform;
        PropellerRPM = 0;
        PropellerRPMIdle = 60;
        // Starts at 3 RPM (5% of the 60 RPM idle); StartEngine replaces it right away.
        PropellerRPMNext = PropellerRPMIdle * 0.05f;
        isBlimp = GetComponent<TGBlimp>() != null;
        // Each axis of the marker's local position is multiplied by the matching axis of this
        // object's local scale before it becomes the Rigidbody centre of mass.
        myBody.centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);

        StartEngine();

		InvokeRepeating("SmokeInstantiating",0.05f,0.05f);
	
	}

    public void StartEngine()
    {
        propellerIdle = true;
        // While propellerIdle is set, Update pins the target at 12 RPM (20% of idle) until
        // setEngineStatusToOn fires, 2.5 s later with the default boot time.
        PropellerRPMNext = PropellerRPMIdle * 0.2f;
        Invoke("setEngineStatusToOn", engineBootTime + 0.5f);
    }

    void setEngineStatusToOn()
    {
        engineStatus(true);
    }


    public void engineStatus(bool running)
    {
        engineRunning = running;

        // Stopping targets -1 so the RPM falls past zero; Update then switches to its own -0.1
        // stop target.
        PropellerRPMNext = running ? PropellerRPMIdle : -1;
        propellerIdle = false;

    }

    public float motorInputNext;
    public float rotationZ;

    [HideInInspector]
    public float yawHurricane;

    [HideInInspector]
    public float yawRudderTrim;

    [HideInInspector]
    public float yawFuelBalance;

    public LayerMask layerMaskNotCargo;

    Vector3 f;
    Vector3 r;
    Vector3 u;

    public void Update()
    {
        motorInputNext = Mathf.Clamp(TGAircraftFacade.getThrottle(), 0, 1);
        HelicopterSpeed = myBody.velocity.sqrMagnitude / 9f;

        // Throttle rises slowly and falls fast: rising moves 0.005*10 = 0.05 per second, so 0 to 1
        // takes 20 s, while falling moves 1 per second. The same value sets the snap gap, 0.01
        // rising and 0.2 falling.
        float throttleAceleration = motorInputNext > motorInput ? 0.005f : 0.1f;

        // Until the rotor has reached idle RPM, no throttle reaches the engine.
        if (PropellerRPM >= PropellerRPMIdle)
        {
            if (Mathf.Abs(motorInput - motorInputNext) > throttleAceleration * 2)
            {
                float value = throttleAceleration * Time.deltaTime * 10;

                motorInput = Mathf.Clamp(motorInput < motorInputNext ? motorInput + value : motorInput - value, 0, 1);

            }
            else
            {
                motorInput = motorInputNext;
            }
        }
        else
        {
            motorInput = 0;
        }



        if (engineRunning)
        {

            // Target RPM is throttle times 100, floored at idle: any throttle under 0.6 leaves the
            // rotor at 60 RPM.
            PropellerRPMNext = (motorInput * 100);
            PropellerRPMNext = PropellerRPMNext < PropellerRPMIdle ? PropellerRPMIdle : PropellerRPMNext;

        }


        // Step size is a fixed 0.1 while running and RPM/100 once stopped, so the wind-down slows
        // as the rotor slows.
        float timeToPropeller = engineRunning ?  0.1f : PropellerRPM / 100;
        timeToPropeller = timeToPropeller <= 0.01f ? 0.01f : timeToPropeller;
        // When the step sits at its 0.01 floor the rotor counts as stopped and is aimed just below
        // zero.
        if (timeToPropeller == 0.01f)
        {
            PropellerRPMNext = -0.1f;
        }
        if (propellerIdle)
        {
            PropellerRPMNext = PropellerRPMIdle * 0.2f;
        }
        // While running, spin-up is 0.1*200 = 20 RPM per second and spin-down 2 per second, so 60
        // to 100 takes 2 s and 100 back to 60 takes 20 s.
        timeToPropeller =  timeToPropeller * Time.deltaTime * 200;
        

        // Spin-up moves at the full step, spin-down at a tenth of it; the next line snaps to the
        // target once within two steps.
        PropellerRPM = PropellerRPM < PropellerRPMNext ? PropellerRPM + timeToPropeller : PropellerRPM - (timeToPropeller / 10);
        PropellerRPM = Mathf.Abs(PropellerRPM - PropellerRPMNext) < timeToPropeller * 2 ? PropellerRPMNext : PropellerRPM;


        // On the ground, horizontal velocity is halved every frame, so sliding dies out within a
        // few frames while vertical motion is untouched.
        if ((TGAircraft.aircraft != null) && (TGAircraft.aircraft.wheelsManager != null) && TGAircraft.aircraft.wheelsManager.isGrounded())
        {

            TGAircraftFacade.aircraftRigidBody.velocity = new Vector3(TGAircraftFacade.aircraftRigidBody.velocity.x / 2,TGAircraftFacade.aircraftRigidBody.velocity.y,TGAircraftFacade.aircraftRigidBody.velocity.z / 2);

        }


    }
    [HideInInspector]
    public Rigidbody myBody;
    bool TurningOff = false;

    public void FixedUpdate()
    {


        Engine();
        Propellers();
        OtherPhysics();    
    }

    void Engine()
    {
        // Vertical speed in the body's own frame, compared against MaxRaisingSpeed below.
        altitudeSpeed = transform.InverseTransformDirection(myBody.velocity).y;

        // Aileron and elevator are negated; rudder is used as read.
        rollInput = -TGAircraftFacade.getAileronInput();
        pitchInput = -TGAircraftFacade.getElevatorInput();
        yawInput = TGAircraftFacade.getRudderInput();

        if (engineRunning)
        {
            if (motorInput != 0)
            {
                if (altitudeSpeed < MaxRaisingSpeed)
                {
                    // Lift along the body's up axis scales linearly with throttle.
                    myBody.AddRelativeForce(Vector3.up * (TGAircraft.aircraft.MaxEnginePower * motorInput));
                    float noseAngle = transform.eulerAngles.x;
                    // Maps the 0..360 euler pitch to -180..180. Dividing by 30 and clamping to
                    // 0..1 means only nose-down tilt drives forward, at full effect from 30°: 15°
                    // gives 0.5 and a push of 0.75 times MaxEnginePower.
                    noseAngle = noseAngle > 180 ? -(360 - noseAngle) : noseAngle;
                    noseAngle = Mathf.Clamp(noseAngle / 30, 0, 1);
                    // Forward push applies only above 10 altitude units, so a tilted body near the
                    // ground gets no horizontal force.
                    if (TGAircraftFacade.altimeterAltitude > 10)
                    {
                        myBody.AddRelativeForce(Vector3.forward * noseAngle * TGAircraft.aircraft.MaxEnginePower * 1.5f);
                    }
                }
            }
        }
        else
        {
            rollInput = 0;
            pitchInput = 0;
            yawInput = 0;

        }

        //AntiRoll Algoritm
        float rotationZ = transform.localEulerAngles.z;
        // Folds the roll angle to 0..180 and acts only past 2.5°.
        if (Mathf.Abs(rotationZ >= 180 ? 360 - rotationZ : rotationZ) > 2.5f)
        {
            // Rolled 30° gives side -1 and 30/180 ≈ 0.167, so the restraint is -0.5; rolled 330°
            // gives +0.5. The pilot's yaw is halved and this opposing term is added, so yaw works
            // against roll.
            float side = rotationZ >= 0 && rotationZ < 180 ? -1 : 1;
            rotationZ = rotationZ >= 0 && rotationZ < 180 ? rotationZ / 180 : (360 - rotationZ) / 180;

            yawInput = yawInput / 2;
            float restraint = 1 * rotationZ * side * 3;
            yawInput = yawInput + restraint;

        }

        // Each trim value is added equally to roll and yaw.
        rollInput += yawHurricane;
        yawInput += yawHurricane;

        rollInput += yawRudderTrim;
        yawInput += yawRudderTrim;

        rollInput += yawFuelBalance;
        yawInput += yawFuelBalance;

        // While in contact, all turning input is cancelled after the trims are added, so trims
        // cannot turn the body either.
        if (isLanded)
        {
            rollInput = 0;
            pitchInput = 0;
            yawInput = 0;
        }


        if (TurningOff)
        {
            return;
        }

        

        // Clamping to -1..1 bounds the turn to one degree per axis per physics step.
        yawInput = yawInput > 1 ? 1 : yawInput < -1 ? -1 : yawInput;
        rollInput = rollInput > 1 ? 1 : rollInput < -1 ? -1 : rollInput;
        pitchInput = pitchInput > 1 ? 1 : pitchInput < -1 ? -1 : pitchInput;

        //balloon controll
        if (isBlimp)
        {
            // Blimps pitch at a tenth of the rate.
            pitchInput = pitchInput/10;
        }
        float sideForOrientation = transform.forward.z >= 0 ? 1 : -1;
        float rightForOrientation = transform.forward.z >= 0 ? 1 : 1;

        sideForOrientation = rightForOrientation;

        // Vector3.forward, right and up each have only one non-zero axis, so f, r and u reduce to
        // (0,0,roll), (pitch,0,0) and (0, transform.up.y*yaw, 0); yaw therefore fades as the body
        // tilts away from upright.
        f = new Vector3(Vector3.forward.x * (transform.forward * -rollInput).x, Vector3.forward.y * (transform.forward * -rollInput).y, rightForOrientation * rollInput * rightForOrientation);
        r = new Vector3(sideForOrientation * pitchInput * sideForOrientation, Vector3.right.y * (transform.right * pitchInput).y, Vector3.right.z * (transform.right * pitchInput).z);
        u = new Vector3(Vector3.up.x * (transform.up * yawInput).x, Vector3.up.y * (transform.up * yawInput).y, Vector3.up.z * (transform.up * yawInput).z);

        // Multiplying on the right applies the euler step in the body's local frame; with a 0.02 s
        // physics step, full input turns 50° per second.
        myBody.MoveRotation(myBody.rotation * Quaternion.Euler(f + r + u));

    }

    public void engineStarterPressed(bool pressed)
    {
        if (pressed)
        {
            // Each call while pressed raises minSound by 0.001 up to 0.12; each call while
            // released lowers it back toward 0.05.
            minSound += 0.001f;
            minSound = minSound > 0.12f ? 0.12f : minSound;
        }
        else
        {
            minSound = minSound > 0.05f ? minSound - 0.001f : 0.05f;
        }
    }

    void Propellers()
    {

    }

    bool isBlimp;
    void OtherPhysics()
    {
        // Signed pitch in -180..180.
        if (transform.localEulerAngles.x < 180)
            pitchRate = transform.localEulerAngles.x;
        else
            pitchRate = transform.localEulerAngles.x - 360;

        // Pitch in either direction adds downward force: 10° gives 10*500 = 5000.
        fallG = (Mathf.Abs(pitchRate) * StallMultiplier);
        myBody.AddForce(-Vector3.up * fallG);
    }

    public ArrayList groundParticles;

    void SmokeInstantiating()
    {
        if (engineRunning)
        {
            if (groundParticles == null)
            {
                groundParticles = new ArrayList();
            }


            Quaternion myAngle = Quaternion.identity;
            myAngle.eulerAngles = new Vector3(0, Random.Range(0, 355.5f), 0);

            RaycastHit hit;

            Vector3 pos = transform.position;
            pos.y += 0.1f;
            if (QualitySettings.GetQualityLevel() > 1)
            {

                // Quality levels 2 and 3 emit on about one tick in four and higher levels on one
                // in two; Random.Range with int bounds excludes the upper bound, so 0 comes up
                // with chance 1/spawnOneIn. Levels 0 and 1 skip smoke and only set Landing.
                int spawnOneIn = (QualitySettings.GetQualityLevel() ==3  || QualitySettings.GetQualityLevel() == 2) ? 4 : 2;


                // Casts 20 units along the body's down axis from 0.1 above its origin.
                if (Physics.Raycast(pos, transform.TransformDirection(-Vector3.up), out hit, 20, layerMaskNotCargo))
                {

                    if ((GroundSmoke != null) && (Random.Range(0, spawnOneIn) == 0))
                    {
                        // Throttle is floored at 0.1 so smoke still shows at idle; it scales size
                        // and emission, e.g. 0.5 gives a rate between 10 and 20.
                        float smokeThrottle = motorInput <= 0.1f ? 0.1f : motorInput;
                        float lower = 20 * smokeThrottle;
                        float higher = 40 * smokeThrottle;

                        // One particle system is created on the first hit and reused afterwards,
                        // moved to each new hit point.
                        if (groundSmokeParticle == null)
                        {
                            GameObject smokeObject = Instantiate(GroundSmoke, hit.point, GroundSmoke.transform.rotation);

                            groundSmokeParticle = smokeObject.GetComponent<ParticleSystem>();
                        }

                        if (!groundSmokeParticle.isPlaying)
                        {
                            groundSmokeParticle.Play();
                        }

                        // Closer ground gives faster particles: 4 units down gives (20-4)/2 = 8.
                        float distance = 20 - Vector3.Distance(pos, hit.point);

                        var tempMain = groundSmokeParticle.main;
                        // Random.Range with int bounds returns 3 or 4 here.
                        tempMain.startSize =smokeThrottle * Random.Range(3, 5);
                        tempMain.startSpeed = distance/2;

                        groundSmokeParticle.SetEmissionRate(Random.Range(lower, higher));
                        groundSmokeParticle.transform.position = hit.point;
                    }

                    // Set on every hit, even when the random roll skipped the smoke.
                    Landing = true;
                }
                else
                {
                    if (groundSmokeParticle != null && groundSmokeParticle.isPlaying)
                    {
                        groundSmokeParticle.Stop();

                    }
                    Landing = false;
                }
            }
            else
            {
                Landing = Physics.Raycast(pos, transform.TransformDirection(-Vector3.up), out hit, 20, layerMaskNotCargo);
            }
        }
    }
    ParticleSystem groundSmokeParticle;

    void OnCollisionEnter(Collision collision)
    {
        isLanded = true;
        // Only after the body has once left contact, and only at a world y of 50 or more, does a
        // contact schedule checkLanded; each new contact restarts the 3 s wait.
        if (isDepartured)
        {
            if (transform.position.y >= 50)
            {
                CancelInvoke("checkLanded");
                Invoke("checkLanded", 3);
            }
        }
    }
    bool isDepartured = false;
    
    void OnCollisionExit(Collision collisionInfo)
    {
        // Marks the body airborne and lets later contacts schedule checkLanded.
        isLanded = false;
        isDepartured = true;
    }


    public void breakAircraft()
    {
        myBody.velocity = Vector3.zero;
        myBody.angularVelocity = Vector3.zero;
    }

    void checkLanded()
    {
        // Still in contact 3 s later, so the body is held still.
        if (isLanded)
            stopafterland();
    }

    public void stopafterland()
    {
        StartCoroutine(stopupdate());
    }
    
    /// <summary>
    /// Zeroes velocity, waits 0.05 s and starts a fresh copy of itself, so once begun the body
    /// stays held for as long as this component runs.
    /// </summary>
    IEnumerator stopupdate()
    {
        myBody.velocity = Vector3.zero;
        myBody.angularVelocity = Vector3.zero;
        yield return new WaitForSeconds(0.05f);
        StartCoroutine(stopupdate());
    }






	}
