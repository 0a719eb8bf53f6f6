using UnityEngine;

/// <summary>
/// Test-only: K places the aircraft 20 back and 10 up from this object, aims it at wall and drives
/// it at constant speed.
/// </summary>
public class TGCrashTest : MonoBehaviour
{
	public Transform wall;
	Rigidbody aircraftBody;
	TGAircraft aviao;
	public bool acelerar;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		//este script faz a simulacao de colisao do aviao, apenas teste
		
		if(Input.GetKeyUp(KeyCode.K)) {
			aviao = FindObjectOfType<TGAircraft>();
			HUDThrottle hud = FindObjectOfType<HUDThrottle>();
			hud.slider.value=1;
			hud.onValueChange();
			
			aviao.transform.position = transform.position + Vector3.forward * -20;
			aviao.transform.position = aviao.transform.position + Vector3.up * 10;
			aviao.transform.LookAt(wall);
			
			aircraftBody = aviao.GetComponent<Rigidbody>();
			// Toggling isKinematic resets the body's motion state before the new velocity is set.
			aircraftBody.isKinematic = true;
			aircraftBody.isKinematic = false;
			aircraftBody.velocity = new Vector3(0,0,aviao.m_MaxEnginePower/3);
			aircraftBody.angularVelocity = Vector3.zero;
			acelerar = true;
			
			TGAircraft.aircraft.ctd= 499;
		}
		
		// Velocity is forced every frame along world +Z, not along the aircraft's facing.
		if(acelerar)
			aircraftBody.velocity = new Vector3(0,0,aviao.m_MaxEnginePower/3);
		
	}
	
	private void iniciarDestruicao()
	{
	}
}
