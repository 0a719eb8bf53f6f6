// Stand-in for the TGTools platform services plugin (billing, ads, social sign-in, gameplay
// recording, scene loading) that the game reaches through the static facade TGTools.
public static class TGTools
{
    public static readonly TGAds Ads = new TGAds();
    public static readonly TGBilling Billing = new TGBilling();
    public static readonly TGSocial Social = new TGSocial();
    public static readonly TGRecGamePlay RecordGameplay = new TGRecGamePlay();

    public static bool isMobilePlatform()
    {
        return UnityEngine.Application.isMobilePlatform;
    }

    public static void LoadScene(string sceneName)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }
}
