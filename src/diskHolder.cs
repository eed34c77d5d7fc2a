/*
 * Lets the player place a held disk into a rack, with each disk at its own position. Each frame,
 * Insert casts a ray from the player camera. On an Interact press aimed at this trigger with an
 * accepted disk in hand, it reparents the disk under holderParent at the position whose index is
 * the disk's slotIndex, then clears the held item. SetCollider enables the trigger only while one
 * of the five accepted disk names is held. The checking flag pauses that collider update during an
 * insert and for 0.3 seconds afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class diskHolder : MonoBehaviour
{
    private globalVariables gl;
    public string insertedItem;
    public inventoryManager inventory;
    public GameObject[] positions;
    public AudioSource speaker;
    public GameObject trig;
    public MeshCollider collider_trig;
    public GameObject insertParent;
    public GameObject holderParent;
    public bool insertAllowed;
    private itemBranch temp_inventoryBranch;
    private diskBranch temp_diskBranch;
    /// <summary>
    /// While false, SetCollider leaves the trigger collider as it is.
    /// </summary>
    private bool checking;
    private bool jankPrevented = true;

    void Start()
    {
        checking = true;
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        inventory = GameObject.Find("standalone managers").GetComponent<inventoryManager>();
        trig = gameObject;
        insertParent = trig.transform.parent.gameObject;
        collider_trig = trig.GetComponent<MeshCollider>();
        trig.GetComponent<MeshRenderer>().enabled = false;
    }

    void Update()
    {
        Insert();
        SetCollider();
    }
    private void Insert()
    {
        RaycastHit hit;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            if (Input.GetButtonDown("Interact"))
            {
                if (hit.collider.gameObject == trig)
                {
                    if (insertAllowed == true)
                    {
                        if (jankPrevented == true)
                        {
                            if (inventory.heldItem == "disk_alpha" || inventory.heldItem == "disk_beta" || inventory.heldItem == "disk_charlie"
                                || inventory.heldItem == "disk_delta" || inventory.heldItem == "disk_blank")
                            {
                                // Jank also clears this flag. Together they keep SetCollider,
                                // which runs right after Insert in this frame, from changing the
                                // collider for 0.3 seconds.
                                checking = false;
                                GameObject temp = inventory.obj;
                                temp_diskBranch = inventory.obj.GetComponent<diskBranch>();
                                // slotIndex picks the resting marker in positions, so every
                                // accepted disk needs a slotIndex within the array's range.
                                // Example: slotIndex 2 takes the local position and rotation of
                                // positions[2].
                                int tempIndex = temp_diskBranch.slotIndex;
                                itemBranch tempItem = inventory.setBranch;
                                temp_inventoryBranch = tempItem;
                                temp.transform.parent = holderParent.transform;
                                // The marker's local values are applied under holderParent, so the
                                // disk matches the marker only if the marker shares that parent.
                                temp.transform.localPosition = positions[tempIndex].transform.localPosition;
                                temp.transform.localRotation = positions[tempIndex].transform.localRotation;
                                temp.transform.localScale = tempItem.originalScale;
                                inventory.heldItem = "";
                                speaker.Play();
                                tempItem.cldr.enabled = true;
                                tempItem.obj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                                StartCoroutine(Jank());
                            }
                        }
                    }
                }
            }
        }
    }
    private void SetCollider()
    {
        if(checking == true)
        {
            if (inventory.heldItem == "disk_alpha" || inventory.heldItem == "disk_beta" || inventory.heldItem == "disk_charlie"
                                || inventory.heldItem == "disk_delta" || inventory.heldItem == "disk_blank")
            {
                // With the collider off, the camera ray passes through this trigger, so the rack
                // can be aimed at only while a disk is held.
                collider_trig.enabled = true;
            }
            else { collider_trig.enabled = false; }
        }
    }
    private IEnumerator Jank()
    {
        checking = false;
        // After the wait, SetCollider runs again. Because Insert cleared heldItem, the collider
        // then switches off.
        yield return new WaitForSeconds(0.3f);
        checking = true;
    }
}
