/*
 * Picks up items. When the player aims at an object with an itemBranch, presses Interact and has
 * an empty hand, the item moves under pos_held and its alias becomes heldItem. obj and setBranch
 * keep the held object for the intake scripts, which clear heldItem on insertion so the next
 * pickup is possible. Some aliases trigger extra events, and each frame heldItem is mirrored into
 * gl.holdingWelder, which laserSlot reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class inventoryManager : MonoBehaviour {

    public blankDiskManager blankDisk;
    public observatoryIntake obsIntake;
    
    bool allowed = true;
    globalVariables gl;
    public laserBranch laser;
    public GameObject obj;
    public itemBranch setBranch;
    bool fs;
    
    public string heldItem;
    public GameObject pos_held;
    public AudioSource speaker_pickup;

    public float rng_1;
    public float rng_2;

    // Start is called before the first frame update
    void Start() {
        obsIntake.insertAllowed = false;
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
    }

    // Update is called once per frame
    void Update() {
        WaitForPickup();
        CheckIfHoldingWelder();
    }
    void WaitForPickup() {
        RaycastHit hit;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance)) {
            // Pickup also depends on the delayed() window being closed and on the item's own
            // canBePickedUp flag, which the intake scripts clear briefly after an insert.
            if(gl.pickupAllowed && Input.GetButtonDown("Interact") && hit.collider.gameObject.GetComponent<itemBranch>() != null && heldItem == "" && allowed && hit.collider.gameObject.GetComponent<itemBranch>().canBePickedUp) {
                GameObject getObj = hit.collider.gameObject;
                itemBranch branch = getObj.GetComponent<itemBranch>();
                setBranch = branch;
                // The collider is disabled while held, so the camera ray passes through the held
                // item.
                branch.cldr.enabled = false;
                branch.transform.parent = null;
                branch.obj.transform.position = pos_held.transform.position;
                branch.transform.parent = pos_held.transform;
                branch.transform.localPosition = branch.offset_pos;
                branch.transform.localRotation = branch.offset_rot;
                branch.transform.localScale = branch.offset_scale;

                if(branch.usingOriginals) {
                     branch.originalPos = branch.obj.transform.localPosition;
                     branch.originalRot = branch.obj.transform.localRotation;
                     // Starts laserBranch.JankPreventer by name; it blocks the beam for 0.3 s and
                     // then allows laser insertion.
                     laser.StartCoroutine("JankPreventer");
                }

                branch.obj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                obj = branch.obj;
                heldItem = branch.alias;
                // Random.Range with floats includes both ends, so the pitch can be anywhere from
                // rng_1 to rng_2.
                speaker_pickup.pitch = Random.Range(rng_1, rng_2);
                speaker_pickup.PlayOneShot(branch.sound);

                // Only the first pickup of data does this: it disables pickups and, two seconds
                // later, opens the observatory latch and allows insertion there.
                if(heldItem == "data" && !fs) {
                    gl.pickupAllowed = false;
                    StartCoroutine(delayed2());
                    fs = true;
                }

                if(heldItem == "laser") {
                    blankDisk.DropBlankDisk();
                }
            }
        }
    }
    /// <summary>
    /// Blocks pickups for 0.2 seconds through the allowed flag.
    /// </summary>
    public IEnumerator delayed() {
        allowed = false;
        yield return new WaitForSeconds(0.2f);
        allowed = true;
    }
    IEnumerator delayed2() {
        yield return new WaitForSeconds(2f);
        obsIntake.Latch("open");
        obsIntake.insertAllowed = true;
    }

    void CheckIfHoldingWelder() {
        if(heldItem == "welder") {
            gl.holdingWelder = true;
        } else {
            gl.holdingWelder = false;
        }
    }
    

}
