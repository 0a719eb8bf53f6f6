/*
 * Cockpit view. enable shows the cabin models, hides the exterior, zeroes the cabin-low scale,
 * flags cockpit mode for the camera and facade, recenters mouse look and drops the game camera's
 * near plane to 0.1. disable reverses these and restores the saved plane.
 */
using UnityEngine;

public class CameraCockpit : AircraftCamera {
	private float nearBKP = -1f;
	
	[HideInInspector]
	public Vector3 firstCabineLowScale = Vector3.zero;
	
	public override void init() {
		if (alreadyInited ()) {
			return;
		}
		
		// Captured on the first call only, before the exterior is shown.
		firstCabineLowScale = TGAircraft.aircraft.aircraftCreator.cabineLow.transform.localScale;
		enableAvioesMeshes (true);
	}
	
	private void enableAvioesMeshes(bool enable) {
		TGAircraft.aircraft.aircraftCreator.cabine.SetActive (!enable);
		TGAircraft.aircraft.aircraftCreator.cabineOpacity.SetActive (!enable);
		
		//if the aircraft is not a complete one, show only the opacity model.
		if (!TGAircraft.aircraft.aircraftCreator.hasCabineHighModel
		    && (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Cessna 
		    ||  TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.WW2 
		    ||  TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Helicopter
		    ||  TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Fighter)) {
			TGAircraft.aircraft.aircraftCreator.opacity.SetActive (true);
			TGAircraft.aircraft.aircraftCreator.airplane.SetActive (true);
			TGHidePilot.hidePilot (!enable);
		} else {
			TGAircraft.aircraft.aircraftCreator.airplane.SetActive (enable);
			TGAircraft.aircraft.aircraftCreator.opacity.SetActive (enable);
		}
		// True while this view is active, since enable passes false.
		TGAircraftFacade.isCockpitCamera = !enable;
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
			// disable restores this only if it was saved, since nearBKP starts at -1.
			cam.GetComponent<Camera>().nearClipPlane = 0.1f;
		}
		
		// Set on both entering and leaving this view.
		TGTurbineManager.forceExecutionNow = true;
	}
	
	public override void disable ()
	{
		TGGameCamera.isCameraCockpit = false;
		enableAvioesMeshes (true);
		
		TGGameCamera cam = FindObjectOfType<TGGameCamera>();
		if (cam != null && nearBKP >= 0f)
			cam.GetComponent<Camera>().nearClipPlane = nearBKP;

		TGTurbineManager.forceExecutionNow = true;
	}
}
