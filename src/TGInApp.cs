/// <summary>
/// One in-app item of the catalogue.
/// </summary>
[System.Serializable]
public class TGInApp
{
    public string bundle;
    public string title;
    public TGInAppsCustomData customData;
}
