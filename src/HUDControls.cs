using UnityEngine;

/// <summary>
/// The flight HUD: shows how the mission ended and keeps airportPoint on the destination airport.
/// </summary>
public class HUDControls : MonoBehaviour
{
    public GameObject airportPoint;
    public GameObject missionCompletePanel;
    public GameObject missionFailedPanel;

    [HideInInspector]
    public bool missionStatusSet;
    [HideInInspector]
    public bool missionCompleted;

    private void Awake()
    {
        TGAircraftFacade.hudControls = this;
    }

    private void Update()
    {
        if (airportPoint != null && TGGameManager.Instance != null)
            airportPoint.transform.position = TGGameManager.toAirport;
    }

    /// <summary>
    /// Records the outcome and shows its panel; quiet records it without showing anything.
    /// </summary>
    public void setMissionStatus(bool completed, bool quiet)
    {
        missionStatusSet = true;
        missionCompleted = completed;
        if (quiet)
            return;
        if (missionCompletePanel != null)
            missionCompletePanel.SetActive(completed);
        if (missionFailedPanel != null)
            missionFailedPanel.SetActive(!completed);
    }
}
