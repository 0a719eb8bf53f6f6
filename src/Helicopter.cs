/*
 * Forwards stored nose, aileron and rudder inputs to a ChopperController each frame and reads
 * airspeed, climb rate and altitude back. Start polls every 0.1 s until that component is found.
 */
using UnityEngine;

public class Helicopter : MonoBehaviour {

	public ChopperController chopper;

	public float inputAileron = 0f;
	public float inputRudder = 0f;
    public float inputNose = 0; 

	void Start () {
		InvokeRepeating("getChopper", 0.1f, 0.1f);
	}
	
	void Update () {
        if (chopper != null)
        {
            chopper.pitchInput = inputNose;
            chopper.rollInput = inputAileron;
            chopper.yawInput = inputRudder;
        }
	}

	public void getChopper()
	{
		chopper = GetComponent<ChopperController>();
		if (chopper != null)
		{
			CancelInvoke("getChopper");
		}
	}

	/// <summary>
	/// This is the horizontal speed only, with the vertical velocity dropped, in knots.
	/// </summary>
	public float GetAirspeedKnots()
	{
		if (chopper != null && chopper.myBody != null)
			return (new Vector3(chopper.myBody.velocity.x, 0f, chopper.myBody.velocity.z).magnitude * ConversionsHelicopter.MeterPerSecondToKnots);
		return (0);
	}

	public void setThrottle(float value)
	{
		if (chopper != null) {
			// Has no effect until getChopper has found the controller.
			chopper.motorInputNext = value;
		}
	}
	public float getAltitude()
	{
		// World Y of this transform, not height above the terrain.
		return (transform.position.y);
	}

	public float GetRateOfClimbFPM()
	{
		if (chopper != null && chopper.myBody != null) {
			float climb = chopper.myBody.velocity.y;
			climb *= ConversionsHelicopter.MetersToFeet;
			// 2 m/s upward is 6.56 ft/s, which times 60 gives 393.6 feet per minute.
			climb *= 60f;
			return(climb);
		}
		return (0f);
	}

}

public class ConversionsHelicopter {
	
	public static float MeterPerSecondToKnots = 1.94f;
	
	public static float MetersToFeet = 3.28f;

}
