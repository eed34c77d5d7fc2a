/*
 * Drives the injector control panel. Each frame it raycasts from the player camera to detect
 * presses on its start and move buttons, then animates the pressed button and runs the matching
 * action one frame later. Start runs a checklist against injectorHost, vesselHost and
 * lifeformData, then either hands a sample or drug casing to injectorHost.InitializeInsert or
 * plays the error sound. Move asks injectorHost to slide the arm along its rail. The panel text
 * alternates INSERT and CANISTER while the casing slot is empty and shows ARMED once an item is in
 * it, and inProgress and trueInProgress are set here and cleared by injectorHost when its
 * injection coroutines finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class injectorPanelBranch : MonoBehaviour
{
    //declaration...
    globalVariables gl;

    public lifeformData data;
    public vesselHost vessel;
    public blinker blink; //muting buttons while moving instrument bay

    public caseDetails caseBranch;
    public injectorHost host;
    public areaChecker checker; //supplementary branch to confirmation for allowing injector to move or not

    public GameObject button_start;
    public GameObject button_move;

    public GameObject canvas; //for prompt assistance
    public TMP_Text text;

    public AudioSource speaker_button1;
    public AudioSource speaker_button2;
    public AudioSource speaker_error;

    /// <summary>
    /// Set once a sample casing is accepted and not reset here, so the sample branch of
    /// CasingChecklist runs at most once.
    /// </summary>
    public bool samplePulled;  
    /// <summary>
    /// Set only for drug insertions and cleared at the end of injectorHost.injectVisuals; while
    /// set, a start press fails the checklist and plays the error sound.
    /// </summary>
    public bool inProgress;  //blocking move until active case injection is done
    /// <summary>
    /// Set for both sample and drug insertions and cleared at the end of injectorHost.insertCasing;
    /// while set, Interaction ignores the move button.
    /// </summary>
    public bool trueInProgress; //for drugs; inProgress is false by default for drug injection
                                //that's why it's the same as in, but forprocess of inserting drugs
    public bool tempPermitted1 = true;
    public bool tempPermitted2 = true;
    private Vector3 inside;
    private Vector3 outside;
    private Vector3 inside2;
    private Vector3 outside2;

    /// <summary>
    /// Latches the missing state so MissingCanister is started once per removal instead of every
    /// frame.
    /// </summary>
    private bool fs1;
    private bool allowed = true;
    private bool missing = true;
    private bool looping = true;

    //runtime...
    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        looping = true;

        data = GameObject.Find("standalone managers").GetComponent<lifeformData>();
        vessel = GameObject.Find("standalone managers").GetComponent<vesselHost>();
        blink = GameObject.Find("standalone managers").GetComponent<blinker>();
        host = GameObject.Find("standalone managers").GetComponent<injectorHost>();

        GameObject parent = this.gameObject;
        // Controls are found by sibling order: 0 start, 1 move, 2 canvas, 3 and 4 button speakers,
        // 5 area checker, 7 error speaker. Reordering the panel's children breaks these lookups.
        button_start = parent.transform.GetChild(0).gameObject;
        button_move = parent.transform.GetChild(1).gameObject;
        canvas = parent.transform.GetChild(2).gameObject;
        speaker_button1 = parent.transform.GetChild(3).gameObject.GetComponent<AudioSource>();
        speaker_button2 = parent.transform.GetChild(4).gameObject.GetComponent<AudioSource>();
        checker = parent.transform.GetChild(5).gameObject.GetComponent<areaChecker>();
        speaker_error = parent.transform.GetChild(7).gameObject.GetComponent<AudioSource>();

        text = canvas.transform.GetChild(0).GetComponent<TMP_Text>();
        // The pressed pose is the rest position with z set to 0, while outside keeps the original
        // z so Visuals can restore it.
        inside = new Vector3(button_start.transform.localPosition.x, button_start.transform.localPosition.y, 0.0f);
        outside = button_start.transform.localPosition;
        inside2 = new Vector3(button_move.transform.localPosition.x, button_move.transform.localPosition.y, 0.0f);
        outside2 = button_move.transform.localPosition;

        // Started by name so CheckIfMissing can stop it by name; Unity's string form of
        // StopCoroutine only stops coroutines started with a string.
        StartCoroutine("MissingCanister");
    }

    // Update is called once per frame
    void Update()
    {
        Interaction(); //button pressing functions
        CheckIfMissing(); //missing case status toggler
    }

    /************ Runtime functions ************/
    //this series of functions is for button interactions
    private void Interaction()
    {
        RaycastHit hit;

        if (gl.interactionAllowed_injector && Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance))
        {      
            // Start is refused while the arm is travelling, and move is refused while an insertion
            // runs. allowed stays false during the 0.1 s press animation, which debounces repeated
            // presses.
            if ((Input.GetButtonDown("Interact")) && (hit.collider.gameObject == button_start) && (allowed)&& (host.currentlyMoving == false))
            {            
                StartCoroutine(Button("start"));
                StartCoroutine(Visuals("start"));
            }
            if ((Input.GetButtonDown("Interact")) && (hit.collider.gameObject == button_move) && (allowed) && (trueInProgress == false))
            {
                StartCoroutine(Button("move"));
                StartCoroutine(Visuals("move"));
            }
        }
    }
    
    /// <summary>
    /// Remote entry points skip the raycast and the allowed, currentlyMoving and trueInProgress
    /// checks; Button still applies tempPermitted and the area checker.
    /// </summary>
    public void RemoteInteraction_Move()
    {
        StartCoroutine(Button("move"));
        StartCoroutine(Visuals("move"));
    }

    public void RemoteInteraction_Start()
    {
        StartCoroutine(Button("start"));
        StartCoroutine(Visuals("start"));
    }

    private void CheckIfMissing()
    {
        missing = (host.itemInCasing == false); //double ngative... given that host changes
        if (missing)
        {
            //NOTE: bool required for cycling, because this is recursively called in coroutine the whole time it's missing
            if (fs1 == false)
            {
                StopCoroutine("Armed");
                StartCoroutine("MissingCanister");
                fs1 = true;
            }
        }
        else
        {
            // This branch runs on every frame an item is present, so Armed is started again each
            // frame, and clearing fs1 rearms the missing branch for the next removal.
            StopCoroutine("MissingCanister");
            StartCoroutine("Armed");
            fs1 = false;
        }
    }

    //full stop if active case position is not equal to true
    //conditional on move; already preceeded by checking for trueInInsertion
    //object children hierarchy coroutine
    private void CasingChecklist()
    {
        // All four conditions must hold: arm at index 1, vessel arrived, item in casing and no
        // drug injection running. An alias matching neither branch below does nothing and plays no
        // sound.
        if ((host.injectorLocationIndex == 1) && (vessel.arrived == true) && missing == false && (inProgress == false))
        {
            if ((host.activeItem.alias == "case_sample") && (data.isConscious == false) && (samplePulled == false))
            {
                host.InitializeInsert("sample");
                samplePulled = true;
                trueInProgress = true;
            }
            if (host.activeItem.alias == "case_drugs")
            {
                // Drug casings must total exactly 100, so 60 nitro, 30 iso and 9 sevo sum to 99
                // and only play the error sound.
                if (host.activeCase.case_sum != 100)
                {
                    speaker_error.Play();
                }
                else
                {
                    host.InitializeInsert("drugs");
                    inProgress = true;
                    trueInProgress = true;
                }
            }
        }
        else
        {
            speaker_error.Play();
        }
    }

    IEnumerator Armed()
    {
        text.text = "";
        yield return new WaitForSeconds(0.5f);
        text.text = "ARMED";
    }

    IEnumerator MissingCanister()
    {
        // missing is rechecked only after a full 3 s cycle, but CheckIfMissing stops this
        // coroutine by name as soon as an item appears.
        while (missing)
        {
            text.text = "INSERT";
            yield return new WaitForSeconds(1.5f);
            text.text = "CANISTER";
            yield return new WaitForSeconds(1.5f);
            yield return null;
        }
    }

    //=========================== MECHANICAL FUNCTIONS ===========================
    public IEnumerator Visuals(string active)
    {
        switch(active)
        {
            case "start":

                speaker_button1.Play();
                allowed = false;
                button_start.transform.localPosition = inside;
                yield return new WaitForSeconds(0.1f);
                button_start.transform.localPosition = outside;
                allowed = true;
                break;

            case "move":

                speaker_button2.Play();
                allowed = false;
                button_move.transform.localPosition = inside2;
                yield return new WaitForSeconds(0.1f);
                button_move.transform.localPosition = outside2;
                allowed = true;
  
                break;

        }
    }

    public IEnumerator Button(string active)
    {
        // Defers the action to the frame after the press, while Visuals starts its press animation
        // immediately.
        yield return null;

        switch (active)
        {
            case "start":
                if (tempPermitted1)
                {
                    CasingChecklist();
                }
                break;

            case "move":
                if (tempPermitted2)
                {
                    if (checker.inside) //making sure injector slider bench is up in the air
                    {
                        host.MoveInjector();
                        // Move stays blocked for a fixed 0.68 s via tempPermitted2, whatever
                        // host.duration is, and blinker mutes the buttons for the same window.
                        StartCoroutine(delayed1());
                    }
                }
                break;

        }
    }

    IEnumerator delayed1()
    {
        blink.Blinker(true);
        tempPermitted2 = false;
        yield return new WaitForSeconds(0.68f);
        tempPermitted2 = true;
        blink.Blinker(false);
    }
}
