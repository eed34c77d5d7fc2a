using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the injector arm on its rail and runs the timed insert sequences for drug and sample
/// canisters. The canister that matters is always child index 1 under the casing or intake parent.
/// </summary>
public class injectorHost : MonoBehaviour
{
    //dependencies...
    //************* ARM INJECTOR AUDIO CLIPS, AND ITEM SENSORS *************

    public bool compatible; //handles vessel survivability and vital instability
    public death dead; //called to kill player for incompatible injections

    public injectorPanelBranch injectorButton; //foreign modules...
    public vesselHost vessel; //for requesting penult false for any item inserted, and reading variables
    public lifeformData data; //for initiating vital instability
    public carrierLeverBranch console; //to call top lever bypass
    public vesselCoverBranch cover; //to open cover when shutdown of vessel and being done with procedures
    public Animator anim; //arm movement anim branch

    public intakeSlot intake_true;  //controls interaction for instrument slots over drug canister intake
    public GameObject intake_parent; //generalization of instrument and casing slots

    public AudioSource speaker_struggle; //telegraphing user that there is someone struggling
    public AudioSource speaker_injectormove;
    public AudioSource speaker_insertCase;
    public AudioSource speaker_compressor;
    public AudioClip sound_insertDrugs;
    public AudioClip sound_insertSample;
    public AudioClip sound_pullData;
    public sampleBranch sample; //manager for sample case, to push sample to instrument console
    public AudioClip sound_removeCasing;


    /// <summary>
    /// Only 0 or 1 is ever used. MoveInjector flips it as soon as a move starts, so during travel
    /// it already names the destination end.
    /// </summary>
    public int injectorLocationIndex; //tracks which end of the rail arm is at
    public GameObject casing;  //sensor error capture


    public GameObject invis_front;
    public GameObject invis_end;

    public string itemAlias;
    public caseDetails activeCase;
    public itemBranch activeItem;
    public bool itemInCasing;

    public bool currentlyMoving;

    public GameObject interiorOrganism;

    //wiring for injector movement animation on rail
    public GameObject injectorParent;
    private Vector3 currentPos;
    private Vector3 nextPos;
    public Vector3 pos0;
    public Vector3 pos1;
    public float duration;
    private float elapsed;
    private bool moving;

    //runtime...
    void Update()
    {
        InjectorRailing(); //controls railing movement for animation
        CheckCasingSlot(); //status of insertion slot
        InvisWalls(); //moves colliders to ends of rail as opposed to colliding with ground upon arriving at end
    }

    /************ Runtime functions ************/
    private void CheckCasingSlot()
    {
        //activation of injector is what controls whether insertion slot status depends on item being populated with item
        if (casing.transform.childCount == 2)
        {
            //insertion slot is populated with item

            //setting up variables...
            itemBranch itb = casing.transform.GetChild(1).gameObject.GetComponent<itemBranch>();
            activeItem = itb; //manager of item is part of item gameOBject
            activeCase = casing.transform.GetChild(1).gameObject.GetComponent<caseDetails>(); //manager of casing data is part of item gameOBject too
            // The sample reference is only replaced when one is found. A drugs canister therefore
            // leaves the previous sample branch in place.
            if (casing.transform.GetChild(1).gameObject.GetComponent<sampleBranch>() != null)
            {
                //because vessels use samples, there's a special data block that the item will have on the card forcing manager to reset after player inputs sample data
                sample = casing.transform.GetChild(1).gameObject.GetComponent<sampleBranch>();
            }

            itemAlias = itb.alias;
            itemInCasing = true;
        }
        else
        {
            itemInCasing = false;
            itemAlias = ""; //set back to defaults i guess
        }
    }

    /// <summary>
    /// Pickup and further inserts are locked before the coroutine starts. Only the matching branch
    /// of insertCasing unlocks them again, so an alias other than "drugs" or "sample" leaves the
    /// slot locked.
    /// </summary>
    public void InitializeInsert(string alias) //if it passes on this step, means everything is okay
    {
        intake_true.insertAllowed = false;
        intake_parent.transform.GetChild(1).gameObject.GetComponent<itemBranch>().canBePickedUp = false;
        switch (alias)
        {
            case "drugs":
                StartCoroutine(insertCasing("drugs"));
                break;
            case "sample":
                StartCoroutine(insertCasing("sample"));
                break;
        }
    }

