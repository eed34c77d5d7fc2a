using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the instrument's revolver and its data canvases. navIndex selects the chemical the lever
/// pours: 0 nitro, 1 iso, 2 sevo.
/// </summary>
public class instrumentHost : MonoBehaviour
{
    //declaration...
    public GameObject canvasParent_insertSample;
    public GameObject canvasParent_details;
    public intakeSlot instrumentIntakeSlot;
    public GameObject[] canvas_details;
    public GameObject[] navigators;

    public instrumentButton[] buttons;

    public AudioSource speaker_monitor;
    public AudioSource speaker_revolver;
    public AudioSource speaker_casingHolder;
    public AudioSource speaker_computer;
    public AudioClip sound_revolverspin;

    public int navIndex;
    public bool bootupFinished;
    public bool dataAvailable;

    //wiring for revolver movement animation
    public GameObject revolver; //the holder hierarchy
    public Quaternion currentRot; //starting position
    public Quaternion nextRot; //ending position (rotation, in this case)
    public float duration;
    private float elapsed; //during runtime, this will incline (t_t), up until it meets duration, then movement will stop. how movement is call of duration.
    private bool rotating;

    //runtime...
    // Start is called before the first frame update
    void Start()
    {
        ReturnStart();
    }

    public void ReturnStart()
    {
        // Starts at 2, so sevo is the first active chemical after bootup.
        navIndex = 2;
        canvasParent_insertSample.SetActive(true); //to coninuously enable sample start block
        foreach (GameObject canvas in canvas_details)
        {
            canvas.SetActive(false);
        }
        foreach (GameObject navigator in navigators)
        {
            navigator.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        RevolverRotation();
    }

    /************ Function calls ************/

    //called this way externally so casingHolder script can call this randomly at intervals
    public void MechSound()
    {
        speaker_casingHolder.Play(); //////////////////// CASING HOLDER SFX ////////////////////

    }

    public IEnumerator StartupSequence()
    {
        ////////////////////////////////////// COMPUTER SACRED RELIGON AUDIO
        speaker_computer.Play();
        yield return new WaitForSeconds(1.16f);

        //technical...
        canvasParent_insertSample.SetActive(false);
        canvasParent_details.SetActive(true);

        //visuals...
        dataAvailable = true;
        // The canvases switch on 0.07 s apart. The revolver bootup is started together with the
        // last one.
        for (int i = 0; i < canvas_details.Length; i++)
        {
            canvas_details[i].SetActive(true);
            if (i == canvas_details.Length - 1)
            {
                StartCoroutine(RevolverBootup());
            }
            yield return new WaitForSeconds(0.07f);
        }
    }

    public IEnumerator RevolverBootup()
    {
        yield return null;
        ///////////////////////////////////////////////////////////////////////////////// MECHANICAL SACRED RELIGION AUDIO
        elapsed = 0.0f;
        // Each step adds 120 degrees about z, so three steps make one full turn, for example 0 to
        // 120 to 240 to 360.
        currentRot = revolver.transform.localRotation; //get the current local rotation
        var angle_z = (currentRot.eulerAngles.z + 120f); //past rotation + requested extra angle
        // nextRot.x and nextRot.y are quaternion components that are being fed in as Euler angles.
        nextRot = Quaternion.Euler(nextRot.x, nextRot.y, angle_z); //keep existing xy position, but add to z extra angle
        rotating = true; //to start whlie loop of runtime function movement from currentCoordinate to nextCoordinate
        speaker_revolver.pitch = Random.Range(0.92f, 1f);
        speaker_revolver.PlayOneShot(sound_revolverspin);
        yield return new WaitForSeconds(0.4f);


        // elapsed is reset without a new lerp start. Each 0.4 s step assumes the previous turn has
        // finished within duration.
        elapsed = 0.0f;
        currentRot = revolver.transform.localRotation; //get the current local rotation
        angle_z = (currentRot.eulerAngles.z + 120f); //past rotation + requested extra angle
        nextRot = Quaternion.Euler(nextRot.x, nextRot.y, angle_z); //keep existing xy position, but add to z extra angle
        speaker_revolver.pitch = Random.Range(0.92f, 1f);
        speaker_revolver.PlayOneShot(sound_revolverspin);
        yield return new WaitForSeconds(0.4f);


        elapsed = 0.0f;
        currentRot = revolver.transform.localRotation; //get the current local rotation
        angle_z = (currentRot.eulerAngles.z + 120f); //past rotation + requested extra angle
        nextRot = Quaternion.Euler(nextRot.x, nextRot.y, angle_z); //keep existing xy position, but add to z extra angle
        speaker_revolver.pitch = Random.Range(0.92f, 1f);
        speaker_revolver.PlayOneShot(sound_revolverspin);

        navigators[navIndex].SetActive(true);

        yield return new WaitForSeconds(0.25f); //once made sure the revolver is stopped, pass to next library of button instructions aka functions {states}

        // Bootup ends by enabling every instrument button. bootupFinished also lets the lever move
        // the holder and play the pour effects.
        bootupFinished = true;
        InstrumentButtons("enable");
    }

    //when entering simulation, navigator will be at sample index, and when insertion of sample, bray will call for locking
    public IEnumerator Navigation()
    {
        // Only the navigation button is locked, for 0.25 s. A duration longer than that lets a new
        // turn start before the previous one ends.
        buttons[0].tempPermitted = false;


        //rotate
        elapsed = 0.0f;
        currentRot = revolver.transform.localRotation; //get the current local rotation
        var angle_z = (currentRot.eulerAngles.z + 120f); //past rotation + requested extra angle
        nextRot = Quaternion.Euler(nextRot.x, nextRot.y, angle_z); //keep existing xy position, but add to z extra angle
        rotating = true; //to start whlie loop of runtime function movement from currentCoordinate to nextCoordinate
        speaker_revolver.pitch = Random.Range(0.92f, 1f);
        speaker_revolver.PlayOneShot(sound_revolverspin);



        //nav index
        if (navIndex != 0)
        {
            navIndex--;
        }
        else
        {
            navIndex = 2;
        }
        foreach (GameObject holder in navigators)
        {
            holder.SetActive(false);
        }
        navigators[navIndex].SetActive(true); //to dictate index of letter turned on, if at all, for the data view

        yield return new WaitForSeconds(0.25f);
        buttons[0].tempPermitted = true;
    }

    private void RevolverRotation()
    {
        if (rotating)
        {
            elapsed += Time.deltaTime;
            // Lerp clamps t at 1, so the revolver rests at nextRot after duration.
            float lerp = elapsed / duration; //keeps track of elapsed time
            revolver.transform.localRotation = Quaternion.Lerp(currentRot, nextRot, lerp);
        }
    }

    //Active
    public void Slot(string state)
    {
        switch (state)
        {
            case "enable":

                instrumentIntakeSlot.insertAllowed = true;
                instrumentIntakeSlot.transform.parent.transform.GetChild(1).gameObject.GetComponent<itemBranch>().canBePickedUp = true;

                break;


            case "disable":

                instrumentIntakeSlot.insertAllowed = false;
                instrumentIntakeSlot.transform.parent.transform.GetChild(1).gameObject.GetComponent<itemBranch>().canBePickedUp = false;

                break; 

        }
    }

    public void InstrumentButtons(string state)
    {
        switch (state)
        {
            case "enable":

                foreach (instrumentButton it in buttons)
                {
                    it.inputPermitted = true;
                }

                break;

            case "disable":

                foreach (instrumentButton it in buttons)
                {
                    it.inputPermitted = false;
                }

                break;
        }
    }
}
