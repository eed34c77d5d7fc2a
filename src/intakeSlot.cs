/*
 * Lets the player put a held case into a slot by aiming at this trigger and pressing Interact.
 * Only items with the alias case_drugs or case_sample are accepted. The case is moved under this
 * object's parent, and each frame the parent's child count decides whether the slot is free and
 * which alias is in it. Update inserts first and then runs both checks, so a new insertion shows
 * in available and insertedItem in the same frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class intakeSlot : MonoBehaviour {

    /// <summary>
    /// False only during the 0.1 second jankPreventer window, which blocks a second insert.
    /// </summary>
    private bool jankPrevented = true;
    globalVariables gl;
    public string insertedItem;
    public inventoryManager inventory;
    public AudioSource speaker;
    public GameObject scriptHolder;
    public MeshCollider collider_scriptHolder;
    public GameObject insertParent;
    itemBranch temp_inventoryBranch;

    public bool insertAllowed;
    public bool available;
    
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
        CheckAvailable();
        CheckInsertedItem();
    }

    void Insert() {
        
        RaycastHit hit;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance)) {
            if( Input.GetButtonDown("Interact") && hit.collider.gameObject == scriptHolder && insertAllowed && available && jankPrevented ) {
                if(inventory.heldItem == "case_drugs" || inventory.heldItem == "case_sample") {
                    GameObject tempObj = inventory.obj;
                    itemBranch branchScript = inventory.setBranch;
                    temp_inventoryBranch = branchScript;
                    // The case becomes a sibling of this trigger under insertParent, which raises
                    // the parent's child count to two and marks the slot full.
                    tempObj.transform.parent = insertParent.transform;
                    tempObj.transform.localPosition = new Vector3(0, 0, 0);
                    tempObj.transform.rotation = insertParent.transform.rotation;
                    // Restores the scale captured in itemBranch.Start, replacing the offset_scale
                    // applied at pickup.
                    tempObj.transform.localScale = branchScript.originalScale;
                    inventory.heldItem = "";
                    speaker.Play();
                    // Turns the collider back on after pickup disabled it, so the case can be
                    // aimed at again.
                    branchScript.cldr.enabled = true;
                    branchScript.obj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                    StartCoroutine(jankPreventer());
                }
            }
        }
    }
    void CheckAvailable() {
        // The trigger itself is one child of insertParent, so two children means a case is seated,
        // and the trigger's collider is switched off while it is.
        if(insertParent.transform.childCount == 2) {
            available = false;
            collider_scriptHolder.enabled = false;
        } else {
            available = true;
            collider_scriptHolder.enabled = true;
        }
    }
    void CheckInsertedItem() {
        if(!available) {
            // A reparented object is added after the trigger, so index 1 is the inserted case.
            GameObject getObject = insertParent.transform.GetChild(1).gameObject;
            itemBranch getBranch = getObject.GetComponent<itemBranch>();
            insertedItem = getBranch.alias;
            
        } else {
            insertedItem = "";
        }
    }
    IEnumerator jankPreventer() {
        jankPrevented = false;
        // Blocks pickup briefly so the same Interact press cannot take the case straight back into
        // the inventory.
        temp_inventoryBranch.canBePickedUp = false;
        yield return new WaitForSeconds(0.1f);
        temp_inventoryBranch.canBePickedUp = true;
        jankPrevented = true;
    }

}
