using System;
using UnityEngine;

/// <summary>
/// The aircraft type strip: tells listeners when it is shown or hidden.
/// </summary>
public class AirplanesTypesScrollManager : MonoBehaviour
{
    public static Action<bool> AirplaneTypesScrollVisible;

    void OnEnable()
    {
        if (AirplaneTypesScrollVisible != null)
            AirplaneTypesScrollVisible(true);
    }

    void OnDisable()
    {
        if (AirplaneTypesScrollVisible != null)
            AirplaneTypesScrollVisible(false);
    }
}
