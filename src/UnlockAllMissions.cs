/*
 * When the unlockmissions purchase arrives, marks flights 1 to 99 of every family unlocked, once,
 * then rebuilds the shown mission list.
 */
using UnityEngine;

public class UnlockAllMissions : MonoBehaviour {

    public FlightMissionScrollManager missionScrollManager;
    public Transform familyScrollContent;

    // Use this for initialization
    void Start () {
        TGTools.Billing.onPurchasedInApp += TGTools_Billing_onPurchasedInApp;
    }
    private void OnDestroy() {
        // Unsubscribes only while Billing still tests true.
        if (TGTools.Billing) {
            TGTools.Billing.onPurchasedInApp -= TGTools_Billing_onPurchasedInApp;
        }
    }


    void TGTools_Billing_onPurchasedInApp(string bundle) {
        // ALL_MISSIONS_CLEARED keeps this from running again on later purchase events.
        if(bundle == "unlockmissions" && PlayerPrefs.GetInt("ALL_MISSIONS_CLEARED") == 0) {
            foreach (Transform t in familyScrollContent) {
                for (int i = 1; i < 100; i++) {
                    // Keys are built from each child transform's name, with flight numbers
                    // unpadded, such as "_1".
                    PlayerPrefs.SetInt("MISSION_UNLOCKED_" + t.name + "_" + i.ToString(), 1);
                }
            }
            PlayerPrefs.SetInt("ALL_MISSIONS_CLEARED", 1);
            PlayerPrefs.Save();
            missionScrollManager.StartUpdateScrollItems(missionScrollManager.lastFamilySelected);
            }
    }

}