    public IEnumerator insertCasing(string alias)
    {   
        if (alias == "drugs")
        {
            // This must run before injectVisuals is started, because that coroutine reads
            // compatible about 7 seconds later to decide on death.
            CheckCompatibility();

            speaker_insertCase.PlayOneShot(sound_insertDrugs);
            anim.SetBool("pull drugs", false);
            anim.SetBool("insert drugs", true);
            // Each wait matches the length of the arm animation. The drugs path takes 2.2 + 10.2 +
            // 2.2 = 14.6 s. That covers the 4.78 + 2.15 + 2.15 = 9.08 s of injectVisuals, so the
            // casing is reset before the arm pulls out.
            yield return new WaitForSeconds(2.2f);

            speaker_compressor.Play();
            StartCoroutine(injectVisuals());
            yield return new WaitForSeconds(10.2f);

            speaker_insertCase.PlayOneShot(sound_removeCasing);
            anim.SetBool("insert drugs", false);
            anim.SetBool("pull drugs", true);
            yield return new WaitForSeconds(2.2f);

            injectorButton.trueInProgress = false;
            intake_true.insertAllowed = true;
            intake_parent.transform.GetChild(1).gameObject.GetComponent<itemBranch>().canBePickedUp = true;
        }
        if (alias == "sample")
        {
            speaker_insertCase.PlayOneShot(sound_insertSample);
            anim.SetBool("pull drugs", false);
            anim.SetBool("insert drugs", true);
            yield return new WaitForSeconds(2.2f);

            speaker_insertCase.PlayOneShot(sound_pullData);
            yield return new WaitForSeconds(3.44f);

            // The sample is received and the console is reset before the pull animation, while the
            // canister is still seated. The sample path totals 2.2 + 3.44 + 1.56 + 2.2 = 9.4 s.
            sample.ReceiveSample();
            console.ResetConsoleAfterSuccessfulPull();
            yield return new WaitForSeconds(1.56f);

            speaker_insertCase.PlayOneShot(sound_removeCasing);
            anim.SetBool("insert drugs", false); 
            anim.SetBool("pull drugs", true);
            yield return new WaitForSeconds(2.2f);

            injectorButton.trueInProgress = false;
            intake_true.insertAllowed = true;
            itemBranch itb = intake_parent.transform.GetChild(1).gameObject.GetComponent<itemBranch>();
            // Renaming the alias to "data" stops the panel checklist, which looks for
            // "case_sample", from pulling the same canister again.
            itb.alias = "data";
            itb.canBePickedUp = true;
        }
    }

    /// <summary>
    /// Amounts are compared with exact float equality against the active lifeform's entries. A
    /// canister left mid-way through a clear lerp holds a fractional value and will never match.
    /// </summary>
    public void CheckCompatibility()
    {
        caseDetails injectedCase = intake_parent.transform.GetChild(1).gameObject.GetComponent<caseDetails>();
        float nit = data.amount_nitro[data.activeIndex];
        float iso = data.amount_iso[data.activeIndex];
        float sev = data.amount_sevo[data.activeIndex];

        if (nit == injectedCase.case_nitro && iso == injectedCase.case_iso && sev == injectedCase.case_sevo)
        {   
            //give container, user's item to analysis
            compatible = true;
            
        }
        else
        {
            //kill user, container is incompatible, and will harm them
            compatible = false;
        }
    }

