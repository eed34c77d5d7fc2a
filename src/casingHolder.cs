/*
 * Starts and stops an instrument from a button, gated on the right case being in a slot. A press,
 * when instrument interaction is allowed and the welder is not held, plays a click and calls
 * CheckInsert unless the instrument has started or a case was already accepted. If the slot's
 * second child carries the itemBranch alias "case_drugs", the slot is disabled and StartupDelay
 * plays the mechanism sound, starts the holder animation and starts the instrument's startup
 * coroutine. The public Shutdown coroutine reverses these steps and then allows a new start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class casingHolder : MonoBehaviour
{
    globalVariables gl;
    public instrumentHost instrument;
    public GameObject button;
    public GameObject casingSlot;

    public AudioSource speaker_standalone;
    public AudioSource speaker_casingSlot;
    public AudioSource speaker_shutdown;
    public AudioSource speaker_end;

    public AudioClip sound_error;
    public AudioClip sound_confirm;
    public AudioClip sound_button;

    public Animator anim_holder;

    /// <summary>
    /// started is true from CheckState until Shutdown ends. fs1 is true once a case has been
    /// accepted, so presses during the 0.25 s delay do not start a second run.
    /// </summary>
    private bool started;
    private bool fs1;
    // Start is called before the first frame update
    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
    }

    // Update is called once per frame
    void Update()
    {
        WaitForInteraction();
    }

    private void WaitForInteraction()
    {
        RaycastHit hit;

        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            if (gl.interactionAllowed_instrument && !gl.holdingWelder)
            {
                if (Input.GetButtonDown("Interact") && hit.collider.gameObject == button)
                {
                    speaker_standalone.PlayOneShot(sound_button);
                    if (!started)
                    {
                        if (!fs1) { CheckInsert(); }
                    }

                }
            }
        }
    }

    IEnumerator StartupDelay()
    {
        instrument.MechSound();

        yield return new WaitForSeconds(0.25f);
        // The holder animation is switched to start just before the instrument's startup coroutine
        // begins.
        CheckState();
        
        instrument.StartCoroutine("StartupSequence");


    }

    private void CheckInsert()
    {
        // Only child counts of 1 and 2 are handled: one child gives the error sound, and any other
        // count produces just the click.
        if (casingSlot.transform.childCount == 1) { speaker_casingSlot.PlayOneShot(sound_error); fs1 = false; }
        if (casingSlot.transform.childCount == 2)
        {
            // Child index 1 is the inserted item; an alias other than "case_drugs" gives the error
            // sound and leaves the start open.
            if(casingSlot.transform.GetChild(1).gameObject.GetComponent<itemBranch>().alias == "case_drugs")
            {
                fs1 = true;
                instrument.Slot("disable");
                speaker_casingSlot.PlayOneShot(sound_confirm);

                StartCoroutine(StartupDelay());
            }
            else
            {
                speaker_casingSlot.PlayOneShot(sound_error);
                fs1 = false;
            }
            
        }
    }

    public IEnumerator Shutdown()
    {
        yield return null;

        speaker_shutdown.Play();
        instrument.speaker_computer.Stop();

        // Flags are cleared and buttons disabled before any wait, so the instrument stops
        // accepting input at once.
        instrument.bootupFinished = false;
        instrument.dataAvailable = false;
        instrument.InstrumentButtons("disable");

        yield return new WaitForSeconds(0.5f);

        instrument.ReturnStart();

        yield return new WaitForSeconds(1f);

        speaker_end.Play();

        anim_holder.SetBool("start", false);
        anim_holder.SetBool("end", true);

        yield return new WaitForSeconds(1.25f);

        // The slot is re-enabled and both flags cleared only 2.75 s after shutdown begins (0.5 + 1
        // + 1.25).
        instrument.Slot("enable");
        fs1 = false;

        started = false;

    }

    void CheckState()
    {
        if (!started)
        {
            anim_holder.SetBool("end", false);
            anim_holder.SetBool("start", true);
            started = true;
        }
    }
}
