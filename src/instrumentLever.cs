using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// The pour lever. Holding Interact on the trigger pours the active chemical into the casing;
/// releasing it raises the lever. Clear drains the active chemical back to 0.
/// </summary>
public class instrumentLever : MonoBehaviour
{
    globalVariables gl;
    //declaration...
    public instrumentHost instrument;
    public ParticleSystem particle;
    public GameObject casingSlot; //holds active insertion case
    public caseDetails caseBranch;

    /// <summary>
    /// The seconds between each one-unit pour step. Holding for 2 s at 0.1 gives about 20 units,
    /// minus frame yields.
    /// </summary>
    public float pouringIncrement;
    public float value_sum; //compilation of counter of chemicals/drugs in casing
    public float value_nitro; //specific chemical variables
    public float value_iso;
    public float value_sevo;

    //for data view legibility!
    public TMP_Text text_nitro;
    public TMP_Text text_iso;
    public TMP_Text text_sevo;

    public GameObject trig;
    public AudioSource speaker_up;
    public AudioSource speaker_down;
    public AudioSource speaker_pouring;
    public AudioSource speaker_drain;

    public string activeChemical;

    private bool allowed = true;
    private bool holding;

    private bool fs1;
    private bool fs2 = true;
    private bool moving;
    private bool pouring;

    //for lever
    public GameObject lever;
    public Quaternion rotUp;
    public Quaternion rotDown;
    private Quaternion currentRot;
    private Quaternion nextRot;
    public float duration_lever;
    private float elapsed_lever;

    //for instrument to move up or down too
    public GameObject revolverHolder;
    public Vector3 posUp;
    public Vector3 posDown;
    private Vector3 currentPos;
    private Vector3 nextPos;
    public float duration_revolver;
    private float elapsed_revolver;


    //for when get a penult rating of 0% case, manually iterate valve down instead of hard reset
    public float currentValue;
    public float endValue;
    public float duration_clear;
    private float elapsed_clear;
    private bool clearing;

