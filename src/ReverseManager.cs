/*
 * Plays a thrust-reverser animation and its sound from the throttle. Each LateUpdate treats a
 * negative throttle as "reverse wanted", and only a change of that wish calls animateReverse.
 * animateReverse plays the clip forward to deploy or backward from its end to stow, and starts a
 * repeating volume fade. The animating flag blocks new runs until Unblock clears it.
 */
using UnityEngine;

public class ReverseManager : MonoBehaviour
{
    public AudioSource reverseSound;

    private bool changeState;

    private bool animating;
    private Animation animAircraft;

    private bool reverseOn;

    private bool reverseStatus;

    public string animationName;

    public float speed = .1f;


    // Start is called before the first frame update
    void Start()
    {
        animAircraft = gameObject.GetComponentInChildren<Animation>();

        reverseOn = false;

        reverseStatus = reverseOn;
    }

    private void LateUpdate()
    {
        // No throttle is read until an aircraft exists.
        if (TGAircraft.aircraft == null)
        {
            return;
        }

        if (TGAircraftFacade.getThrottle() < 0)
        {
            setReverseStatus(true);
        } else {
            setReverseStatus(false);
        }
    }

    private void animateReverse()
    {
        if (!animating || changeState && !animating)
        {
            reverseOn = !reverseOn;
            changeState = false;

            if (!reverseOn)
            {
                animAircraft[animationName].normalizedTime = 1;
                animAircraft[animationName].speed = -speed;

                InvokeRepeating("fadeOutAudio", 0.05f, 0.05f);

            }
            else
            {
                animAircraft[animationName].normalizedTime = 0;
                animAircraft[animationName].speed = speed;

                InvokeRepeating("fadeInAudio", 0.05f, 0.05f);

            }

            animating = true;
            animAircraft.Play(animationName);
            // Unblock fires once the clip has played at this speed, so a 2 s clip at speed 0.1
            // keeps animating set for 20 s.
            Invoke("Unblock", animAircraft[animationName].length / speed);
            
            
        }
        else
        {
            changeState = false;
        }

        // If the throttle changed during the run, this retries every 0.1 s; once Unblock has run,
        // the next call toggles reverseOn toward reverseStatus.
        if (reverseOn != reverseStatus) { 
            
            Invoke("animateReverse", 0.1f);

        }

    }

    public void fadeInAudio() {

        if (!reverseSound.isPlaying) {

            reverseSound.Play();

            reverseSound.volume = 0;
        }

        // Each tick adds 0.05, so volume goes from silence to full in 20 ticks, about 1 s at the
        // 0.05 s repeat.
        reverseSound.volume += 0.05f;

        if (reverseSound.volume >= 1)
        {
            reverseSound.volume = 1;

            CancelInvoke("fadeInAudio");
        }


    }

    public void fadeOutAudio()
    {
        if (reverseSound.isPlaying) { 

        // The step is half the fade-in step, so a fade from full volume takes 40 ticks, about 2 s.
        reverseSound.volume += -0.025f;

        if (reverseSound.volume <= 0)
        {
            reverseSound.volume = 0;
            CancelInvoke("fadeOutAudio");
        }

        }


    }

    public void setReverseStatus(bool isOn)
    {
        // A steady throttle therefore doesn't retrigger the animation every frame.
        if (reverseStatus != isOn)
        {
            reverseStatus = isOn;
            animateReverse();
        }


    }

    public void Unblock()
    {
        animating = false;
    }


}
