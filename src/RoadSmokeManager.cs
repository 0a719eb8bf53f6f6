/*
 * A ground trail detaches from its parent after 2 s, or as soon as it rises more than 1 unit above
 * its starting height, and destroys itself 3 s after detaching. Width depends on aircraft type,
 * volume is the aircraft's magnitude capped at 1, and pitch is 0.8, 0.9, 1.0 or 1.1.
 */
using UnityEngine;

public class RoadSmokeManager : MonoBehaviour {

	public AudioSource audioSource;

	private float myY;
	private float timeToDescolar = 2f;
	private float timeToDestroy = 3f;
	private TrailRenderer trailRender;

	void Start () {
		Invoke("descolar",timeToDescolar);
		myY = transform.position.y;
		trailRender = GetComponent<TrailRenderer>();
		trailRender.startWidth = TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Jato ? 1f : 0.25f;
		float rigidbodyMagnitude = TGAircraft.aircraft.magnitudeRigidbody;
		audioSource.volume = rigidbodyMagnitude >= 1 ? 1 : rigidbodyMagnitude;
		audioSource.pitch = 0.8f + (Random.Range(0,4)/10f);
	}

	void Update(){
		if(transform.position.y > myY+1){
			// Cancelling stops the pending timer from running descolar a second time.
			CancelInvoke("descolar");
			descolar();
		}
	}

	void descolar(){
		gameObject.transform.parent = null;
		Invoke("destruir",timeToDestroy);
	}


	void destruir () {
		Destroy(gameObject);
	}
}
