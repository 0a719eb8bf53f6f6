using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's back button: remembers the screen opened over the menu and closes it again, then
/// rebuilds the mission list so routes saved on that screen show up, the player's mission still selected.
/// </summary>
public class ButtonBackScript : MonoBehaviour
{
    public FlightMissionManager flightMissionManager;
    public FlightMissionScrollManager flightMissionScrollManager;
    public FlyNowPressed flyNowButton;

    [HideInInspector]
    public FlightMissionButton mainMenuSelectedMission;
    [HideInInspector]
    public GameObject objectToDisableOnBackClick;

    void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
            button.onClick.AddListener(Back);
    }

    public void EnableBack(GameObject toEnable)
    {
        objectToDisableOnBackClick = toEnable;
        toEnable.SetActive(true);
    }

    public void Back()
    {
        if (objectToDisableOnBackClick != null)
            objectToDisableOnBackClick.SetActive(false);
        objectToDisableOnBackClick = null;

        if (flightMissionScrollManager == null)
            return;
        // The player's mission stays selected, unless a route saved on the closed screen asked for its own.
        bool routeSaved = flightMissionScrollManager.useLastSelectedMissionToggle;
        FlightMission kept = mainMenuSelectedMission != null ? mainMenuSelectedMission.myMission : null;
        flightMissionScrollManager.ReloadAllMissionsOnScreen();
        foreach (FlightMissionButton row in flightMissionScrollManager.content.GetComponentsInChildren<FlightMissionButton>())
            if (!routeSaved && row.myMission == kept)
                row.toggleButton.isOn = true;
    }
}
