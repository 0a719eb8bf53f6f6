/*
 * Keeps a low-pass-filtered device acceleration in static fields. Calibrate stores a matrix that
 * turns the current reading onto the (0, 0, -1) direction, and FixedAcceleration applies it.
 * Calibrate runs 1 s after Start and can also be called statically.
 */
using UnityEngine;

public class CalibrationManager : MonoBehaviour {
	
	static float kFilterFactor = 0.5f; 
	static Vector3 accel;
	static Vector3 prev;
	
	static Matrix4x4 calibrationMatrix;
	public static Vector3 accelerationSnapshot;

	void Start() {
		Invoke ("autoCalibrate", 1f);
	}
	
	private void autoCalibrate() {
		Calibrate ();
	}
	
	public static void Calibrate() {
		accelerationSnapshot = accel;
		Quaternion rotateQuaternion =	Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
		calibrationMatrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f)).inverse;
	}
	
	public static Vector3 FixedAcceleration() {
		Vector3  acceleration = calibrationMatrix.MultiplyVector(accel); 
		// Only y and z are corrected; x keeps the filtered raw value.
		acceleration.x = accel.x;
		return acceleration;
	}
	
	void FixedUpdate()
	{
		// Each fixed step blends half the new normalized reading with half the previous result.
		accel = Input.acceleration.normalized * kFilterFactor + (1 - kFilterFactor) * prev;
		prev = accel;
	}
}
