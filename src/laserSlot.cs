/*
 * Controls the analyzer's lever and the laser that slides in and out with it. Lowering the lever
 * locks the laser in place. Raising it resets the axes, points, layers and laser data, and plays a
 * shutdown sound if the layer analysis has just finished. Movement interpolates both lever and
 * laser, and JankPreventer blocks the lever for the length of the swing. Clicking the locked laser
 * only plays its attempt clip. inside comes from the holder's child count; laserIntake reads it,
 * and it also gates the lever.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class laserSlot : MonoBehaviour {

    globalVariables gl;
    public axisHost axises;
    public dataManager data;
    public itemBranch laserBranch;
    bool done = true;

    public GameObject trig_lever;
    public GameObject leverHinge;
    public GameObject laserHolder;
    bool locked = true;
    public pointBranch[] points;
    public layerHost layers;
    public laserBranch laserscript;

    public AudioSource speaker_shutdown;

    public AudioSource speaker_lever;
    public AudioClip sound_leverdown;
    public AudioClip sound_leverup;

    public Quaternion rotUp;
    public Quaternion rotDown;

    private Quaternion currentRot;
    private Quaternion nextRot;
    public float duration_lever;
    private float elapsed_lever;

    public GameObject laserObject;

    public GameObject laser;

    public Vector3 posIn;
    public Vector3 posOut;
    private Vector3 currentPos;
    private Vector3 nextPos;
    public float duration_laser;
    private float elapsed_laser;
    private bool moving;
    public bool isDown;
    bool allowed = true;
    public bool inside = true;

    // Start is called before the first frame update
    void Start() {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        
    }

    // Update is called once per frame
    /// <summary>
    /// The Update order matters: PickupState runs before Interaction, so this frame's lock uses the
    /// last frame's isDown.
    /// </summary>
    void Update() {
        PickupState();
        Interaction();
        Movement();
        Attempt();
        CheckCasing();
    }

    void Interaction() {
        RaycastHit hit;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance)) {
            // The lever needs analyzer interaction enabled, no welder in hand, the laser seated
            // and no analysis in progress. inside comes from the previous frame's CheckCasing.
            if(gl.interactionAllowed_analyzer && !gl.holdingWelder && Input.GetButtonDown("Interact") && hit.collider.gameObject == trig_lever && allowed && inside && !data.inProgress) {
                Lever();
            }
        }
    }
    void Lever() {
        // When isDown is true, this press raises the lever and clears everything left by the
        // previous analysis.
        if(isDown) {
            axises.ResetPositions();
            data.SetMain();
            if(layers.justFinished) {
                data.speaker_computer.Stop();
                speaker_shutdown.Play();
                layers.justFinished = false;
            }
            foreach(pointBranch point in points) {
                point.ClearPoint();
            }
            layers.ClearLayers();
            laserscript.ClearData();
            speaker_lever.PlayOneShot(sound_leverup);
            currentRot = leverHinge.transform.localRotation;
            nextRot = rotUp;
            currentPos = laser.transform.localPosition;
            nextPos = posOut;
            elapsed_lever = 0;
            elapsed_laser = 0;
            moving = true;
            isDown = false;
            data.CheckLaserData();
            StartCoroutine(JankPreventer());
        } else {
            speaker_lever.PlayOneShot(sound_leverdown);
            currentRot = leverHinge.transform.localRotation;
            nextRot = rotDown;
            currentPos = laser.transform.localPosition;
            nextPos = posIn;
            elapsed_lever = 0;
            elapsed_laser = 0;
            moving = true;
            isDown = true;
            data.CheckLaserData();
            StartCoroutine(JankPreventer());
        }
    }

    void Movement() {
        if(moving) {
            elapsed_lever += Time.deltaTime;
            // Lerp clamps t to 0..1, so once the duration has passed, each frame keeps assigning
            // the target. With duration_lever 0.4, the hinge is halfway 0.2 s after the press.
            float percent_lever = elapsed_lever / duration_lever;
            leverHinge.transform.localRotation = Quaternion.Lerp(currentRot, nextRot, percent_lever);

            elapsed_laser += Time.deltaTime;
            float percent_laser = elapsed_laser / duration_laser;
            laser.transform.localPosition = Vector3.Lerp(currentPos, nextPos, percent_laser);
        }
    }

    void PickupState() {
        if(isDown) {
            locked = true;
            // While the lever is down, the laser cannot be picked up, and Attempt answers clicks
            // on it instead.
            laserBranch.canBePickedUp = false;
        } else {
            locked = false;
            laserBranch.canBePickedUp = true;
        }
    }

    void CheckCasing() {
        // One child means the laser is seated under the holder.
        if(laserHolder.transform.childCount == 1) {
            inside = true;
        } else {
            inside = false;
        }
    }


    void Attempt() {
        RaycastHit hit;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance)) {
            if(gl.interactionAllowed_analyzer && !gl.holdingWelder && Input.GetButtonDown("Interact") && hit.collider.gameObject == laserObject && locked && done) {
                float pitch = Random.Range(0.95f, 1f);
                // Plays the laser's attempt clip on the inventory's pickup speaker at a slightly
                // varied pitch.
                GameObject.Find("standalone managers").GetComponent<inventoryManager>().speaker_pickup.pitch = pitch;
                GameObject.Find("standalone managers").GetComponent<inventoryManager>().speaker_pickup.PlayOneShot(laserBranch.attempt);
                StartCoroutine(jank2());
            }
        }
    }
    /// <summary>
    /// Limits the attempt sound to one every 0.3 seconds.
    /// </summary>
    IEnumerator jank2() {
        done = false;
        yield return new WaitForSeconds(0.3f);
        done = true;
    }
    IEnumerator JankPreventer() {
        allowed = false;
        yield return new WaitForSeconds(duration_lever);
        // Applies the pickup lock again once the swing time has passed, before the lever accepts
        // input again.
        PickupState();
        allowed = true;
    }

}
