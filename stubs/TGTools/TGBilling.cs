// Stand-in for TGTools' billing service: nothing is paid for but what a test's own call buys (Purchase), items come
// from the game's catalogue (TGInApps), and onPurchasedInApp fires only for a test's purchase or call.
using System;
using System.Collections.Generic;

public class TGBilling : UnityEngine.Object
{
    public Action<string> onPurchasedInApp;

    // The bundles a test bought; no run of the game or the host sets them.
    public readonly HashSet<string> purchased = new HashSet<string>();

    public bool IsPurchased(string bundle)
    {
        return purchased.Contains(bundle);
    }

    public void Purchase(string bundle)
    {
        purchased.Add(bundle);
        onPurchasedInApp?.Invoke(bundle);
    }

    public TGInApp GetInApp(string bundle)
    {
        return Array.Find(TGInApps.INAPPS, item => item.bundle == bundle);
    }
}
