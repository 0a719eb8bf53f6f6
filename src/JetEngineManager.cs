/*
 * Drives a jet exhaust particle emitter from throttle. After aircraftOnScene, a 0.1 s timer maps
 * throttle 0..1 to a target start speed of 1..3 and steps the current speed 0.05 toward it each
 * tick. Emission size drops to 0 below 0.1 throttle. Start disables the component, or enlarges the
 * emission, for aircraft whose names contain given substrings.
 */
using UnityEngine;

public class JetEngineManager : TGAircraftDependency {

    public ParticleSystem emiter;

    private float speedHasToBe;
    private float speed;

    private float minSpeed = 1f;
    private float maxSpeed = 3f;

    private float emissionSize = 1.3f;

    void Start(){

        if(TGAircraft.aircraft.name.IndexOf("f117")>=0){
            enabled = false;
        }

        speedHasToBe = minSpeed;


        if (TGAircraft.aircraft.name.IndexOf("spaceshuttle") >= 0 ) {
			emissionSize = 3.5f;
		}

    }


    public override void aircraftOnScene(){

        speedHasToBe = minSpeed;

        InvokeRepeating("updateJetEngine",0.1f,0.1f);

    }
    void updateJetEngine(){

        float throttle = TGStaticsAndTools.clamp(TGAircraftFacade.getThrottle(),0,1);

        speedHasToBe = minSpeed+(throttle*(maxSpeed-minSpeed));

        // At 0.05 per 0.1 s tick, going from speed 1 to 3 takes about 4 s.
        speed += ( speed < speedHasToBe ? 0.05f : -0.05f );

        ParticleSystem.MainModule jetEngineMain = emiter.main;
        ParticleSystem.MinMaxCurve startSize = jetEngineMain.startSize;
        ParticleSystem.MinMaxCurve startSpeed = jetEngineMain.startSpeed;

        emiter.SetEmissionSize(throttle > 0.1f ? emissionSize : 0f);
        startSpeed.constant = speed;
        jetEngineMain.startSpeed = startSpeed;

    }

}
