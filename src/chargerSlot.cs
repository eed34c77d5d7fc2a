/*
 * Lets the player seat a held welder in a charging socket, and switches the charger on or off
 * depending on whether the socket holds anything. Each frame, Insert casts a ray from the player
 * camera. On an Interact press aimed at this trigger while the welder is held, it reparents the
 * welder under insertPosition and clears the inventory's held item. CheckInside then reads
 * insertPosition's child count to start or stop the idle sound, the welder branch and the charging
 * monitor. The fs1 and fs2 flags make each of those switches run once per change instead of every
 * frame. After each insert, a coroutine blocks further inserts and pickup of that item for 0.1
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class chargerSlot : MonoBehaviour
{
    private globalVariables gl;
    public AudioSource speaker_idle;
    public welderBranch welder;
    public chargingMonitor charger;
    public GameObject insertPosition;
    public string insertedItem;
    public inventoryManager inventory;
    public AudioSource speaker;
    public GameObject trig;
    public MeshCollider collider_trig;
    public GameObject insertParent;
    public bool insertAllowed;
    public bool available;
    private itemBranch temp_inventoryBranch;
    public bool inside;
    /// <summary>
    /// fs1 is set once the empty-socket actions have run, and fs2 once the occupied actions have
    /// run. Each one clears the other, so the next change of state fires again. Both start false,
    /// so whichever state holds on the first frame runs its actions.
    /// </summary>
    private bool fs1;
    private bool fs2;
    /// <summary>
    /// jankPreventer clears this for 0.1 seconds after an insert, and Insert ignores Interact while
    /// it is false.
    /// </summary>
    private bool jankPrevented = true;

    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        inventory = GameObject.Find("standalone managers").GetComponent<inventoryManager>();
        trig = gameObject;
        // The first child marks where an inserted item rests, and its child count is what
        // CheckInside reads. The speaker lives on the second child.
        insertPosition = trig.transform.GetChild(0).gameObject;
        insertParent = trig.transform.parent.gameObject;
        collider_trig = trig.GetComponent<MeshCollider>();
        // The trigger mesh is only an aim target, so its renderer is hidden while its collider
        // stays.
        trig.GetComponent<MeshRenderer>().enabled = false;
        speaker = trig.transform.GetChild(1).GetComponent<AudioSource>();
    }

    void Update()
    {
        Insert();
        CheckInside();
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
                            if (inventory.heldItem == "welder")
                            {
                                GameObject temp = inventory.obj;
                                itemBranch tempItem = inventory.setBranch;
                                temp_inventoryBranch = tempItem;
                                // Reparenting is what makes the welder count as inside. Update
                                // calls CheckInside right after Insert, so the socket reacts on
                                // the same frame.
                                temp.transform.parent = insertPosition.transform;
                                temp.transform.localPosition = new Vector3(
                                    0f,
                                    0f,
                                    0f
                                );
                                temp.transform.rotation = insertPosition.transform.rotation;
                                temp.transform.localScale = tempItem.originalScale;
                                inventory.heldItem = "";
                                speaker.Play();
                                tempItem.cldr.enabled = true;
                                tempItem.obj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                                StartCoroutine(jankPreventer());
                            }
                        }
                    }
                }
            }
        }
    }
    private void CheckInside()
    {
        // Empty socket: the trigger collider comes back so the socket can be aimed at again, and
        // charging stops once.
        if (insertPosition.transform.childCount == 0)
        {
            inside = false;
            collider_trig.enabled = true;
            if (fs1 == false)
            {
                speaker_idle.Stop();
                welder.PreventJank();
                charger.StopCharging();
                fs2 = false;
                fs1 = true;
            }
        }
        else
        {
            inside = true;
            // With an item inside, the trigger collider is off, so Insert's ray can no longer hit
            // the socket and a second insert is impossible until the item leaves.
            collider_trig.enabled = false;
            if (fs2 == false)
            {
                speaker_idle.Play();
                welder.prevented = false;
                charger.StartCharging();
                fs1 = false;
                fs2 = true;
            }
        }
    }
    private IEnumerator jankPreventer()
    {
        jankPrevented = false;
        temp_inventoryBranch.canBePickedUp = false;
        yield return new WaitForSeconds(0.1f);
        temp_inventoryBranch.canBePickedUp = true;
        jankPrevented = true;
    }
}
