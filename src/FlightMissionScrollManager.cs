/*
 * Builds the scrollable list of flight missions for the selected aircraft family and picks which
 * button starts selected. Menu-item and aircraft-type events arrive through static subscriptions
 * made in Start. A family selection clears the content and creates one toggle button per matching
 * mission, including the player's custom route for the matching vehicle kind. Unlock state comes
 * from PlayerPrefs keys MISSION_UNLOCKED_<bundle>_<flight> plus purchase checks, and drives the
 * lock icon and the selection. Setting useLastSelectedMissionToggle before a rebuild restores the
 * mission saved under SELECTED_MISSION_FLIGHT_NUMBER instead of the progress frontier.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlightMissionScrollManager : MonoBehaviour {
    public Transform content;
    public FlightMissionManager missionManager;
    public GameObject missionButtonPrefab;
    public Sprite[] missionCities;
    public ToggleGroup tgroup;
    public RectTransform myRectTransform;
    [HideInInspector]
    public string lastFamilySelected;
    public GameObject unlockMisionsButton;
    public TGMenuBuyButton buyButton;
    public GameObject imageHoursToUnlock;
    public PromoItemsBehaviour[] promoItems;
    public Sprite customRouteSprite;

    [HideInInspector]
    public bool useLastSelectedMissionToggle;

    public FlyNowPressed flyNowButton;

    public const string PlayerCustomAirplaneMissionBundle = "customplayermission";
    public const string PlayerCustomHelicopterMissionBundle = "customplayermissionhelicopter";

    private void Start() {
        useLastSelectedMissionToggle = false;

        // First run only: flight 1 of every in-app bundle is seeded as unlocked, and
        // MISSIONS_SAVE_GAME stops this from repeating.
        if (!PlayerPrefs.HasKey("MISSIONS_SAVE_GAME")) {
            PlayerPrefs.SetInt("MISSIONS_SAVE_GAME", 1);
            foreach (var inapp in TGInApps.INAPPS) {
                PlayerPrefs.SetInt("MISSION_UNLOCKED_" + inapp.bundle + "_1", 1);
            }
            PlayerPrefs.Save();
        }

        // Both events are static, so OnDestroy must remove these handlers or they would keep
        // calling into a destroyed object.
        TGMenuItemButton.onMenuItemSelected += OnMenuItemSelected;
        AirplanesTypesScrollManager.AirplaneTypesScrollVisible += AirplaneTypesScrollVisible;
    }

    private void OnDestroy() {
        TGMenuItemButton.onMenuItemSelected -= OnMenuItemSelected;
        AirplanesTypesScrollManager.AirplaneTypesScrollVisible -= AirplaneTypesScrollVisible;
    }

    private void AirplaneTypesScrollVisible(bool visible) {
        // Raises the list's bottom edge to 312 while the aircraft-type strip is visible, otherwise
        // 178.
        myRectTransform.offsetMin = new Vector2(myRectTransform.offsetMin.x, visible ? 312 : 178);
    }

    private void OnMenuItemSelected(string bundle) {
        // Re-selecting the shown family skips the rebuild; ReloadAllMissionsOnScreen goes through
        // StartUpdateScrollItems to force one.
        if (bundle == lastFamilySelected)
            return;

        StartUpdateScrollItems(bundle);
    }

    public void ReloadAllMissionsOnScreen() {
        StartUpdateScrollItems(lastFamilySelected);
    }

    public void StartUpdateScrollItems(string bundle) {

        // With no family chosen yet the list and lastFamilySelected stay as they are.
        if (bundle == null)
            return;

        lastFamilySelected = bundle;

        // Old buttons go first, and DestroyImmediate removes them in this frame, so the new
        // buttons are the only children of content.
        ClearContents();
        UpdateContents(bundle);
    }


    private void UpdateContents(string bundle) {
        FlightMissionButton buttonToSelect = null;

        // True means the first qualifying button is taken as a fallback selection; a restore turns
        // that fallback off.
        bool setActive = !useLastSelectedMissionToggle;

        bool playerMissionIsHelicopter = false;
        // Helicopter is decided by the bundle's in-app custom data; a missing in-app or missing
        // data counts as airplane.
        if (TGTools.Billing.GetInApp(bundle) != null && TGTools.Billing.GetInApp(bundle).customData != null) {
            playerMissionIsHelicopter = TGTools.Billing.GetInApp(bundle).customData.maxdistance == TGInAppsCustomData.MaxDistanceEnum.Helicopter;
        }

        foreach (var mission in missionManager.missions) {
            // Bundle names match ignoring case and surrounding spaces, so the player's custom
            // missions for the matching vehicle kind are added to every family's list.
            if (mission.BUNDLE.ToLower().Trim().Equals(bundle.ToLower().Trim()) || // mission bundle
                (!playerMissionIsHelicopter && mission.BUNDLE.ToLower().Trim().Equals(PlayerCustomAirplaneMissionBundle)) || // airplane player mission
                (playerMissionIsHelicopter && mission.BUNDLE.ToLower().Trim().Equals(PlayerCustomHelicopterMissionBundle))) {  // helicopter player mission

                FlightMissionButton button = Instantiate<GameObject>(missionButtonPrefab, content).GetComponent<FlightMissionButton>();
                button.name = "mission_" + mission.BUNDLE + "_" + mission.FLIGHT_NUMBER;
                button.transform.localScale = Vector3.one;
                button.CITY_NAME.text = mission.CITY;
                button.FROM_NAME.text = mission.FROM_ICAO + " " + mission.FROM_RUNWAY_NUMBER + " - " + mission.FROM_NAME;
                button.MISSION_INDEX = mission.MISSION_INDEX;
                button.TO_NAME.text = mission.TO_ICAO + " " + mission.TO_RUNWAY_NUMBER + " - " + mission.TO_NAME;
                button.myMission = mission;
                button.unlockMisionsButton = unlockMisionsButton;
                button.buyButton = buyButton;
                button.imageHoursToUnlock = imageHoursToUnlock;
                button.CASH_REWARD.text = mission.CASH_REWARD;
                button.TIME_REWARD.text = mission.TIME_REWARD;
                button.flyNowButton = flyNowButton;

                if (mission.MISSION_TYPE == FlightMission.MissionTypes.Custom) {
                    button.backgroundImage.sprite = customRouteSprite;
                    // Single-character numbers are padded: "7" shows as "ROUTE 07", while "12" is
                    // shown unchanged.
                    if (mission.FLIGHT_NUMBER.Length == 1) {
                        button.FLIGHT_NUMBER.text = "ROUTE " + ("0" + mission.FLIGHT_NUMBER);
                    } else {
                        button.FLIGHT_NUMBER.text = "ROUTE " + (mission.FLIGHT_NUMBER);
                    }

                    button.FLIGHT_NUMBER.color = new Color32(13, 220, 21, 255);
                } else {
                    if (mission.FLIGHT_NUMBER.Length == 1) {
                        button.FLIGHT_NUMBER.text = "FLIGHT " + ("0" + mission.FLIGHT_NUMBER);
                    } else {
                        button.FLIGHT_NUMBER.text = "FLIGHT " + (mission.FLIGHT_NUMBER);
                    }
                }

                // Every sprite whose name ends with the city name is assigned, so the last match
                // in the array wins; no match keeps the prefab's sprite.
                foreach (Sprite s in missionCities) {
                    if (s.name.ToLower().Trim().EndsWith(mission.CITY.ToLower().Trim())) {
                        button.cityImage.sprite = s;
                    }
                }


                Toggle toggle = button.GetComponent<Toggle>();
                toggle.group = tgroup;

                // GetInt returns 0 for a missing key, so a mission with no saved entry counts as
                // locked.
                int unlocked = PlayerPrefs.GetInt("MISSION_UNLOCKED_" + mission.BUNDLE + "_" + mission.FLIGHT_NUMBER);

                if (mission.MISSION_TYPE == FlightMission.MissionTypes.Default && mission.FLIGHT_NUMBER == "01" && TGTools.Billing.IsPurchased(mission.BUNDLE))
                    unlocked = 1;

                // The next key uses the parsed number without padding, so "07" reads
                // MISSION_UNLOCKED_<bundle>_8; a non-numeric flight number makes int.Parse throw.
                int nextUnlocked = PlayerPrefs.GetInt("MISSION_UNLOCKED_" + mission.BUNDLE + "_" + ((int.Parse(mission.FLIGHT_NUMBER) + 1)));

                // Setting nextUnlocked too means the frontier test below never matches, so the
                // selection goes to the first button or to the saved mission.
                if (TGTools.Billing.IsPurchased("unlockmissions")) {
                    unlocked = 1;
                    nextUnlocked = 1;
                }

                if (mission.MISSION_TYPE == FlightMission.MissionTypes.Default) {
                    // Example without restore, flights 01 and 02 unlocked and 03 locked: 01 is
                    // taken by the fallback, 02 is the frontier and ends selected, 03 shows the
                    // lock.
                    button.unlocked = unlocked == 1 ? true : false;

                    // Without a restore, the selection ends on the last unlocked mission whose
                    // next flight is still locked; with one, on that mission only if it is the saved one.
                    if ((unlocked == 1 && nextUnlocked == 0) || setActive) {
                        if (!useLastSelectedMissionToggle || button.myMission.FLIGHT_NUMBER == PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER"))
                            buttonToSelect = button;

                        button.lockedImage.gameObject.SetActive(false);
                        button.playImage.gameObject.SetActive(false);
                        setActive = false;

                    } else if (unlocked == 0) {
                        button.lockedImage.gameObject.SetActive(true);
                        button.playImage.gameObject.SetActive(false);
                    } else if (unlocked == 2) {
                        button.lockedImage.gameObject.SetActive(false);
                        button.playImage.gameObject.SetActive(false);
                    } else {
                        // Reached by unlocked missions that are not the frontier, where the saved
                        // selection is restored too.
                        if (button.myMission.FLIGHT_NUMBER == PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER")) {
                            buttonToSelect = button;
                        }
                    }
                } else { // For PLayer missions
                    // Player missions are always playable and show the signed-in user's avatar.
                    button.unlocked = true;
                    button.lockedImage.gameObject.SetActive(false);
                    button.playImage.gameObject.SetActive(false);
                    button.playerAvatar.gameObject.SetActive(true);
                    button.playerAvatar.texture = TGTools.Social.GetUserAvatar();
                    // Buttons are built in mission order and each match overwrites buttonToSelect,
                    // so the last qualifying button is the one turned on.
                    if (useLastSelectedMissionToggle || setActive) {
                        if (button.myMission.FLIGHT_NUMBER == PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER") || setActive) {
                            buttonToSelect = button;
                        }
                        setActive = false;
                    }
                }

                // Writes the shown unlock state back onto the shared mission object.
                mission.UNLOCKED = button.unlocked;
            }
        }
        // The restore request applies to this rebuild only.
        useLastSelectedMissionToggle = false;
        if (buttonToSelect != null) {
            buttonToSelect.GetComponent<Toggle>().isOn = true;
            buttonToSelect.ScrollToSelected();
        }

    }

    private void ClearContents() {
        // Walks backwards because destroying a child shifts the indices of those after it.
        for (int i = content.childCount - 1; i > -1; i--) {
            DestroyImmediate(content.GetChild(i).gameObject);
        }
    }
}
