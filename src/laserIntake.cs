/*
 * Seats the held laser in its holder when the player aims at this trigger and presses Interact.
 * The laser is moved under the object named laser holder, its original scale is restored and the
 * inventory's heldItem is cleared. The trigger's collider is off whenever laserSlot reports the
 * laser inside, so it takes input only while the holder is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class laserIntake : MonoBehaviour {

    
    bool jankPrevented = true;
    globalVariables gl;
    public string insertedItem;
    public laserSlot slot;
    public inventoryManager inventory;
    public AudioSource speaker;
    public GameObject scriptHolder;
    public MeshCollider collider_scriptHolder;
    public GameObject insertParent;
    itemBranch temp_inventoryBranch;

    public bool insertAllowed;
    
    // Start is called before the first frame update
    void Start() {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        inventory = GameObject.Find("standalone managers").GetComponent<inventoryManager>();
        scriptHolder = this.gameObject;
        insertParent = scriptHolder.transform.parent.gameObject;
        collider_scriptHolder = scriptHolder.GetComponent<MeshCollider>();
        scriptHolder.GetComponent<MeshRenderer>().enabled = false;
        speaker = scriptHolder.transform.GetChild(0).GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update() {
        Insert();
        
        // laserBranch.JankPreventer sets insertAllowed true 0.3 s after it starts.
        DisableIfInside();
    }

    void Insert() {
        
        RaycastHit hit;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance)) {
            if( Input.GetButtonDown("Interact") && hit.collider.gameObject == scriptHolder && insertAllowed && jankPrevented && inventory.heldItem == "laser") {
                GameObject tempObj = inventory.obj;
                itemBranch branchScript = inventory.setBranch;
                temp_inventoryBranch = branchScript;
                // Looked up by name on each insert.
                GameObject getLaserHolder = GameObject.Find("laser holder");
                tempObj.transform.parent = getLaserHolder.transform;
                // The holder's own local position and rotation are copied onto the laser as local
                // values.
                tempObj.transform.localPosition = getLaserHolder.transform.localPosition;
                tempObj.transform.localRotation = getLaserHolder.transform.localRotation;
                tempObj.transform.localScale = branchScript.originalScale;
                inventory.heldItem = "";
                speaker.Play();
                branchScript.cldr.enabled = true;
                branchScript.obj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                // Briefly blocks pickup so the same Interact press does not take the laser
                // straight back.
                StartCoroutine(jankPreventer());
            }
        }
    }
    void DisableIfInside() {
        if(slot.inside) {
            this.gameObject.GetComponent<MeshCollider>().enabled = false;
        } else {
            this.gameObject.GetComponent<MeshCollider>().enabled = true;
        }
    }

    IEnumerator jankPreventer() {
        // While jankPrevented is false, Insert also rejects a second insert.
        jankPrevented = false;
        temp_inventoryBranch.canBePickedUp = false;
        yield return new WaitForSeconds(0.1f);
        temp_inventoryBranch.canBePickedUp = true;
        jankPrevented = true;
    }

}
