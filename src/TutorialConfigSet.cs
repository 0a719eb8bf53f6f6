/*
 * Runs the tutorial flight. Initialize writes a fixed aircraft, city, route, runways and livery
 * into the PlayerPrefs mission keys, and this component then walks the player through on-screen
 * steps. Start waits one second, records the aircraft position and enables checks. Twelve seconds
 * later it finds the HUD tab buttons and pause menu and moves TutorialCanvas into the HUD. Every
 * five seconds Update tests the current step and advances. After the last step it reports the
 * mission complete and deletes the mission keys, which OnDestroy also deletes.
 */
using System.Collections;
using UnityEngine;

public class TutorialConfigSet : MonoBehaviour
{
    public string Aircraft = "airbus_380_800";
    public string City = "SaintMartin"; //SaintMartin
    public string From = "TNCM"; //TNCM
    public string To = "TFFG"; //TFFG
    public string FromRunaway = "10";
    public string ToRunaway = "30";
    public string Livery = "EMIRATES";
    public Transform FirstPosObj;

    /// <summary>
    /// Time since the last step check; a check runs once this passes MaxTimeInterval, then it
    /// resets to 0.
    /// </summary>
    private float timeInterval = 0;
    private const float MaxTimeInterval = 5f;
    private float timePlayed = 0;
    private const float MaxTimePlayed = 240f;

    public GameObject TutorialCanvas;

    private bool Started = false;

    /// <summary>
    /// Index of the visible step in TutorialObjs, from 0 to 5; index 6 is the non-mobile
    /// replacement for step 3.
    /// </summary>
    private int TutorialSequence = 0;

    public GameObject[] TutorialObjs;

    /// <summary>
    /// Set in step 3 when aileron or elevator input passes 0.2 in either direction; either one
    /// advances.
    /// </summary>
    private bool ValidateAileron, ValidateElevator;

    private HUDButtonAba[] hudbtns;

    private HUDPause PauseMenu;

    private bool TutorialDone = false;
    private bool MissionCompleted = false;

    /// <summary>
    /// Time counted in step 4; past MaxTimePause the step advances even if the player never pauses.
    /// </summary>
    private float TimePause = 0;
    private const float MaxTimePause = 10;

    void Awake()
    {
        // Cleared again in OnDestroy, so it stays true while this component exists.
        TGGameManager.isTutorial = true;
        TGTools.Ads.HideBanner();
    }