    public IEnumerator injectVisuals() //external visuals of injection mechanism
    {
        //check case information for debugging in event of bugs!
        caseDetails injectedCase = intake_parent.transform.GetChild(1).gameObject.GetComponent<caseDetails>(); //for the compartment and empty checker

        yield return new WaitForSeconds(4.78f); //extends to visual, wait for rise in insertion and inner organism to be removed

        // While the creature is conscious, the vessel breaking coroutine and the finale music are
        // stopped here, whatever the mix turns out to be.
        if (data.isConscious)
        { 
            interiorOrganism.SetActive(false);
            speaker_struggle.PlayOneShot(data.sound_struggle); //to signify someone struggling
            vessel.breaking = false;
            // StopCoroutine by name only stops a coroutine that was started by name on the same
            // behaviour.
            vessel.StopCoroutine("BreakingVessel");
            console.speaker_musicfinale.Stop();
        }

        injectedCase.inject_rate = 14f; 
        injectedCase.injecting = true;

        yield return new WaitForSeconds(2.15f); //2 seconds for injection of the drug

        // The player dies only when the mix is wrong and the creature is conscious. A wrong mix
        // into an unconscious creature just drains away.
        if (!compatible && data.isConscious)
        {
            speaker_compressor.Stop(); 
            dead.OnDeath();
        } 

        yield return new WaitForSeconds(2.15f);

        // A correct dose is what flips isConscious to false, and that in turn unlocks the sample
        // pull on the panel.
        if (compatible)
        {
            vessel.speaker_lifeform.Stop();
            data.isConscious = false;
        }

        injectedCase.ResetZero();
        injectedCase.injecting = false;
        // Clearing inProgress releases the panel's start checklist. trueInProgress is released
        // later, by insertCasing.
        injectorButton.inProgress = false;
    }


    /************ Movement functions ************/
    public void MoveInjector()
    {
        currentlyMoving = true;
        // A small random pitch between 0.9 and 1 keeps repeated moves from sounding identical.
        speaker_injectormove.pitch = Random.Range(0.9f, 1f);
        speaker_injectormove.Play(); //injector arm SFX
        //duration animation is the position of the injector as it glides along, so effectively controlling the animation also even controls colliders and everything
        if (injectorLocationIndex == 0)
        {
            elapsed = 0f;
            currentPos = pos0;
            nextPos = pos1;
            moving = true;
            injectorLocationIndex = 1; //index contains array of instrument selection, or current location of arm
        }
        else
        {
            elapsed = 0f;
            currentPos = pos1;
            nextPos = pos0;
            moving = true;
            injectorLocationIndex = 0; //index contains2 the arrays of colliders, signifying which one is active to the player, and which other to avoid
        }

        // currentlyMoving blocks the panel's start button for exactly duration seconds, which is
        // the same time the lerp takes to finish.
        StartCoroutine(delayed());
    }

    private void InjectorRailing()
    {
        //assigns the injector to travel between instrument slot (collider) and active insertion slot (which is just at end of it)
        //in the air, since no push booster (s) or solid support beams were buildable (T_T)
        if (moving)
        {
            elapsed += Time.deltaTime;
            // moving is never reset. Lerp clamps t to 1, so once elapsed passes duration the arm
            // simply stays parked at nextPos.
            float lerp = elapsed / duration;
            injectorParent.transform.localPosition = Vector3.Lerp(currentPos, nextPos, lerp);
        }
    }

    //some colliders do mistake, so there are two sets of colliders, only needing one to be active at any given time, as signified by injectorLocationIndex
    //hencer the False and 'and True' state of the conditional below. injectorLocationIndex is also used for keeping track of where the injector arm is
    //because the ends are specifically for cases of insertion
    private void InvisWalls()
    {
        // Only the wall at the far end from the arm is active, so the arm is blocked at whichever
        // end it has just left.
        if (injectorLocationIndex == 0)
        {
            invis_end.SetActive(true);
            invis_front.SetActive(false);
        }
        else
        {
            invis_end.SetActive(false);
            invis_front.SetActive(true);
        }
    }

    //*******================================ ELAPSED MECH VARIABLES FOR RELIABILITY =============
    //blocking movement of machine to where it doesn't register movement nor allowed other events?
    IEnumerator delayed()
    {
        // Waits the same duration as the rail lerp, so currentlyMoving clears when the arm
        // arrives.
        yield return new WaitForSeconds(duration);  //to block movement and other events while machine is hierarchy of child objects is in motion      
        
        currentlyMoving = false;
    }

    
    
}
