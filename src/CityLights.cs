/*
 * Holds a city-lights material, two HDR light colours and a spacing value; it runs in edit mode
 * but has no behaviour of its own.
 */
using UnityEngine;
using System.Xml.Serialization;


[ExecuteInEditMode]
public class CityLights : MonoBehaviour
{
    public Material omnidirectionalCityLightsMat;
    [ColorUsage(true, true, 0.0f, 8.0f, 0.125f, 3.0f)]
    public Color amberColor;
    [ColorUsage(true, true, 0.0f, 8.0f, 0.125f, 3.0f)]
    public Color whiteColor;

    public float spacing = 30f;
}
