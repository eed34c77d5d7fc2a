/*
 * Plays the dream sequences between days. Day 0 shows a nature scene, fades to opaque after 4 s,
 * and 2 s later hides the scene and wakes the player with the buzzer. Day 1 plays audio, then
 * swaps in the cracked railing and vessel, fades in the heartbeat and wakes the player quietly.
 * From then on, the per-frame raycast watches for the player looking at the vessel trigger. Five
 * seconds after the first look, Day1_endAfterDelay restores the scene, puts the player back to
 * bed, rings the buzzer and grants all permissions. Day 3 does the wake-up directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dreamHost : MonoBehaviour
{
    public options opt;
    public equipmentManager equipment;
    public globalVariables gl;
    public sleepManager sleep;
    public transition tranScript;

    [Header("Day 0")]
    public GameObject parent_day0;
    public AudioSource speaker_nature;
    
    [Header("Day 1")]
    public GameObject railing_orig;
    public GameObject railing_cracked;
    public AudioSource speaker_general;
    public AudioSource speaker_heart;
    public GameObject parent_airlockSide;
    public GameObject crackedVessel;
    public GameObject trig_crackedvessel;
    private bool looked;
    /// <summary>
    /// Latches the first look so Day1_endAfterDelay is started only once.
    /// </summary>
    private bool fs;
    
    void Update()
    {
        CheckIfLookedAtVessel();
    }

    public void Dream_Day0()
    {
        parent_day0.SetActive(true);
        speaker_nature.Play();
        // Set before the coroutine so the FadeToOpaque four seconds later uses this speed.
        tranScript.transitionSpeed = 0.1f;
        StartCoroutine(Routine_Day0());
    }

    IEnumerator Routine_Day0()
    {
        yield return new WaitForSeconds(4f);
        tranScript.FadeToOpaque();
        yield return new WaitForSeconds(2f);
        parent_day0.SetActive(false);
        speaker_nature.Stop();
        sleep.BuzzerWakeUp();
        opt.settingsAllowed = true;
    }

    public void Dream_Day1()
    {
        StartCoroutine(Routine_Day1());
    }

    IEnumerator Routine_Day1()
    {
        speaker_general.Play();
        yield return new WaitForSeconds(2f);
        crackedVessel.SetActive(true);
        speaker_heart.Play();
        speaker_heart.GetComponent<speakerControls>().FadeIn();
        railing_cracked.SetActive(true);
        railing_orig.SetActive(false);
        sleep.QuietWakeUp();
        parent_airlockSide.SetActive(false);
        yield return new WaitForSeconds(8f);
    }

    void CheckIfLookedAtVessel()
    {
        RaycastHit hit;
        // A fixed 30-unit range, independent of gl.interactionDistance, so the vessel counts as
        // seen from much farther than interaction reach.
        float distance = 30f;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, distance))
        {
            if (hit.collider.gameObject == trig_crackedvessel)
            {
                if (!fs)
                {
                    looked = true;
                    fs = true;
                    StartCoroutine(Day1_endAfterDelay());
                }
            }
        }
    }

    IEnumerator Day1_endAfterDelay()
    {
        yield return new WaitForSeconds(5f);
        railing_cracked.SetActive(false);
        railing_orig.SetActive(true);
        speaker_general.Stop();
        speaker_heart.Stop();
        crackedVessel.SetActive(false);
        parent_airlockSide.SetActive(true);
        // The screen is cut to black before the player is moved to the sleep position and woken.
        tranScript.CutToBlack();
        sleep.SetSleepPosition();
        sleep.BuzzerWakeUp();
        opt.settingsAllowed = true;
        // Pickup and all eight interaction flags in globalVariables are switched on here.
        gl.pickupAllowed = true;
        gl.interactionAllowed_computer = true;
        gl.interactionAllowed_analyzer = true;
        gl.interactionAllowed_carrierLever = true;
        gl.interactionAllowed_casingRack = true;
        gl.interactionAllowed_ejectDisk = true;
        gl.interactionAllowed_injector = true;
        gl.interactionAllowed_instrument = true;
        gl.interactionAllowed_welder = true;
        equipment.SurfaceAnalyzer(true);
    }

    public void Dream_Day3()
    {
        tranScript.CutToBlack();
        sleep.SetSleepPosition();
        sleep.BuzzerWakeUp();
        opt.settingsAllowed = true;
        // On day 4 the permission flags are left as they were.
        if (sleep.day.activeDay != 4)
        {
            gl.pickupAllowed = true;
            gl.interactionAllowed_computer = true;
            gl.interactionAllowed_analyzer = true;
            gl.interactionAllowed_carrierLever = true;
            gl.interactionAllowed_casingRack = true;
            gl.interactionAllowed_ejectDisk = true;
            gl.interactionAllowed_injector = true;
            gl.interactionAllowed_instrument = true;
            gl.interactionAllowed_welder = true;
        }
    }
}
