/*
 * Toggles the casing rack between two positions from a button the player looks at and presses. An
 * accepted press flips the lamp state, plays the click, and 0.1 s later MoveRack swaps the open
 * and close animator bools and plays the rack sound. MoveRack also sets activeRack to 2 when the
 * rack opens and to 1 when it closes. Presses are ignored for one second after each accepted one,
 * and LightStates reapplies the two lamp materials every frame from state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class caseButton : MonoBehaviour
{
    globalVariables gl;
    public GameObject trig_button;
    public Animator anim;

    public MeshRenderer light1;
    public MeshRenderer light2;
    public Material emission_red;
    public Material mat_void;

    public AudioSource speaker_button;
    public AudioSource speaker_rack;
    public AudioClip sound_open;
    public AudioClip sound_close;

    public bool open = true;
    bool allowed = true;
    /// <summary>
    /// The starting value of 2 matches open starting as true.
    /// </summary>
    public int activeRack = 2;
    bool state;

    // Start is called before the first frame update
    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
    }

    // Update is called once per frame
    void Update()
    {
        WaitForInteraction();
        LightStates();
    }

    private void WaitForInteraction()
    {
        RaycastHit hit;

        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            if (gl.interactionAllowed_casingRack && !gl.holdingWelder)
            {
                if (Input.GetButtonDown("Interact") && hit.collider.gameObject == trig_button)
                {
                    if (allowed == true)
                    {
                        // state starts false and open starts true, and each accepted press flips
                        // both (open 0.1 s later, well within the 1 s lockout), so state true goes
                        // with a closed rack.
                        state = !state;
                        speaker_button.Play();
                        StartCoroutine(moveAfterDelay());
                        StartCoroutine(jankPreventer());
                    }
                }
            }
        }
    }

    IEnumerator moveAfterDelay()
    {
        yield return new WaitForSeconds(0.1f);
        MoveRack();
    }

    void MoveRack()
    {
        if (!open)
        {
            anim.SetBool("close", false);
            anim.SetBool("open", true);
            speaker_rack.PlayOneShot(sound_open);
            open = true;
            activeRack = 2;
        }
        else
        {
            anim.SetBool("open", false);
            anim.SetBool("close", true);
            speaker_rack.PlayOneShot(sound_close);
            open = false;
            activeRack = 1;
        }
    }

    private void LightStates()
    {
        // Exactly one of the two lamps shows red at any time.
        if(state)
        {
            light1.material = emission_red;
            light2.material = mat_void;
        }
        else
        {
            light1.material = mat_void;
            light2.material = emission_red;
        }
    }

    IEnumerator jankPreventer()
    {
        allowed = false;
        yield return new WaitForSeconds(1f);

        allowed = true;
    }

}
