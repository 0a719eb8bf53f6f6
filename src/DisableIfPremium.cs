using UnityEngine;

public class DisableIfPremium : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // In the premium build only the Button component is disabled, leaving the object visible;
        // in other builds this script just turns itself off.
        if (TGBuildConfig.BUILD_TYPE == TGBuildType.Premium)
        {
            if (GetComponent<UnityEngine.UI.Button>() != null)
                GetComponent<UnityEngine.UI.Button>().enabled = false;
        }
        else
            enabled = false;
    }
}
