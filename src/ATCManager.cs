/*
 * Plays one random clip from lstClip through the attached AudioSource at volume 0.2. The first
 * clip comes about 2 seconds after Start, then one every invokeTime plus a random 0 to randomTime
 * seconds.
 */
using UnityEngine;

public class ATCManager : MonoBehaviour {

	public AudioClip[] lstClip;
	private AudioSource audioSource;

	public float invokeTime = 20;
	public float randomTime = 10f;

	private float time = 0;
	private float nextTime = 2f;

	void Start () {
		audioSource = GetComponent<AudioSource> ();
		audioSource.volume = 0.2f;
		nextTime = 2f;
	}
	
	void Update () {
		time += Time.deltaTime;

		if (time > nextTime) {
			time = 0;
			playAudio();
		}
	}

	private void playAudio()
	{
		// The next delay is set before the empty-list check, so the timer keeps cycling even when
		// there are no clips.
		nextTime = invokeTime + Random.Range (0f, randomTime);
		if (lstClip == null || lstClip.Length <= 0) {
			return;
		}
		int rand = Random.Range (0, lstClip.Length);
		audioSource.clip = lstClip [rand];
		audioSource.Play ();
	}
}
