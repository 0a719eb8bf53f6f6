/*
 * Walks the player through a tutorial of up to five stages, with one hint object in Sequences for
 * each stage. Update checks the stage held in count each frame. The stages are: press a button
 * whose name contains "Engine", turn on any switch in that button's gaveta, bring any rpm of its
 * TGEngineStarter to 70, press a "Control" button, then move its rudder off zero. Each passed
 * stage calls UpdateTutorialInfos, which swaps the visible hint and destroys the tutorial after
 * the last one. savedindex carries the pressed button from stage 0 to stages 1 and 2, and from
 * stage 3 to stage 4.
 */
using System.Collections;
using UnityEngine;

public class FSStartEngineTutorial : MonoBehaviour
{
    public GameObject[] Sequences;
    /// <summary>
    /// Index of the current stage and of its hint in Sequences; only UpdateTutorialInfos raises it.
    /// </summary>
    private int count;

    private HUDButtonAba[] btns;

    /// <summary>
    /// Index into btns of the last Engine or Control button pressed; later stages read their
    /// components from that button's gaveta.
    /// </summary>
    private int savedindex;
    private TGButtonSwitch[] btnSwitch;

    private TGEngineStarter engineStarter;

    private HUDRudder hudRudder;

    // Use this for initialization
    private void Start()
    {
        // A HUDAbasController must be in the scene when Start runs; the button list is read once
        // here and never refreshed.
        var aba = FindObjectOfType<HUDAbasController>();

        btns = aba.GetComponentsInChildren<HUDButtonAba>();

        // The first hint appears only after a ten second wait, unless its stage is already passed;
        // stage checks in Update run from the first frame.
        StartCoroutine(StartDelay());
    }

    private IEnumerator StartDelay()
    {
        yield return new WaitForSeconds(10f);
        if (count == 0)
            Sequences[0].SetActive(true);
    }

    private void UpdateTutorialInfos()
    {
        // Hides the hint of the stage just passed. With five sequences, passing stage 4 makes
        // count 5, so the tutorial object is destroyed instead of showing a sixth hint.
        Sequences[count].SetActive(false);
        count++;
        if (count < Sequences.Length)
        {
            Sequences[count].SetActive(true);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        if (count == 0)
        {
            // The first match advances the stage and ends the loop, so each stage passes once a
            // frame.
            for (var i = 0; i < btns.Length; i++)
            {
                if (btns[i].gameObject.name.IndexOf("Engine") >= 0 && btns[i].isButtonPressed)
                {
                    savedindex = i;
                    UpdateTutorialInfos();
                    break;
                }
            }
        }
        else if (count == 1)
        {
            // Looked up lazily because the drawer is known only after stage 0 sets savedindex; an
            // empty result is looked up again next frame.
            if (btnSwitch == null || btnSwitch.Length == 0)
                btnSwitch = btns[savedindex].gaveta.GetComponentsInChildren<TGButtonSwitch>();
            for (var i = 0; i < btnSwitch.Length; i++)
            {
                if (btnSwitch[i].isOn)
                {
                    UpdateTutorialInfos();
                    break;
                }
            }
        }
        else if (count == 2)
        {
            // Cached on first use in this stage, from the gaveta of the Engine button saved in
            // stage 0.
            if (engineStarter == null)
                engineStarter = btns[savedindex].gaveta.GetComponent<TGEngineStarter>();
            for (var i = 0; i < engineStarter.rpms.Length; i++)
            {
                // Any single engine reaching 70 rpm passes this stage.
                if (engineStarter.rpms[i] >= 70)
                {
                    UpdateTutorialInfos();
                    break;
                }
            }
        }
        else if (count == 3)
        {
            for (var i = 0; i < btns.Length; i++)
            {
                if (btns[i].gameObject.name.IndexOf("Control") >= 0 && btns[i].isButtonPressed)
                {
                    savedindex = i;
                    UpdateTutorialInfos();
                    break;
                }
            }
        }
        else if (count == 4)
        {
            // Taken from the gaveta of the Control button saved in stage 3.
            if (hudRudder == null)
                hudRudder = btns[savedindex].gaveta.GetComponent<HUDRudder>();
            if (hudRudder.rudderValue != 0)
                UpdateTutorialInfos();
        }
    }
}
