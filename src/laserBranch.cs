/*
 * Drives the handheld data-pulling laser. CheckInput turns a held Interact into the holding flag,
 * and LaserBeam and Sound pass that flag on to the beam, the lights and the audio. PullData runs
 * pullLoop while the beam is aimed at trig_hole and the vessel has arrived. pullLoop lights the
 * cells one by one. Lighting index 6 copies the active lifeform's classes and marks the laser
 * full, which keeps the beam off until ClearData empties it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class laserBranch : MonoBehaviour {

    /// <summary>
    /// fs1/fs2 and fs3/fs4 are pairs of edge flags, so each start or stop action runs once per
    /// change rather than every frame.
    /// </summary>
    private bool fs1;
    bool fs2 = true;
    private bool fs3;
    bool fs4 = true;
    globalVariables gl;

    public vesselHost vessel;
    public lifeformData lifeform;
    public laserIntake slot;

    public GameObject trig_hole;
    public GameObject intake;
    public inventoryManager inventory;

    public GameObject[] cells;
    public GameObject beam;
    public Light lamp;
    public Light lamp2;

    public bool full;
    public float cellDelay;
    public AudioSource speaker_beam;
    public AudioSource speaker_switch;
    public AudioSource speaker_standalone;

    public AudioClip sound_on;
    public AudioClip sound_off;
    int previous;
    public AudioClip sound_beep;
    public bool holding;
    public bool allowed;
    public bool pulling;

    public string mainclass;
    public string subclass;

    void Start() {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        ClearData();
    }

    void Update() {
        CheckInput();
        LaserBeam();
        PullData();
        Sound();
    }

    void CheckInput() {
        bool condition = false;
        RaycastHit hit;
        // If the ray hits nothing, condition stays false, so aiming at empty space counts as not
        // aiming at the intake.
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance)) {
            if(hit.collider.gameObject == intake) {
                condition = true;
            } else {
                condition = false;
            }
        }
        // The beam cannot start while the player is aiming at the intake, so a press meant for
        // inserting the laser does not fire it.
        if(Input.GetButton("Interact") && inventory.heldItem == "laser" && !condition && allowed && !full) {
            holding = true;
        }
        if(Input.GetButtonUp("Interact")) {
            holding = false;
        }
        if(full) {
            holding = false;
            lamp.enabled = false;
            beam.SetActive(false);
        }
    }

    void LaserBeam() {
        if(holding) {
            beam.SetActive(true);
            lamp.enabled = true;
            lamp2.enabled = true;
        } else {
            beam.SetActive(false);
            lamp.enabled = false;
            lamp2.enabled = false;
        }
    }

    void PullData() {
        RaycastHit hit;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance) && holding && hit.collider.gameObject == trig_hole && vessel.arrived) {
            if(!fs1) {
                pulling = true;
                // Started by name so that StopCoroutine with the same name can stop it when the
                // aim, the hold or the arrival condition breaks.
                StartCoroutine("pullLoop");
                fs2 = false;
                fs1 = true;
            }
        } else {
            if(!fs2) {
                pulling = false;
                StopCoroutine("pullLoop");
                fs1 = false;
                fs2 = true;
            }
        }
    }
    void Sound() {
        if(holding && !full) {
            if(!fs3) {
                speaker_switch.PlayOneShot(sound_on);
                speaker_beam.Play();
                fs4 = false;
                fs3 = true;
            }
        } else {
            if(!fs4) {
                speaker_switch.PlayOneShot(sound_off);
                speaker_beam.Stop();
                fs3 = false;
                fs4 = true;
            }
        }
    }
    void SetData() {
        mainclass = lifeform.mainClass[lifeform.activeIndex];
        subclass = lifeform.subClass[lifeform.activeIndex];
    }

    public void ClearData() {
        previous = 0;
        full = false;
        mainclass = "";
        subclass = "";
        foreach(GameObject ob in cells) {
            ob.SetActive(false);
        }
    }

    IEnumerator pullLoop() {
        while(pulling) {
            // Starts from previous, the last lit index, so an interrupted pull resumes there. Each
            // cell waits cellDelay before lighting: with cellDelay 0.5, index 6 lights about 3.5 s
            // after a fresh pull begins.
            for (int i = previous; i < cells.Length; i++) {
                yield return new WaitForSeconds(cellDelay);
                cells[i].SetActive(true);
                previous = i;
                speaker_standalone.PlayOneShot(sound_beep);
                if(i == 6) {
                    SetData();
                    full = true;
                }
            }
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Blocks the beam for 0.3 s, then lets the laser intake accept an insert.
    /// </summary>
    public IEnumerator JankPreventer() {
        allowed = false;
        yield return new WaitForSeconds(0.3f);
        allowed = true;
        slot.insertAllowed = true;
    }
}
