using UnityEngine;

/// <summary>
/// The weather time panel. prefixWeather starts the PlayerPrefs keys of the chosen time
/// (HOUR 0-12, MINUTE, AMPM -1 for afternoon).
/// </summary>
public class HUDWeaterTime : MonoBehaviour
{
    public static string prefixWeather = "WEATHER_TIME_";
}
