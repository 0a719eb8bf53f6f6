using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fly-now button: holds the mission button last selected and whether the aircraft family shown is owned; a click
/// flies the selected mission, once it is unlocked.
/// </summary>
public class FlyNowPressed : MonoBehaviour
{
    public bool isAirplanePurchased;

    [HideInInspector]
    public FlightMissionButton lastMissionSelected;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(FlyNow);
    }

    // The mission's prefs are written by its button when it was selected; the flight scene reads them.
    public void FlyNow()
    {
        if (lastMissionSelected == null || !lastMissionSelected.unlocked)
            return;
        TGGameManager.selectedMission = lastMissionSelected.myMission;
        TGTools.LoadScene("GameScene");
    }
}
