// Stand-in for TGTools' billing service: nothing is paid for, items come from the game's catalogue
// (TGInApps), and onPurchasedInApp fires only when a test invokes it.
using System;

public class TGBilling : UnityEngine.Object
{
    public Action<string> onPurchasedInApp;

    public bool IsPurchased(string bundle)
    {
        return false;
    }

    public TGInApp GetInApp(string bundle)
    {
        return Array.Find(TGInApps.INAPPS, item => item.bundle == bundle);
    }
}
