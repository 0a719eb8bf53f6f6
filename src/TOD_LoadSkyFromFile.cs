using UnityEngine;

/// <summary>
/// Loads and applies sky configuration from a text file.
/// </summary>
public class TOD_LoadSkyFromFile : MonoBehaviour
{
    /// <summary>
    /// The sky object that will be used. If no object is specified, the default instance will be used.
    /// </summary>
    public TOD_Sky sky;

    /// <summary>
    /// Text file containing the sky configuration.
    /// </summary>
    public TextAsset textAsset;

    // Use this for initialization
    protected void Start()
    {
        // Falls back to the shared TOD_Sky instance when no sky is assigned. With no text asset,
        // the sky is left as it is.
        if (!sky)
        {
            sky = TOD_Sky.Instance;
        }

        if (textAsset)
        {
            sky.LoadParameters(textAsset.text);
        }
    }
}
