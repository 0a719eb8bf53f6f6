using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's back button: remembers the screen opened over the menu and closes it again, then
/// rebuilds the mission list so routes saved on that screen show up.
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

        if (flightMissionScrollManager != null)
            flightMissionScrollManager.ReloadAllMissionsOnScreen();
    }
}
