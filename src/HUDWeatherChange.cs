using UnityEngine;

/// <summary>
/// Applies the weather time saved under HUDWeaterTime.prefixWeather to the sky, and at its start when
/// one is saved. weatherChange is the live instance.
/// </summary>
public class HUDWeatherChange : MonoBehaviour
{
    public static HUDWeatherChange weatherChange;

    [HideInInspector]
    public float hour;

    void Awake()
    {
        weatherChange = this;
    }

    void Start()
    {
        if (PlayerPrefs.HasKey(HUDWeaterTime.prefixWeather + "HOUR"))
            updateWeather();
    }

    public void updateWeather()
    {
        string prefix = HUDWeaterTime.prefixWeather;
        // 13:42 is saved as hour 1, minute 42, AMPM -1.
        hour = PlayerPrefs.GetInt(prefix + "HOUR") + (PlayerPrefs.GetInt(prefix + "AMPM") < 0 ? 12 : 0)
            + PlayerPrefs.GetInt(prefix + "MINUTE") / 60f;

        if (TOD_Sky.Instance != null)
            TOD_Sky.Instance.Cycle.Hour = hour;
    }
}
