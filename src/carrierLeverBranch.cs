/*
 * Drives a hold-to-use lever that, after a full boot-up, runs a console sequence and raises the
 * vessel. Each frame, Interaction checks whether the player is holding Interact on the lever; fs1
 * and fs2 make the press and release branches run once per change. Pressing moves the lever down
 * and, if nothing has been sent yet, starts BootUp, which lights three lamps over 1.8 s and then
 * sets ready. Releasing moves the lever back up and turns the lamps off. If ready was reached and
 * nothing has been sent, release starts Console_Descent, which leads into LoadData: it prints the
 * lifeform's data and drives the vessel's hoist fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class carrierLeverBranch : MonoBehaviour
{
    public dayManager day;
    globalVariables gl;
    public lifeformData data;
    public vesselHost vessel;

    public GameObject trig_lever;
    public MeshRenderer[] lights;
    public Material off;
    public Material on;

    public AudioSource speaker_lever;
    public AudioSource speaker_lights;
    public AudioSource speaker_musicfinale;
    public AudioClip[] sound_clicks;
    public AudioClip sound_beep;
    public AudioClip sound_beep2;
    public AudioClip sound_up;
    public AudioClip sound_down;


    public GameObject consoleParent_noData;
    public GameObject consoleParent_lines;

    public TMP_Text console_lockedState;
    public TMP_Text console_depthstate;
    public TMP_Text[] console_lines;

    public GameObject lever;
    private Vector3 currentPos;
    private Vector3 nextPos;
    public Vector3 posUp;
    public Vector3 posDown;

    /// <summary>
    /// Seconds the lever takes to travel from where it was to its target.
    /// </summary>
    public float duration;
    private float elapsed;

    private bool moving;
    private bool holding;
    public bool sent;
    bool ready;

    // Start is called before the first frame update
    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        Console_OnStart();
    }

    // Update is called once per frame
    void Update()
    {
        LeverMovement();
        Interaction();
    }

    /// <summary>
    /// fs1 becomes true after the press branch has run and fs2 after the release branch; starting
    /// with fs2 true means no release is handled before the first press.
    /// </summary>
    private bool fs1;
    private bool fs2 = true;

    private void Interaction()
    {
        RaycastHit hit;

        // Every condition sits in one test, so looking away or losing permission while still
        // holding counts as a release.
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance) && gl.interactionAllowed_carrierLever && !gl.holdingWelder && Input.GetButton("Interact") && hit.collider.gameObject == trig_lever)
        {
            //On Button

            holding = true;

            if(!fs1)
            {
                speaker_lever.PlayOneShot(sound_down);

                // The lerp starts from the lever's current position, so releasing mid-travel
                // reverses smoothly from where the lever is.
                currentPos = lever.transform.localPosition;
                nextPos = posDown;
                elapsed = 0;

                moving = true;

                if (!sent)
                {
                    // It is started by name because ResetBoot stops it with the string form of
                    // StopCoroutine.
                    StartCoroutine("BootUp");
                }


                fs2 = false;
                fs1 = true;
            }
        }
        else
        {
            //Off Button

            holding = false;

            if(!fs2)
            {


                speaker_lever.PlayOneShot(sound_up);

                currentPos = lever.transform.localPosition;
                nextPos = posUp;
                elapsed = 0;

                moving = true;

                ResetBoot();

                // ready is set only when BootUp finishes, so the lever must be held at least 1.8 s
                // (0.2 + 0.8 + 0.8); releasing earlier stops the boot and sends nothing. sent then
                // blocks any repeat.
                if (ready && !sent)
                {
                    StartCoroutine(SendAfterDelay());
                    speaker_lights.PlayOneShot(sound_beep);
                    sent = true;
                }

                fs1 = false;
                fs2 = true;
            }
        }
    }

    private void LeverMovement()
    {

        if (moving)
        {
            elapsed += Time.deltaTime;
            // For example, with a duration of 0.5, t is 0.5 after 0.25 s and the lever is halfway.
            // Vector3.Lerp clamps t above 1, so the lever then rests at nextPos while moving stays
            // true.
            float t = elapsed / duration;

            lever.transform.localPosition = Vector3.Lerp(currentPos, nextPos, t);

        }
    }

    void ResetBoot()
    {
        // This can be called whether or not BootUp is running; all lamps go off however many had
        // lit.
        StopCoroutine("BootUp");

        foreach(MeshRenderer light in lights)
        {
            light.material = off;
        }

    }

    IEnumerator BootUp()
    {
        yield return new WaitForSeconds(0.2f);

        // lights and sound_clicks each need at least three entries.
        lights[0].material = on;
        speaker_lights.PlayOneShot(sound_clicks[0]);

        yield return new WaitForSeconds(0.8f);

        lights[1].material = on;
        speaker_lights.PlayOneShot(sound_clicks[1]);

        yield return new WaitForSeconds(0.8f);

        lights[2].material = on;
        speaker_lights.PlayOneShot(sound_clicks[2]);

        ready = true;
    }

    IEnumerator SendAfterDelay()
    {
        yield return new WaitForSeconds(1.8f);
        StartCoroutine(Console_Descent());
    }

    private void Console_OnStart()
    {
        ClearConsole();
        consoleParent_lines.SetActive(true);

        // Day 0 shows LOCKED and other days UNLOCKED; the day-4 check runs afterwards and
        // overrides this to LOCKED.
        if (day.activeDay != 0)
        {
            console_lockedState.text = "UNLOCKED";
        }
        else { console_lockedState.text = "LOCKED"; }

        if (day.activeDay == 4) { console_lockedState.text = "LOCKED"; }

        console_depthstate.text = "ASCENT.";

        consoleParent_noData.SetActive(true);

    }

    /// <summary>
    /// Puts the console back into its idle display, locked and showing DESCENT, with the no-data
    /// panel visible.
    /// </summary>
    public void ResetConsoleAfterSuccessfulPull()
    {
        ClearConsole();
        consoleParent_lines.SetActive(true);

        console_lockedState.text = "LOCKED";

        console_depthstate.text = "DESCENT.";


        consoleParent_noData.SetActive(true);
    }

    void ClearConsole()
    {
        foreach(TMP_Text line in console_lines)
        {
            line.text = "";
        }
    }

    /// <summary>
    /// About one second of status lines with a beep each, then a 2 s pause before LoadData;
    /// console_lines needs six entries.
    /// </summary>
    public IEnumerator Console_Descent()
    {
        ClearConsole();

        yield return null;

        consoleParent_noData.SetActive(false);

        console_lines[0].text = "OUTDATED FIRMWARE!"; Beep();
        yield return new WaitForSeconds(0.2f);
        console_lines[1].text = "LOCKING VESSEL"; Beep();
        yield return new WaitForSeconds(0.2f);
        console_lines[2].text = "VELOCITY SET"; Beep();
        yield return new WaitForSeconds(0.2f);
        console_lines[3].text = "MAIN HOIST READY"; Beep();
        yield return new WaitForSeconds(0.2f);
        console_lines[4].text = "READING SENSOR"; Beep();
        yield return new WaitForSeconds(0.2f);
        console_lines[5].text = "LOADING DATA"; Beep();

        yield return new WaitForSeconds(2f);

        StartCoroutine(LoadData());
    }

    public IEnumerator LoadData()
    {
        yield return null;

        ClearConsole();

        console_lines[0].text = "WEIGHT....... " + data.weight[data.activeIndex]; Beep();
        yield return new WaitForSeconds(0.1f);
        console_lines[1].text = "ORIGIN DEPTH. " + data.depth[data.activeIndex]; Beep();
        yield return new WaitForSeconds(0.1f);
        // Class and sub-class are shown only when isClassKnown; otherwise each line reads N/A.
        if (data.isClassKnown) { console_lines[2].text = "CLASS........ " + data.mainClass[data.activeIndex]; }
        else { console_lines[2].text = "CLASS........ N/A"; }
        Beep();

        yield return new WaitForSeconds(0.1f);
        if (data.isClassKnown) { console_lines[3].text = "SUB-CLASS.... " + data.subClass[data.activeIndex]; }
        else { console_lines[3].text = "SUB-CLASS.... N/A"; }
        Beep();

        yield return new WaitForSeconds(0.1f);
        console_lines[4].text = "THREAT LEVEL. " + data.threatLevel; Beep();
        yield return new WaitForSeconds(0.1f);
        console_lines[5].text = "DUMP PERM.... ADMIN"; Beep();

        speaker_lights.PlayOneShot(sound_beep);

        // From here: after 15 s the vessel's movement fields are pointed at posUp with a 10 s
        // duration; 8 s later a hostile lifeform starts the breaking coroutine; and 2 s after that
        // arrived is set and the hoist sounds stop.
        vessel.RaiseVessel();
        vessel.speaker_impact.PlayOneShot(vessel.sound_whine);

        yield return new WaitForSeconds(15f);

        // Only on day 3 do the lifeform sound and the finale music play.
        if(day.activeDay == 3)
        {
            vessel.speaker_lifeform.Play();
            speaker_musicfinale.Play();
        }


        vessel.currentPos = vessel.vesselParent.transform.localPosition;
        vessel.nextPos = vessel.posUp;
        vessel.duration = 10f;
        vessel.elapsed = 0f;

        yield return new WaitForSeconds(8f);

        // breaking is set before BreakingVessel is started by name on the vessel's own host.
        if (vessel.data.isHostile)
        {
            vessel.breaking = true;
            vessel.StartCoroutine("BreakingVessel");
        }


        yield return new WaitForSeconds(2f);


        vessel.arrived = true;
        vessel.speaker_hoist.Stop();
        vessel.speaker_vesselPulley.Stop();
        vessel.speaker_hoistshutoff.Play();


    }

    private void Beep()
    {
        speaker_lights.PlayOneShot(sound_beep2);
    }

}