    //runtime...
    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
    }

    void Update()
    {
        WaitForLeverPull();
        Movement();
        GetData();
    }

    private void WaitForLeverPull()
    {
        RaycastHit hit;

        if (gl.interactionAllowed_injector && gl.holdingWelder == false && Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance) && Input.GetButton("Interact") && hit.collider.gameObject == trig && allowed)
        {
            holding = true;
            // fs1 and fs2 alternate so the press and release setups each run once per hold,
            // even though Update sees the held button every frame.
            if (fs1 == false) //to block function execution
            {
                pouring = true;
                if (instrument.dataAvailable)
                {
                    // Only the coroutine named by string can be stopped through
                    // StopCoroutine("PourChemical") on release.
                    StartCoroutine("PourChemical");
                }
                // The sound and particles start only below 100. PourChemical stops them once
                // the sum reaches 100 during the hold.
                if (instrument.bootupFinished && (caseBranch.case_sum < 100f))
                {
                    speaker_pouring.Play();
                    particle.Play();
                }
                currentRot = lever.transform.localRotation; //get the current local rotation
                currentPos = revolverHolder.transform.localPosition;
                nextRot = rotDown;
                nextPos = posDown;
                elapsed_lever = 0.0f; //the duration determines how fast this happens
                elapsed_revolver = 0.0f;
                speaker_down.Play();
                moving = true; //true = start funciton Movement runtime function and execute function visuals
                fs2 = false;
                fs1 = true;
            }
        }
        else
        {
            holding = false;
            if (fs2 == false) //to block function execution
            {
                pouring = false;
                StopCoroutine("PourChemical");
                speaker_pouring.Stop();
                particle.Stop();
                currentRot = lever.transform.localRotation; //get the current local rotation
                currentPos = revolverHolder.transform.localPosition;
                nextRot = rotUp;
                nextPos = posUp;
                elapsed_lever = 0.0f; //the duration determines how fast this happens
                elapsed_revolver = 0.0f;
                speaker_up.Play();
                moving = true; //true = start funciton Movement runtime function and execute function visuals
                fs1 = false;
                fs2 = true;
            }
        }
    }

    private void GetData() //this is data of chemical quantity, which will be active based on navigator position index
    {
        if (instrument.dataAvailable)
        {
            // Maps the revolver index to a chemical. Any index outside 0 to 2 keeps the previous
            // value.
            switch (instrument.navIndex)
            {
                case 0:
                    activeChemical = "nitro";
                    break;
                case 1:
                    activeChemical = "iso";
                    break;
                case 2:
                    activeChemical = "sevo";
                    break;
            }

            //text...
            caseBranch = casingSlot.transform.GetChild(1).GetComponent<caseDetails>(); //here we enter into the child hierarchy of the slot, aka the active casing
            // The displayed values are rounded, so a clear lerp in progress shows whole numbers
            // while the stored amount stays fractional.
            value_nitro = Mathf.RoundToInt(caseBranch.case_nitro);
            value_iso = Mathf.RoundToInt(caseBranch.case_iso);
            value_sevo = Mathf.RoundToInt(caseBranch.case_sevo);
            value_sum = value_nitro + value_iso + value_sevo;

            text_nitro.text = value_nitro.ToString();
            text_iso.text = value_iso.ToString();
            text_sevo.text = value_sevo.ToString();
        }
    }

    public IEnumerator PourChemical() //bounce simultaneously with the particle system
    {
        while (pouring) //while holding the lever || prevents needing new fs to block execution in interactions calls
        {
            // case_sum is maintained outside this class. The cap assumes it reflects the three
            // amounts.
            if (caseBranch.case_sum < 100) //limit to drug quantity in case
            {
                switch (activeChemical)
                {
                    case "nitro":

                        caseBranch.case_nitro = caseBranch.case_nitro + 1;
                        // Adds one unit per step. With the sum check before each step, a canister
                        // stops at 100.
                        yield return new WaitForSeconds(pouringIncrement);
                        break;

                    case "iso":

                        caseBranch.case_iso = caseBranch.case_iso + 1;
                        yield return new WaitForSeconds(pouringIncrement);
                        break;

                    case "sevo":

                        caseBranch.case_sevo = caseBranch.case_sevo + 1;
                        yield return new WaitForSeconds(pouringIncrement);
                        break;
                }

            }
            else
            {
                speaker_pouring.Stop();
                particle.Stop();
            }

            //statics...
            yield return null;
        }
    }

    //called in instrumentButton script, this is for the .25s delay synced with the clear light deactivation
    public void ClearChemical()
    {
        // Locks all three buttons for 1 s. The same coroutine then ends clearing, so
        // duration_clear needs to be 1 s or less to reach 0.
        StartCoroutine(AllowPermission());
        switch(activeChemical)
        {
            case "nitro":
                // An already empty chemical skips the drain sound and lerp, but the 1 s lock still
                // applies.
                if(caseBranch.case_nitro != 0)
                {
                    currentValue = caseBranch.case_nitro;
                    endValue = 0f;
                    elapsed_clear = 0.0f;
                    clearing = true;
                    speaker_drain.Play();
                }
                break;

            case "iso":
                if (caseBranch.case_iso != 0)
                {
                    currentValue = caseBranch.case_iso;
                    endValue = 0f;
                    elapsed_clear = 0.0f;
                    clearing = true;
                    speaker_drain.Play();
                }
                break;

            case "sevo":
                if (caseBranch.case_sevo != 0)
                {
                    currentValue = caseBranch.case_sevo;
                    endValue = 0f;
                    elapsed_clear = 0.0f;
                    clearing = true;
                    speaker_drain.Play();
                }
                break;
        }
    }
    IEnumerator AllowPermission()
    {
        instrument.buttons[0].tempPermitted = false;
        instrument.buttons[1].tempPermitted = false;
        // Assumes at least three buttons are assigned on the instrument.
        instrument.buttons[2].tempPermitted = false;

        yield return new WaitForSeconds(1f);

        instrument.buttons[0].tempPermitted = true;
        instrument.buttons[1].tempPermitted = true;
        instrument.buttons[2].tempPermitted = true;

        clearing = false;
    }

    /************ Movement functions ************/
    private void Movement()
    {
        if(moving)
        {
            //lever...
            elapsed_lever += Time.deltaTime;
            float percentageComplete_lever = elapsed_lever / duration_lever;
            lever.transform.localRotation = Quaternion.Lerp(currentRot, nextRot, percentageComplete_lever);

            //instrument holder...
            if (instrument.bootupFinished) //because when instrument is finished booting up, then instrument holder moves up to its new position
            {
                elapsed_revolver += Time.deltaTime;
                float percentageComplete_revolver = elapsed_revolver / duration_revolver;
                revolverHolder.transform.localPosition = Vector3.Lerp(currentPos, nextPos, percentageComplete_revolver);
            }
        }

        if (clearing)
        {
            elapsed_clear += Time.deltaTime;
            float percentageComplete_clear = elapsed_clear / duration_clear;
            // Reads activeChemical every frame. Navigating during a drain would lerp a different
            // chemical from the stored start value.
            switch (activeChemical)
            {
                case "nitro":
                    caseBranch.case_nitro = Mathf.Lerp(currentValue, endValue, percentageComplete_clear);
                    break;
                case "iso":
                    caseBranch.case_iso = Mathf.Lerp(currentValue, endValue, percentageComplete_clear);
                    break;
                case "sevo":
                    caseBranch.case_sevo = Mathf.Lerp(currentValue, endValue, percentageComplete_clear);
                    break;
            }
        }
    }
}
