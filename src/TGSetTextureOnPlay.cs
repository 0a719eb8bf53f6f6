using UnityEngine;

/// <summary>
/// Waits 1 second, which gives the aircraft time to load before its first airline livery is
/// applied.
/// </summary>
public class TGSetTextureOnPlay : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {

        Invoke("updateTexture", 1);
        
    }

    private void updateTexture()
    {

        TGAircraft.aircraft.aircraftCreator.SetLivery(TGAircraft.aircraft.aircraftInfo.liveryAirlines[0],true,true);

    }

}
