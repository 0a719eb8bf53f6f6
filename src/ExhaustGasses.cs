/*
 * While the chopper's engine runs, calls Play every frame on each exhaust particle system whenever
 * the body's speed is under 15 and motor input is under 0.25.
 */
using UnityEngine;

[RequireComponent(typeof(ChopperController))]
public class ExhaustGasses : MonoBehaviour {

	ChopperController chopperScript;
	public float motorInput;
	public ParticleSystem[] ExhaustGas;

	// Use this for initialization
	void Start () {
		chopperScript = GetComponent<ChopperController>();
	}
	
	// Update is called once per frame
	void Update () {
		motorInput = chopperScript.motorInput;

		if (chopperScript.engineRunning) {
			if (ExhaustGas.Length > 0) {
				for (int i = 0; i < ExhaustGas.Length; i++) {
					if(chopperScript.myBody.velocity.magnitude < 15 && motorInput < 0.25f) {
						ExhaustGas[i].Play();
					}
				}
			}
		}
	}
}
