// Stand-in for TGTools' ads service: there are no ads.
public class TGAds
{
    public void HideBanner()
    {
    }
}
