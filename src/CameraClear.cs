/*
 * Camera view that, on enable, hides the aircraft through the shared aircraftCreator objects,
 * flags cockpit mode and drops the game camera's near clip plane to 0.1. Disable shows the
 * aircraft again and restores the saved plane.
 */
using UnityEngine;

/// <summary>
/// The clear view hides the whole aircraft: exterior and cockpit meshes, pilot and low cabin.
/// Leaving it shows the exterior again.
/// </summary>
public class CameraClear : AircraftCamera {
	/// <summary>
	/// Stays -1 until enable saves a near plane; disable restores only values of 0 or more.
	/// </summary>
	private float nearBKP = -1f;
	[HideInInspector]
	public Vector3 firstCabineLowScale = Vector3.zero;
	
	public override void init() {
		if (alreadyInited ()) {
			return;
		}
		
		// Saved before any hiding so the zeroed cabin-low scale can be put back later.
		firstCabineLowScale = TGAircraft.aircraft.aircraftCreator.cabineLow.transform.localScale;
		enableAvioesMeshes (true);
	}
	
	private void enableAvioesMeshes(bool enable) {
		// cabine and cabineOpacity are set again below, so they end up equal to enable.
		TGAircraft.aircraft.aircraftCreator.cabine.SetActive (!enable);
		TGAircraft.aircraft.aircraftCreator.cabineOpacity.SetActive (!enable);

		TGHidePilot.hidePilot (!enable);
		TGAircraft.aircraft.aircraftCreator.airplane.SetActive (enable);
		TGAircraft.aircraft.aircraftCreator.opacity.SetActive (enable);
		TGAircraft.aircraft.aircraftCreator.cabine.SetActive (enable);
		TGAircraft.aircraft.aircraftCreator.cabineOpacity.SetActive (enable);
		if (TGAircraft.aircraft.aircraftCreator.heliceCockpit != null)
			TGAircraft.aircraft.aircraftCreator.heliceCockpit.SetActive (enable);
		TGAircraft.aircraft.aircraftCreator.cabineLow.transform.localScale = !enable ? Vector3.zero : firstCabineLowScale;
	}
	
	public override void enable ()
	{
		TGGameCamera.isCameraCockpit = true;
		TGAircraft.aircraft.engineManager.GetComponent<TGPlaneSoundControl>().updateAudios();
		GetComponent<MouseLook> ().centerView ();
		enableAvioesMeshes (false);
		
		TGGameCamera cam = FindObjectOfType<TGGameCamera>();
		if (cam != null) {
			nearBKP = cam.GetComponent<Camera>().nearClipPlane;
			cam.GetComponent<Camera>().nearClipPlane = 0.1f;
		}
	}
	
	public override void disable ()
	{
		TGGameCamera.isCameraCockpit = false;
		enableAvioesMeshes (true);
		
		TGGameCamera cam = FindObjectOfType<TGGameCamera>();
		if (cam != null && nearBKP >= 0f)
			cam.GetComponent<Camera>().nearClipPlane = nearBKP;
		// Set only on leaving this view; enable does not set it.
		TGTurbineManager.forceExecutionNow = true;
	}
}