    /// <summary>
    /// Fills the mission keys that Update and OnDestroy delete, with the prefab path built as
    /// "Aircraft/" plus Aircraft. It also zeroes the mission progress values and saves them.
    /// </summary>
    public void Initialize()
    {
        //load tutorial airplane and mission
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/" + Aircraft);
        PlayerPrefs.SetString("SELECTED_MISSION_CITY", City);
        PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", From);
        PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", To);
        PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", FromRunaway);
        PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", ToRunaway);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE", Livery);
        PlayerPrefs.SetInt("LAST_FSMISSION_SELECTED", 0);
        PlayerPrefs.SetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION", 0);
        PlayerPrefs.SetInt("FSMissionsDone", 0);
        PlayerPrefs.Save();

        
    }

    /// <summary>
    /// Hides the current step and shows the next one. When the non-mobile replacement at index 6 is
    /// showing, that object is the one hidden.
    /// </summary>
    private void UpdateTutorial()
    {
        //if not a touch device, use the alternative tutorial step
        if (TGTools.isMobilePlatform() == false && TutorialObjs[6].activeInHierarchy)
        {
            TutorialObjs[6].SetActive(false);
        }
        else
        {
            TutorialObjs[TutorialSequence].SetActive(false);
        }

        TutorialSequence++;

        // For example, on a non-mobile platform, going from step 2 to 3 shows TutorialObjs[6]
        // rather than TutorialObjs[3].
        if (TutorialSequence == 3 && TGTools.isMobilePlatform() == false)
            TutorialObjs[6].SetActive(true);
        else
            TutorialObjs[TutorialSequence].SetActive(true);
    }

    /// <summary>
    /// Steps advance on: engine power above 1000; any HUD tab button pressed, which is impossible
    /// until hudbtns is found; speed above 80; stick input; a pause or timeout; then the end
    /// sequence.
    /// </summary>
    private void CheckTutorial()
    {
        switch (TutorialSequence)
        {
            case 0:
                if (TGAircraft.aircraft.EnginePower > 1000)
                    UpdateTutorial();
                break;
            case 1:
                if (hudbtns != null)
                {
                    for (int i = 0; i < hudbtns.Length; i++)
                    {
                        if (hudbtns[i].isButtonPressed)
                        {
                            UpdateTutorial();
                            break;
                        }
                    }
                }
                    break;
            case 2:
                if (TGAircraft.aircraft.speed > 80)
                    UpdateTutorial();
                break;
            case 3:
                if (TGAircraftFacade.getAileronInput() > 0.2f || TGAircraftFacade.getAileronInput() < -0.2f)
                    ValidateAileron = true;
                if (TGAircraftFacade.getElevatorInput() > 0.2f || TGAircraftFacade.getElevatorInput() < -0.2f)
                    ValidateElevator = true;
                if (ValidateAileron || ValidateElevator)
                    UpdateTutorial();
                break;
            case 4:
                // Runs once per check, about every five seconds, so each check adds only one
                // frame's deltaTime, roughly 0.017 at 60 fps.
                TimePause += Time.deltaTime;

                if (TimePause > MaxTimePause)
                    UpdateTutorial();
                else if(PauseMenu.Firstpaused)
                    UpdateTutorial();
                break;
            case 5:
                // EndTutorial sets TutorialDone after three seconds, before the next check five
                // seconds later, so normally only one coroutine starts.
                StartCoroutine(EndTutorial());
                break;
        }

        
    }

    private IEnumerator EndTutorial()
    {
        // Leaves the final step message up for three seconds before hiding it.
        yield return new WaitForSeconds(3);
        TutorialObjs[TutorialSequence].SetActive(false);
        TutorialDone = true;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        //wait for TGAircraftFacade.hudControls's instantiation
        yield return new WaitForSeconds(1.0f);

        FirstPosObj.position = TGAircraft.aircraftTransform.position;

        // Lets Update begin counting and checking.
        Started = true;

        yield return new WaitForSeconds(12);

        // Found 13 seconds in. Step 4, which reads PauseMenu, can come no sooner than the fourth
        // check, about 21 seconds in.
        HUDAbasController hudAbas = FindObjectOfType<HUDAbasController>();
        hudbtns = hudAbas.GetComponentsInChildren<HUDButtonAba>();


        HUDMenu hudMenu = FindObjectOfType<HUDMenu>();
        PauseMenu = hudMenu.pauseMenu;

        // Re-parented under the HUD's first child, keeping world position. Scale, size and
        // position are then reset relative to that parent.
        TutorialCanvas.transform.SetParent(TGAircraftFacade.hudControls.transform.GetChild(0), true);
        TutorialCanvas.transform.localScale = Vector3.one;
        TutorialCanvas.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        TutorialCanvas.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        // Re-parenting makes the canvas the last child; moving it back three places lets the three
        // siblings after it draw on top.
        TutorialCanvas.transform.SetSiblingIndex(TutorialCanvas.transform.GetSiblingIndex() - 3);

        TutorialCanvas.SetActive(true);
    }

    void Update()
    {
        // Once the mission is reported complete, Update does nothing more.
        if (!Started || MissionCompleted)
            return;

        timeInterval += Time.deltaTime;
        timePlayed += Time.deltaTime;

        if (timeInterval > MaxTimeInterval)
        {
            // True once EndTutorial finishes; the next check clears the mission keys and reports
            // success to the HUD.
            if (TutorialDone)
            {
                PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_PREFAB");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_CITY");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_FROM_ICAO");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_TO_ICAO");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_FROM_RUNWAY_NUMBER");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_TO_RUNWAY_NUMBER");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE");

                TGAircraftFacade.hudControls.setMissionStatus(true, false);
                MissionCompleted = true;
            }

            if (!TutorialDone)
                CheckTutorial();

            timeInterval = 0;
        }
    }

    void OnDestroy()
    {
        // Also runs when the tutorial is left before completion, so the mission keys never outlive
        // this component.
        TGGameManager.isTutorial = false;
        PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_PREFAB");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_CITY");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_FROM_ICAO");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_TO_ICAO");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_FROM_RUNWAY_NUMBER");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_TO_RUNWAY_NUMBER");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE");
    }
}
