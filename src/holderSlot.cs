using UnityEngine;

/// <summary>
/// Sits on a slot's trigger child, and the parent object is the slot. With only this trigger as a
/// child, the slot is empty. An inserted casing becomes the second child, at index 1.
/// </summary>
public class holderSlot : MonoBehaviour
{
    private globalVariables gl;
    public int slotIndex;
    public caseButton caseManager;
    public bool available;
    private GameObject slot;
    private GameObject scriptHolder;
    public AudioSource speaker_standalone;
    public AudioClip sound_insert;
    public inventoryManager inventory;

    private void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        caseManager = GameObject.Find("case holder button").GetComponent<caseButton>();
        slot = gameObject.transform.parent.gameObject;
        scriptHolder = gameObject;
        // Only the renderer is hidden. The collider stays active so the raycast can still hit it.
        scriptHolder.GetComponent<MeshRenderer>().enabled = false;
    }

    void Update()
    {
        Insert();
        Check();
        // Insert runs before Check, so it sees available from the previous frame. A casing
        // inserted now is counted by Check straight after.
        CasingPermissions(); // Used to handle the casing pick up permissions based on case rack index; no other rack can be accessed while one is active
    }

    void Insert()
    {
        RaycastHit hit;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            if (Input.GetButtonDown("Interact"))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    if (available)
                    {
                        // Only the slot whose slotIndex equals caseManager.activeRack accepts a
                        // casing.
                        if (hit.collider.gameObject.GetComponent<holderSlot>().slotIndex == caseManager.activeRack)
                        {
                            // Only these two casing items can be inserted.
                            if (inventory.heldItem == "case_drugs" || inventory.heldItem == "case_sample")
                            {
                                GameObject objectToInsert = inventory.obj;
                                itemBranch objectToInsertItemBranch = inventory.setBranch;
                                // Custom statement that handles the insertion process - parent item, put transform back to original, play sound, etc.
                                objectToInsert.transform.parent = slot.transform;
                                objectToInsert.transform.localPosition = new Vector3(0, 0, 0);
                                objectToInsert.transform.rotation = slot.transform.rotation;
                                // Restores the scale stored on the item, since the held scale may
                                // differ.
                                objectToInsert.transform.localScale = objectToInsertItemBranch.originalScale;
                                speaker_standalone.PlayOneShot(sound_insert);
                                inventory.heldItem = "";
                                // The collider goes back on so the casing can be hit and picked up
                                // later.
                                objectToInsertItemBranch.cldr.enabled = true;
                                inventory.obj = null;
                                objectToInsertItemBranch.obj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                                inventory.StartCoroutine("delayed");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only a casing in the active rack can be picked up. For example, with activeRack 2, a casing
    /// in slot 1 is locked.
    /// </summary>
    void CasingPermissions()
    {
        // Assumes at most one casing per slot. Child 1 is the casing because child 0 is this
        // trigger.
        if (slot.transform.childCount == 2)
        {
            itemBranch casing = slot.transform.GetChild(1).gameObject.GetComponent<itemBranch>();
            if (caseManager.activeRack != slotIndex)
            {
                casing.canBePickedUp = false;
            }
            if (caseManager.activeRack == slotIndex)
            {
                casing.canBePickedUp = true;
            }
        }
    }

    void Check()
    {
        // No item is in the slot, so the slot is available for an insert; activates raycast checking
        if (slot.transform.childCount == 1)
        {
            available = true;
        } else
        // An item is in the slot, so the slot is not available for an insert; disables raycast checking
        {
            available = false;
        }
    }
}
