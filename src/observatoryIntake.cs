/*
 * Lets the player insert a held data item into an intake. Each frame, Insert checks for an
 * interact press aimed at this object, parents the item to insertPosition and starts a delayed
 * sequence. That sequence closes the latch and sets moving, so Movement slides insertPosition
 * every frame. It also silences the sample's whispers. It then completes the objective for an
 * unmarked sample, or starts an explosion countdown for a marked one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class observatoryIntake : MonoBehaviour
{
    public options opt;
    public objectiveManager objective;
    globalVariables gl;
    public Animator anim;
    public AudioSource speaker_latch;
    public AudioClip sound_latchOpen;
    public AudioClip sound_latchClose;

    public string insertedItem;
    public inventoryManager inventory;
    public AudioSource speaker;
    public AudioSource speaker_buildup;
    public explosionManager explosion;
    public AudioClip sound_pull;
    public GameObject trig_intake;
    public GameObject insertPosition;

    sampleBranch tempSampleBranch;
    public bool insertAllowed;

    public float velocity;

    bool moving;


    void Start()
    {
        // The intake object itself is the raycast target, and its mesh is hidden so only its
        // collider matters.
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        inventory = GameObject.Find("standalone managers").GetComponent<inventoryManager>();
        trig_intake = gameObject;
        trig_intake.GetComponent<MeshRenderer>().enabled = false;
    }

    void Update()
    {
        Insert();
        Movement();
    }

    public void Latch(string state)
    {
        // Any state other than open or close changes nothing.
        switch(state)
        {
            case "open":
                anim.SetBool("closing", false);
                anim.SetBool("opening", true);
                speaker_latch.PlayOneShot(sound_latchOpen);
                break;
            case "close":
                anim.SetBool("opening", false);
                anim.SetBool("closing", true);
                speaker_latch.PlayOneShot(sound_latchClose);
                break;
        }
    }

    void Insert()
    {
        // The raycast runs every frame, but only an Interact press in that frame, with the intake
        // within gl.interactionDistance, counts.
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out RaycastHit ray, gl.interactionDistance) && Input.GetButtonDown("Interact"))
        {
            if(ray.collider.gameObject == trig_intake && insertAllowed)
            {
                if(inventory.heldItem == "data")
                {
                    GameObject tempObj = inventory.obj;
                    itemBranch tempBranch = inventory.setBranch;

                    // The item is snapped to insertPosition's origin and rotation, so it travels
                    // with insertPosition as that moves.
                    tempObj.transform.parent = insertPosition.transform;
                    tempObj.transform.localPosition = new Vector3(0, 0, 0);
                    tempObj.transform.rotation = insertPosition.transform.rotation;
                    tempObj.transform.localScale = tempBranch.originalScale;
                    inventory.heldItem = "";
                    speaker.Play();
                    tempBranch.cldr.enabled = true;
                    tempBranch.obj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;

                    // Clearing insertAllowed and canBePickedUp makes the insertion one-way.
                    insertAllowed = false;
                    tempBranch.canBePickedUp = false;
 
                    tempSampleBranch = tempObj.GetComponent<sampleBranch>();
                    StartCoroutine(delay(0.5f));
                }
            }
        }
    }

    IEnumerator delay(float t)
    {
        yield return new WaitForSeconds(t);
        speaker.PlayOneShot(sound_pull);
        moving = true;
        Latch("close");
        tempSampleBranch.speaker_whispers.Stop();
        yield return new WaitForSeconds(2);
        // isMarked chooses the outcome, and both branches also close and lock the settings menu.
        if(!tempSampleBranch.isMarked)
        {
            objective.ObjectiveCompleted();
            opt.settingsAllowed = false;
            opt.viewing = false;
        }
        else
        {
            StartCoroutine(ExplosionSequence());
            opt.settingsAllowed = false;
            opt.viewing = false;
        }
    }

    void Movement()
    {
        if(moving)
        {
            // Vector3.down times -velocity points up, so a positive velocity raises insertPosition
            // by velocity units per second in local space.
            insertPosition.transform.localPosition += (Vector3.down * Time.deltaTime * -velocity);
        }
        
    }

    IEnumerator ExplosionSequence()
    {
        yield return new WaitForSeconds(2);
        speaker_buildup.Play();
        // Explode fires about 11.1 seconds after this coroutine starts, or 13.6 seconds after the
        // insert press.
        yield return new WaitForSeconds(9.11f);
        explosion.Explode();

    }
}
