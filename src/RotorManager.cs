/*
 * Spins a helicopter rotor from the parent ChopperController's PropellerRPM and cross-fades the
 * blurred and solid blade materials. Each frame turns this object and mainRotorCenter by
 * RPM*deltaTime*20 degrees, 1200° per second at 60 RPM. Every 0.1 s the fast materials get alpha
 * rpm/200 and the slow ones fade the opposite way.
 */
using UnityEngine;

public class RotorManager : MonoBehaviour {

    RotorScript[] rotors;
    ChopperController chopper;

    public GameObject mainRotorCenter;

    float rpm;

	void Start () {


        rotors = GetComponentsInChildren<RotorScript>();

        chopper = transform.parent.GetComponent<ChopperController>();

        InvokeRepeating("updatePas", 0.1f, 0.1f);

	}

    void Update()
    {
        // Without a ChopperController on the parent, rpm stays 0 and updatePas keeps the blades
        // solid.
        if (chopper == null)
        {
            return;
        }

        rpm = chopper.PropellerRPM * 1;
        float mov = rpm * Time.deltaTime*20f;
        transform.Rotate(0, mov, 0);
        mainRotorCenter.transform.Rotate(0, 0, mov);

    }

	void updatePas () {

        string propName = RotorScript.propertyName;

        for (int i = 0; i < rotors.Length; i++)
        {
            Color col = rotors[i].fast.materials[0].GetColor(propName);
            Color col2 = rotors[i].fast.materials[1].GetColor(propName);

            // Equals rpm/200: 60 RPM gives 0.3 fast and Lerp(1,0,0.6) = 0.4 slow; 100 RPM gives
            // 0.5 fast and 0 slow.
            float fastAlpha = (rpm * 2.55f ) / 255f / 2f;

            col.a = fastAlpha;
            col2.a = col.a;

            rotors[i].fast.materials[0].SetColor(propName, col);
            rotors[i].fast.materials[1].SetColor(propName, col2);

             col = rotors[i].slow.materials[0].GetColor(propName);
             col2 = rotors[i].slow.materials[1].GetColor(propName);

             col.a = Mathf.Lerp(1, 0, fastAlpha*2);
             col2.a = col.a;

            rotors[i].slow.materials[0].SetColor(propName, col);
            rotors[i].slow.materials[1].SetColor(propName, col2);

        }
	}


}
