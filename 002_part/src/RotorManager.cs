using UnityEngine;

public class RotorManager : MonoBehaviour {

    RotorScript[] lst;
    ChopperController chopper;

    public GameObject mainRotorCenter;

    float rpm;

	void Start () {


        lst = GetComponentsInChildren<RotorScript>();

        chopper = transform.parent.GetComponent<ChopperController>();

        InvokeRepeating("updatePas", 0.1f, 0.1f);

	}

    /// <summary>
    /// Rotation per frame is rpm × deltaTime × 20, spinning the hub around y and the rotor centre
    /// around z.
    /// </summary>
    void Update()
    {
        if (chopper == null)
        {
            return;
        }

        rpm = chopper.PropellerRPM * 1;
        float mov = rpm * Time.deltaTime*20f;
        transform.Rotate(0, mov, 0);
        mainRotorCenter.transform.Rotate(0, 0, mov);

    }

	/// <summary>
	/// Runs every 0.1 s and cross-fades the blurred "fast" mesh in as rpm rises while the "slow"
	/// mesh fades out.
	/// </summary>
	void updatePas () {

        string propName = RotorScript.propertyName;

        // Each rotor needs at least two materials on both renderers.
        for (int i = 0; i < lst.Length; i++)
        {
            Color col = lst[i].fast.materials[0].GetColor(propName);
            Color col2 = lst[i].fast.materials[1].GetColor(propName);

            // Equals rpm / 200, e.g. 100 rpm gives 0.5 fast alpha and Lerp(1, 0, 1) = 0 slow
            // alpha; from 100 rpm on the slow mesh stays fully hidden.
            float val = (rpm * 2.55f ) / 255f / 2f;

            col.a = val;
            col2.a = col.a;

            lst[i].fast.materials[0].SetColor(propName, col);
            lst[i].fast.materials[1].SetColor(propName, col2);

             col = lst[i].slow.materials[0].GetColor(propName);
             col2 = lst[i].slow.materials[1].GetColor(propName);

             col.a = Mathf.Lerp(1, 0, val*2);
             col2.a = col.a;

            lst[i].slow.materials[0].SetColor(propName, col);
            lst[i].slow.materials[1].SetColor(propName, col2);

        }
	}


}
