/*
 * Plays a chime first after 5 seconds, then at random intervals; stopAllSounds halts both sources.
 */
using UnityEngine;

public class TGMenuBackgroundMusic : MonoBehaviour {

    public AudioSource chime;
    public AudioSource mainMenuSound;

    private float time = 0f;
    private float randomChime = 100f;

    void Start() {
        randomChime = 5;
    }
    // Update is called once per frame
    void Update() {
        time += Time.deltaTime;
        if (time > randomChime) {
            // The integer overload excludes its upper bound, giving whole seconds 40 to 59.
            randomChime = Random.Range(40, 60);
            time = 0f;
            chime.Play();
        }
    }

    public void stopAllSounds()
    {
        mainMenuSound.Stop();
        chime.Stop();
    }
}
