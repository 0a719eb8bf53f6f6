/*
 * Drives one row of the mission list. When its toggle turns on, the row records the mission in
 * player preferences and sets the in-game clock from the flight hour. It then picks which of the
 * unlock, buy and hours-to-unlock controls show and scrolls the list to itself. Resizing runs as a
 * coroutine kept in expand, which each toggle stops before starting another. A purchase event can
 * mark the row unlocked and, for the last selected row, replay Toggled(true) to refresh its
 * controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class FlightMissionButton : MonoBehaviour {

	public FlightMission myMission;
	public TextMeshProUGUI FLIGHT_NUMBER;
	public TextMeshProUGUI FROM_NAME;
	public TextMeshProUGUI TO_NAME;
	public TextMeshProUGUI CITY_NAME;
	public int MISSION_INDEX;
	public TextMeshProUGUI CASH_REWARD;
	public TextMeshProUGUI TIME_REWARD;

	public LayoutElement layoutElement;
	public Toggle toggleButton;
	public GameObject expandedInfoObject;
	public Image cityImage;
	public GameObject selected;
	public CanvasGroup myCanvasGroup;
	public GameObject lockedImage;
	public GameObject playImage;
	public GameObject unlockMisionsButton;
	public TGMenuBuyButton buyButton;
	public GameObject imageHoursToUnlock;


    public bool unlocked;
	public FlyNowPressed flyNowButton;
	public Image backgroundImage;
	public RawImage playerAvatar;

    RectTransform myRectTransform;
    Coroutine expand;

	// Use this for initialization
	void Start () {
		// A row that starts unselected fades in from transparent with its details hidden; a row
		// that starts on runs the selection path at once.
		if (!toggleButton.isOn) {
			myCanvasGroup.alpha = 0;
			StartCoroutine (Show (transform.parent.childCount));
			expandedInfoObject.SetActive (false);
		}
		else Toggled (true);
		TGTools.Billing.onPurchasedInApp += Billing_onPurchasedInApp;

	}

	void Billing_onPurchasedInApp (string bundle)
	{if (bundle == "unlockmissions") {
			unlocked = true;
		}

		// Replaying the selection re-runs the lock branches, so a new purchase changes which
		// buttons are visible.
		if (flyNowButton != null && flyNowButton.lastMissionSelected != null && flyNowButton.lastMissionSelected == this) {
			Toggled (true);
		}

	}

	/// <summary>
	/// Alpha rises by 0.05 each frame, about twenty frames from 0 to 1, and is then clamped to
	/// exactly 1.
	/// </summary>
	public IEnumerator Show (float delay) {
		do {
			myCanvasGroup.alpha += 0.05f;
			yield return new WaitForEndOfFrame ();
		} while (myCanvasGroup.alpha < 1);
		myCanvasGroup.alpha = 1;
	}

	public void Toggled(bool toggle) {

		if (toggle) {
			flyNowButton.lastMissionSelected = this;
			// Purchase state comes from the family last chosen in the scroll manager, not from
			// this mission's bundle.
			flyNowButton.isAirplanePurchased = TGTools.Billing.IsPurchased(FindObjectOfType<FlightMissionScrollManager>().lastFamilySelected);
			PlayerPrefs.SetString("SELECTED_MISSION_BUNDLE", myMission.BUNDLE);
			PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_NUMBER", myMission.FLIGHT_NUMBER);
			PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_HOUR", myMission.FLIGHT_HOUR);
			PlayerPrefs.SetString("SELECTED_MISSION_CITY", myMission.CITY);
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_NAME", myMission.FROM_NAME);
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", myMission.FROM_ICAO);
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", myMission.FROM_RUNWAY_NUMBER);
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_OBJECT", myMission.FROM_RUNWAY_OBJECT);
			PlayerPrefs.SetString("SELECTED_MISSION_TO_NAME", myMission.TO_NAME);
			PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", myMission.TO_ICAO);
			PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", myMission.TO_RUNWAY_NUMBER);
			PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_OBJECT", myMission.TO_RUNWAY_OBJECT);
			PlayerPrefs.SetString("SELECTED_MISSION_CASH_REWARD", myMission.CASH_REWARD);
			PlayerPrefs.SetString("SELECTED_MISSION_TIME_REWARD", myMission.TIME_REWARD);
			PlayerPrefs.SetString("SELECTED_MISSION_ROUTE", myMission.routestring);

			HUDClickSound.playClickSound();

			expandedInfoObject.SetActive(true);

			if (HUDWeatherChange.weatherChange != null) {
				// Converts FLIGHT_HOUR to a 12-hour value plus a flag that is -1 above 12 and 1
				// otherwise. 13:42 gives hour 1, minute 42, flag -1, and 12:30 keeps hour 12 with
				// flag 1. Both parts must parse as integers.
				string[] flightHourSplit = myMission.FLIGHT_HOUR.Split(':');
				int hour = Int32.Parse(flightHourSplit[0]);
				int minute = Int32.Parse(flightHourSplit[1]);
				int ampm = (hour > 12 ? -1 : 1);
				hour = (hour > 12 ? hour - 12: hour);

				PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "HOUR", hour);
				PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "MINUTE", minute);
				PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "AMPM", ampm);

				HUDWeatherChange.weatherChange.updateWeather();
			}

			// Short-distance bundles count as reduced. A bundle with no in-app entry or no custom
			// data counts as not reduced.
			bool reducedDistance = false;
			if (TGTools.Billing.GetInApp(myMission.BUNDLE) != null && TGTools.Billing.GetInApp(myMission.BUNDLE).customData != null) {
				reducedDistance = TGTools.Billing.GetInApp(myMission.BUNDLE).customData.maxdistance == TGInAppsCustomData.MaxDistanceEnum.short_distance;
			}

			// The locked path is taken when the bundle is unpurchased and is not the custom bundle
			// of its distance class: customplayermission for normal, customplayermissionhelicopter
			// for reduced.
			if (((!reducedDistance && myMission.BUNDLE != "customplayermission")
			|| (reducedDistance && myMission.BUNDLE != "customplayermissionhelicopter"))
			&& !TGTools.Billing.IsPurchased(myMission.BUNDLE)) {
					// These three bundles show the hours text of the first promo item whose name
					// starts with the bundle; other locked bundles show the buy button.
					if (myMission.BUNDLE == "baron"
					|| myMission.BUNDLE == "embrear170"
					|| myMission.BUNDLE == "leerjet"
					) {

						unlockMisionsButton.SetActive(false);
						buyButton.gameObject.SetActive(false);

						imageHoursToUnlock.SetActive(true);

						PromoItemsBehaviour[] promoUnityObjects = FindObjectOfType<FlightMissionScrollManager>().promoItems;
						for (int i = 0; i < promoUnityObjects.Length; i++)
						{
							if (promoUnityObjects[i].name.StartsWith(myMission.BUNDLE)) {
								string promoText = promoUnityObjects[i].GetHoursText();
                                imageHoursToUnlock.GetComponentInChildren<TextMeshProUGUI>().text = promoText;
								break;
							}
						}

					} else {

						unlockMisionsButton.SetActive(false);
						buyButton.gameObject.SetActive(true);
						imageHoursToUnlock.SetActive(false);

					}

			} else {
					if (unlocked) {
						unlockMisionsButton.SetActive(false);

						GameObject fs = FindObjectOfType<ButtonBackScript>().objectToDisableOnBackClick;
						// While the flight-school canvas is the back target, selection goes to its
						// previous-missions button instead of the buy button.
						if (fs != null && fs.name == "FSCanvas(Clone)") {
                            FindObjectOfType<FlightSchoolReader>().PreviousMissionsSelected.SelectButtonFunction(true);
                        } else {
							buyButton.gameObject.SetActive(true);
							TGGameManager.selectedMission = myMission;
                        }

                        imageHoursToUnlock.SetActive(false);
					} else {
						imageHoursToUnlock.SetActive(false);

						if (!TGTools.Billing.IsPurchased("unlockmissions")) {
							unlockMisionsButton.SetActive(true);
							buyButton.gameObject.SetActive(false);
						} else {
							unlockMisionsButton.SetActive(false);
							buyButton.gameObject.SetActive(true);
						}
					}
			}
			ScrollToSelected();

			FindObjectOfType<ButtonBackScript>().mainMenuSelectedMission = this;
		}

		selected.SetActive (toggle);

		FLIGHT_NUMBER.CrossFadeAlpha (toggle ? 1 : 0, 0.1f, true);
		FROM_NAME.CrossFadeAlpha (toggle ? 1 : 0, 0.1f, true);
		TO_NAME.CrossFadeAlpha (toggle ? 1 : 0, 0.1f, true);
		playImage.gameObject.SetActive (false);

		// Coroutines cannot start on an inactive object, so resizing is skipped then; a running
		// resize is stopped first so two never change preferredHeight together.
		if (gameObject.activeInHierarchy) { if (expand != null) StopCoroutine (expand); expand = StartCoroutine (ProcessExpand (toggle)); }
	}

	public void ScrollToSelected () {
        if (myRectTransform == null) myRectTransform = GetComponent<RectTransform>();

		RectTransform scroll = myRectTransform.parent.GetComponent<RectTransform> ();

		Vector2 pos = scroll.anchoredPosition;
		// The row's sibling index times 205.5: the row at index 3 moves the content to y = 616.5.
		pos.y = myRectTransform.GetSiblingIndex () * 205.5f;

		scroll.anchoredPosition = pos;
	}

	public IEnumerator ProcessExpand (bool toggle) {

		float expandedHeight = 447.1f;
		// (447.1 - 201) / 6 ≈ 41.02 per frame, so a full expand or collapse takes about six frames
		// before snapping to the exact height.
		float space = (expandedHeight - 201) / 6;

		if (toggle) {
			if (unlocked) playImage.gameObject.SetActive (true);
			while (layoutElement.preferredHeight < expandedHeight) {
				layoutElement.preferredHeight += space;
				yield return new WaitForEndOfFrame ();
			}
			layoutElement.preferredHeight = expandedHeight;
		} else {
			while (layoutElement.preferredHeight > 201) {
				layoutElement.preferredHeight -= space;
				yield return new WaitForEndOfFrame ();
			}
			layoutElement.preferredHeight = 201;

			// Details hide only after the collapse ends, so they stay visible while the row
			// shrinks.
			expandedInfoObject.SetActive (false);
			playImage.gameObject.SetActive (false);
		}

		if (toggle) ScrollToSelected ();

		yield return null;
	}

	public void PreviewRoute () {
		FindObjectOfType<FlightMissionNewRoute>().SwitchToPreviewRoute(myMission);
	}
}
