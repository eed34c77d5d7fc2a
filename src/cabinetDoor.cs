/*
 * Toggles a cabinet door when the player looks at its handle and presses Interact. Every frame, a
 * ray from the player camera, limited to the global interaction distance, is tested against the
 * handle. A toggle also needs casing-rack interaction to be allowed and the welder not to be held.
 * Each toggle swaps the open and close animator bools, plays the matching sound, and blocks
 * further toggles for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cabinetDoor : MonoBehaviour
{
    globalVariables gl;
    public GameObject door;
    public GameObject trig_handle;

    public Animator anim;

    public AudioSource speaker;
    public AudioClip sound_open;
    public AudioClip sound_close;

    public bool open;
    public bool allowed = true;

    // Start is called before the first frame update
    void Start()
    {
        // The globals are found by object name; every Update depends on this, so that object must
        // exist when Start runs.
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
            if (gl.interactionAllowed_casingRack && !gl.holdingWelder)
            {
                if (Input.GetButtonDown("Interact") && hit.collider.gameObject == trig_handle)
                {
                    if (allowed == true)
                    {
                        MoveDoor();
                        StartCoroutine(jankPreventer());
                    }
                }
            }
        }
    }

    private void MoveDoor()
    {
        if (!open)
        {
            // The opposite bool is cleared first so the animator never sees both set.
            anim.SetBool("close", false);
            anim.SetBool("open", true);
            speaker.PlayOneShot(sound_open);
            open = true;
        }
        else
        {
            anim.SetBool("open", false);
            anim.SetBool("close", true);
            speaker.PlayOneShot(sound_close);
            open = false;
        }
    }

    private IEnumerator jankPreventer()
    {
        // Blocks further toggles so that one press cannot retrigger before the animation has had a
        // second to run.
        allowed = false;
        yield return new WaitForSeconds(1f);

        allowed = true;
    }
}
