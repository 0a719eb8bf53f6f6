using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlightMissionNewRoute : MonoBehaviour
{
	public RectTransform parent;
	GameObject canvasGps;
	public ButtonBackScript backButton;
	public GameObject loadingMessage;
	GPSMissionsManager gpsMissionsManager;

	public PilotMessageBox message;

	public bool helicopterSelected;

	public void SwitchToNewRoute ()
	{
		// Creating a new route requires the selected airplane to be purchased.
		if (!backButton.flyNowButton.isAirplanePurchased) {
			message.ShowMessage("Buy this airplane or fly more hours to create a new route.");
			return;
		}

		//if there is no canvas yet, load it async on the background
		if (canvasGps == null) {
			// The coroutine runs on the back button, so it survives this object being disabled. A
			// second click before loading finishes loads nothing more.
			backButton.StartCoroutine(StartLoading(true));
		} else {
			gpsMissionsManager.helicopterSelected = helicopterSelected;

			canvasGps.SetActive(true);
			gpsMissionsManager.CustomRouteVisible = true;
			gpsMissionsManager.selectedMission = null;
			backButton.EnableBack (canvasGps);
			gpsMissionsManager.UpdateRoute ();
			gpsMissionsManager.ShowHideDeleteRouteButton(true);
		}
	}

	public IEnumerator StartLoading (bool custom, FlightMission mission = null)
	{
		loadingMessage.SetActive (true);
		// Yields one frame so the loading message can draw before the blocking instantiate.
		yield return null;
		if (canvasGps != null) yield break; // an earlier click's load came first

		canvasGps = Instantiate (Resources.Load<GameObject> ("CanvasGPS"), parent, false);
		canvasGps.SetActive (true);


		gpsMissionsManager = FindObjectOfType<GPSMissionsManager> ();
		gpsMissionsManager.helicopterSelected = helicopterSelected;

		gpsMissionsManager.Initialize (true);

		RectTransform canvasRect = canvasGps.GetComponent<RectTransform> ();
		canvasRect.localScale = Vector3.one;
		canvasRect.anchoredPosition = Vector2.zero;
		// Placed first among its siblings, so the canvas renders behind the existing menu.
		canvasRect.SetSiblingIndex (0);

		loadingMessage.SetActive (false);

		gpsMissionsManager.selectedMission = mission; 

		if (custom) {
			gpsMissionsManager.CustomRouteVisible = true;
		} else {
			gpsMissionsManager.CustomRouteVisible = false;
			// A preview always needs a mission, so a null mission here would throw.
			gpsMissionsManager.OpenCity(mission.CITY);
		}
		backButton.EnableBack (canvasGps);
		// The delete-route button is shown only for a new custom route, never for a preview.
		gpsMissionsManager.ShowHideDeleteRouteButton(mission == null);
	}

	public void SwitchToPreviewRoute (FlightMission mission)
	{
		//if there is no canvas yet, load it async on the background
		if (canvasGps == null) {
			backButton.StartCoroutine(StartLoading(false, mission));	
		} else {
			gpsMissionsManager.helicopterSelected = helicopterSelected;

			canvasGps.SetActive (true);

			gpsMissionsManager.selectedMission = mission;
			gpsMissionsManager.CustomRouteVisible = false;
			gpsMissionsManager.OpenCity (mission.CITY);
			gpsMissionsManager.UpdateRoute();
			backButton.EnableBack (canvasGps);
			gpsMissionsManager.ShowHideDeleteRouteButton(false);
		}
	}
}
