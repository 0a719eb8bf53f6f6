/*
 * Shows an unlock message for airplane-family purchases while this component is enabled. A
 * purchased bundle id produces a message only when it is in AirplaneFamily and also matches an
 * entry in TGInApps.INAPPS; the message is that entry's title in txt, followed by MessageScreen
 * being activated. The handler is added in OnEnable and removed in OnDisable, where removal is
 * skipped if TGTools.Billing is null.
 */
using TMPro;
using UnityEngine;

public class AirplaneBoughtCallBack : MonoBehaviour
{
    public TextMeshProUGUI txt;
    public GameObject MessageScreen;

    /// <summary>
    /// Bundle ids treated as airplane families; a purchase of any other id leaves the screen
    /// unchanged.
    /// </summary>
    string[] AirplaneFamily = { "cezna172", "leerjet",
                            "arbus320",
                            "arbus380",
                            "baron",
                            "b747",
                            "b757",
                            "b777",
                            "embrear170",
                            "embrear190",
                            "ww1fighters",
                            "ww2fighters",
                            "modernfighters",
                            "uavdrones",
                            "spaceshuttle"};

    private void OnEnable()
    {
        TGTools.Billing.onPurchasedInApp += Billing_onPurchasedInApp;
    }

    /// <summary>
    /// The purchased bundle obj, when it is one of the families above, shows its INAPPS title.
    /// </summary>
    private void Billing_onPurchasedInApp(string obj)
    {
        for (int i = 0; i < TGInApps.INAPPS.Length; i++)
        {
            for (int j = 0; j < AirplaneFamily.Length; j++)
            {
                if (TGInApps.INAPPS[i].bundle == AirplaneFamily[j] && AirplaneFamily[j] == obj)
                {
                    txt.text = TGInApps.INAPPS[i].title + " Family\nis now unlocked";
                    MessageScreen.SetActive(true);
                    // This break leaves only the inner loop, so the outer loop keeps scanning
                    // INAPPS, and a later entry with the same bundle would overwrite the text.
                    break;
                }
            }
        }
    }

    private void OnDisable()
    {
        if (TGTools.Billing != null)
        {
            TGTools.Billing.onPurchasedInApp -= Billing_onPurchasedInApp;
        }
    }
}
