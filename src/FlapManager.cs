/*
 * Moves the aircraft's flaps one position at a time toward a requested index by playing one named
 * animation clip forward or backward, with start, loop and end sounds. Callers change only
 * flapToBe, through nextFlap, previousFlap or setFlap. One second after Start, initFlap begins a
 * repeating animarFlaps tick every 0.1 s. That tick steps flap by one toward flapToBe, plays that
 * stretch of the clip and schedules pararFlap to stop it. The blocked flag holds off the next step
 * until pararFlap runs, and time carries the clip's normalized position from one step to the next.
 */
using UnityEngine;

public class FlapManager : MonoBehaviour
{
    /// <summary>
    /// Angle for each position, in order; the last entry is the divisor in getFlapAngle0To1.
    /// </summary>
    public float[] flaps;
    int flap = 0; //posição inicial
    [HideInInspector]
    public int flapToBe = 0; //posição de destino
    int ctd = 0;
    int qtde;
    int FLAP_UP = 1;
    int FLAP_DOWN = 2;
    int FLAP_EQUAL = 0;
    public float speed = 0.1f;
    float time = 0;
    bool blocked = false;
    public AudioSource flapSoundStart;
    public AudioSource flapSoundLoop;
    public AudioSource flapSoundEnd;

    /// <summary>
    /// Seconds the full clip takes at speed, e.g. a 2 s clip at 0.1 gives 20 s.
    /// </summary>
    float lenght;

    [HideInInspector]
    Animation animAirplane;
    public string animationName;

    // Start is called before the first frame update
    void Start()
    {
        flapToBe = flap;
        animAirplane = gameObject.GetComponentInChildren<Animation>();
        qtde = flaps.Length;
        Invoke("initFlap", 1.0f);
    }

    /// <summary>
    /// só chamar passado 1 segundo
    /// </summary>
    void initFlap()
    {
        lenght = animAirplane[animationName].length / speed;
        InvokeRepeating("animarFlaps", 0.1f, 0.1f);
    }

    public float getFlapAngle()
    {
        return flaps[flap];
    }

    public float getFlapAngle0To1()
    {
        // E.g. flaps {0, 10, 20, 40} with flap 2 gives 20 / 40 = 0.5.
        return flaps[flap] / flaps[flaps.Length - 1];
    }

    public void nextFlap()
    {
        flapToBe = (flapToBe + 1) >= flaps.Length ? flaps.Length - 1 : flapToBe + 1;
    }

    public void previousFlap()
    {
        flapToBe = (flapToBe - 1) <= 0 ? 0 : flapToBe - 1;
    }    

    public void setFlap(int newFlap)
    {
        flapToBe = newFlap;
    }

    void animarFlaps()
    {
        ctd++;
        int flapState = FLAP_EQUAL;
        if (flapToBe != flap && !blocked)
        {
            if (flapToBe > flap)
            {
                flapState = FLAP_UP;
                
            } else if (flapToBe < flap)
            {
                flapState = FLAP_DOWN;
            }

            if(flapState != FLAP_EQUAL)
            {
                blocked = true;

                int fromFlap = flap;

                if (flapState == FLAP_UP)
                {
                    flap = (flap + 1) >= qtde ? flap : flap + 1;
                }
                else
                {
                    flap = (flap - 1) <= 0 ? 0 : flap - 1;
                }
                
                // Normalized clip position of the new index: with qtde 4 the positions sit at 0,
                // 1/3, 2/3 and 1, so stepping to flap 2 targets about 0.667.
                float newTime = flap *(1.0f/(qtde-1));
                
                CancelInvoke("pararFlap");
                // The stop delay is the normalized distance times the full clip duration; from
                // 0.333 to 0.667 with lenght 20 that is about 6.7 s.
                Invoke("pararFlap", Mathf.Abs(time - newTime) * lenght);

                // Leaving the first or last index starts the clip from its exact end; otherwise it
                // resumes from the position saved by the last pararFlap.
                animAirplane[animationName].normalizedTime = fromFlap == 0 ? 0 : fromFlap == (qtde - 1) ? 1 : time;

                if (flapState == FLAP_UP)
                {
                    animAirplane[animationName].speed = speed;
                }
                else
                {
                    // A negative speed plays the clip backward for a step to a lower index.
                    animAirplane[animationName].speed = -speed;
                }
                
                animAirplane.Play(animationName);

                // Start and loop sounds fire only when the loop is not already playing, and
                // cancelling StopSounds keeps an end sound left over from the previous step from
                // cutting in.
                if (!flapSoundLoop.isPlaying)
                {
                    flapSoundStart.Play();
                    flapSoundLoop.Play();
                }

                CancelInvoke("StopSounds");
            }            
        }

        if (!TGGameCamera.isCameraCockpit)
        {
            flapSoundLoop.pitch = 1f;
            flapSoundLoop.volume = 1f;
            flapSoundStart.volume = flapSoundLoop.volume;
            flapSoundEnd.volume = flapSoundLoop.volume;
        } else
        {
            flapSoundLoop.pitch = 0.8f;
            flapSoundLoop.volume = 0.4f;
            flapSoundStart.volume = flapSoundLoop.volume;
            flapSoundEnd.volume = flapSoundLoop.volume;
        }
    }

    void StopSounds()
    {
        flapSoundLoop.Stop();
        flapSoundEnd.Play();
    }

    public void pararFlap()
    {
        // Saving normalizedTime before stopping lets the next step resume from this spot.
        time = animAirplane[animationName].normalizedTime;
        animAirplane.Stop(animationName);
        Invoke("StopSounds", 0.2f);
        blocked = false;
    }
}
