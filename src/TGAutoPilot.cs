/*
 * Flies the current aircraft toward a target speed, heading and altitude. Each frame it sends
 * throttle, aileron and elevator inputs through TGAircraftFacade and also directly adjusts
 * velocity, yaw, roll, pitch and height. Targets come from the update methods, and nothing happens
 * while autoPilotOn is false or TGAircraft.aircraft is null. Because the final eulerAngles
 * assignment overwrites the rotation, the per-frame step sizes set how fast each axis moves.
 */
using UnityEngine;
using static TGAircraftBuilder;

public class TGAutoPilot : MonoBehaviour
{
    public Vector3 autoInput = Vector3.zero;
    public bool autoPilotOn = false;

    public float autoSpeed = 0f;
    public float autoHeading = 0f;
    private float autoVerticalSpeed = 0f;
    public float autoAltitude = 0f;
	float speedNudge = 0;
    
	// Use this for initialization
	void Start () {
		TGAircraftFacade.aircraftRigidBody.velocity = new Vector3(0,0,1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!autoPilotOn || (TGAircraft.aircraft == null)) {
			return;
		}
		
		if(TGAircraft.aircraft.IAS > autoSpeed) {
			speedNudge = -0.01f;
			TGAircraftFacade.changeThrottle(0f);
		} else {
			speedNudge = 0.01f;
			TGAircraftFacade.changeThrottle(1f);
			
		}
		
		// Within 1 unit of autoSpeed no nudge is applied; otherwise 0.01 is added to or taken from
		// forward velocity each frame.
		speedNudge = (Mathf.Abs(TGAircraft.aircraft.IAS - autoSpeed) <= 1) ? 0f : speedNudge;

		TGAircraftFacade.aircraftRigidBody.velocity += TGAircraftFacade.aircraftTransform.forward * speedNudge;

		//HEADING AQUI DAQUI EM BAIXO
		float direction = 1f;
		float toLeft = 0f, toRight = 0f;
		
		// These are the two ways round the circle. Heading 90 with yaw 350 gives toRight 260 and
		// toLeft 100, so the first branch runs and yaw grows by 0.1 each frame.
		if(autoHeading>TGAircraft.aircraftTransform.eulerAngles.y) {
			toLeft =  autoHeading - TGAircraft.aircraftTransform.eulerAngles.y;
			toRight = 360 - toLeft;
		} else {
			toRight = TGAircraft.aircraftTransform.eulerAngles.y - autoHeading;
			toLeft = 360 - toRight;
			
		}
		
		Vector3 autoEulerAngles = TGAircraft.aircraftTransform.eulerAngles;
		float valueOfTurn = 0.1f;
		// difAngles is not wrapped, so yaw 350 with heading 10 gives 340. It is capped at 30,
		// which caps factor, the aileron input, at 0.5.
		float difAngles = Mathf.Abs(autoEulerAngles.y - autoHeading);
		float difUntilMaxAngle = (difAngles<30)?difAngles:30;
		float factor = difUntilMaxAngle/60;
		
		autoEulerAngles.z = (autoEulerAngles.z>180)?(autoEulerAngles.z-360):(autoEulerAngles.z);
		
		factor = (factor>1)?1:factor;

		if(toLeft<toRight) {
			TGAircraftFacade.setAileronInput(factor);
			
			// Roll steps 0.1 per frame toward -difUntilMaxAngle and holds once within 0.2 of it.
			// The other branch aims at +difUntilMaxAngle.
			autoEulerAngles.z = (Mathf.Abs(autoEulerAngles.z + difUntilMaxAngle) < 2 * valueOfTurn) ? autoEulerAngles.z : (autoEulerAngles.z < -difUntilMaxAngle) ? autoEulerAngles.z + valueOfTurn : autoEulerAngles.z - valueOfTurn;
			
			direction = valueOfTurn;
		}
		
		else  {
		
			TGAircraftFacade.setAileronInput(-factor);
			
			autoEulerAngles.z = (Mathf.Abs(autoEulerAngles.z - difUntilMaxAngle) < 2 * valueOfTurn) ? autoEulerAngles.z : (autoEulerAngles.z < difUntilMaxAngle) ? autoEulerAngles.z + valueOfTurn : autoEulerAngles.z - valueOfTurn;
			
			direction = -valueOfTurn;
			
			
		}
	
		autoEulerAngles.y = (Mathf.Abs(difAngles) < 1)? autoEulerAngles.y : autoEulerAngles.y + direction;



		//ATÉ QUI

		float valueOfHeight = 0.1f;
		float difAlturaAbsoluta = Mathf.Abs(TGAircraftFacade.altimeterAltitude - autoAltitude);
		float difAltura = difAlturaAbsoluta/100;

		difAltura = (difAltura>1)?1:difAltura;

		
		autoEulerAngles.x = (autoEulerAngles.x>180)? (autoEulerAngles.x-360):(autoEulerAngles.x);
		
		// Gives the height step in units per second; a vertical speed of 1000 gives 2.5 + 5 = 7.5.
		float verticalStep = (2.5f+autoVerticalSpeed/200) * Time.deltaTime;;
		
		if(TGAircraftFacade.altimeterAltitude<autoAltitude)  {
			//Sobe
			valueOfHeight = verticalStep;
		} else {
			//Desce
			difAltura = - difAltura;
			valueOfHeight = - verticalStep;
		}

		TGAircraftFacade.setTrim(0f);
		TGAircraftFacade.setElevatorInput(difAltura);
		
		// The pitch target is up to 15 degrees, with sign opposite to difAltura. Pitch moves 0.008
		// per frame and snaps to the target when within 0.016.
		float valorMaximoElevator = difAltura * -15f;
		
		float valueOfChangeTurn = 0.008f;
			
		autoEulerAngles.x = (autoEulerAngles.x < valorMaximoElevator)? autoEulerAngles.x + valueOfChangeTurn : autoEulerAngles.x - valueOfChangeTurn;
		
		autoEulerAngles.x = (Mathf.Abs(autoEulerAngles.x - valorMaximoElevator)<valueOfChangeTurn*2)? valorMaximoElevator : autoEulerAngles.x ;
		
		if(difAlturaAbsoluta<=1) {
			TGAircraft.aircraftTransform.position = new Vector3(TGAircraft.aircraftTransform.position.x,autoAltitude,TGAircraft.aircraftTransform.position.z);
		} else {
			// Translate works in local space, so the step follows the aircraft's up axis.
			TGAircraft.aircraftTransform.Translate(0, valueOfHeight, 0);
		}



		
		
		TGAircraft.aircraftTransform.eulerAngles = autoEulerAngles;
		
	}
	
	public void updateAircraftPilot (float speed, float altitude, float heading, float verticalSpeed)
	{
		autoSpeed = speed;
		autoHeading = heading;
		autoVerticalSpeed = verticalSpeed;
		autoAltitude = altitude;
	}
	
	public void updateAutoSpeed (float value)
	{
		autoSpeed = value;
	}
	
	public void updateAutoAltitude (float value)
	{
		autoAltitude = value;
	}
	
	public void updateAutoHeading (float value)
	{
		autoHeading = value;
	}
	
	public void updateAutoVerticalSpeed (float value)
	{
		autoVerticalSpeed = value;
	}
}
