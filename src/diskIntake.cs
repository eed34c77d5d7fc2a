/*
 * Runs a disk slot that accepts a held disk, slides it in, hands it to the reader and later slides
 * it back out. Each frame Update runs Interaction, Movement and ColliderManager in that order.
 * Inserting needs ejected to be true, which Start does not set. Interaction reparents the disk
 * under movementParent and starts a slide from posOut to posIn. After duration seconds,
 * insertDiskDelay passes the disk's diskBranch to reader and calls ReadDisk. EjectDisk slides the
 * disk to posOut_eject, and afterDelay then makes it pickable again and sets ejected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class diskIntake : MonoBehaviour
{
    private globalVariables gl;
    public diskReader reader;
    public inventoryManager inventory;
    
    public GameObject trig;
    private MeshCollider trig_cldr;
    public bool ejected;
    public diskBranch branch;
    public AudioSource speaker;
    public AudioClip sound_insert;
    public AudioClip sound_eject;
    public AudioClip sound_beep;

    // Movement values
    public GameObject movementParent;
    public GameObject diskObj;
    public Vector3 currentPos;
    public Vector3 nextPos;
    public Vector3 posIn;
    public Vector3 posOut;
    public Vector3 posOut_eject;
    public float duration;
    /// <summary>
    /// Seconds since the current slide began; each insert and eject resets it to 0 so Movement
    /// restarts from currentPos.
    /// </summary>
    private float elapsed;
    private bool rotating;
    /// <summary>
    /// Nothing in this class clears moving, so Movement keeps running after a slide ends. Lerp
    /// clamps its fraction to 1, so the parent simply stays at nextPos.
    /// </summary>
    private bool moving;
    
    // Miscellaneous
    public bool inserted;
    /// <summary>
    /// Kept false for the whole insert slide by insertDiskDelay, so EjectDisk does nothing until
    /// ReadDisk has run.
    /// </summary>
    public bool ejectAllowed;
    
    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        inserted = false;
        trig_cldr = trig.GetComponent<MeshCollider>();
    }
    
    void Update()
    {
        Interaction();
        Movement();
        ColliderManager();
    }

    void Interaction()
    {
        RaycastHit hit;
        // Only the first collider along the camera's forward ray, within gl.interactionDistance,
        // is tested against trig.
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            if (Input.GetButtonDown("Interact"))
            {
                if (hit.collider.gameObject == trig)
                {
                    if (ejected)
                    {
                        // Only these five item names are accepted, and any other held item is
                        // ignored.
                        if (inventory.heldItem == "disk_alpha" || inventory.heldItem == "disk_beta" || inventory.heldItem == "disk_charlie" || inventory.heldItem == "disk_delta" || inventory.heldItem == "disk_blank")
                        {
                            speaker.PlayOneShot(sound_insert);
                            // Custom statement that puts the disk in the slot and moves it accordingly
                            diskObj = inventory.obj;
                            diskObj.GetComponent<itemBranch>().canBePickedUp = false;
                            inventory.heldItem = "";
                            diskObj.transform.parent = movementParent.transform;
                            // Zeroing the local transform puts the disk at movementParent's
                            // origin, so moving the parent moves the disk.
                            diskObj.transform.localPosition = new Vector3(0, 0, 0);
                            diskObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
                            diskObj.transform.localScale = new Vector3(1, 1, 1);
                            branch = diskObj.GetComponent<diskBranch>();
                            diskObj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                            // This waits the same duration as the slide, so the reader opens once
                            // the disk is in.
                            StartCoroutine(insertDiskDelay());
                            currentPos = posOut;
                            nextPos = posIn;
                            elapsed = 0;
                            moving = true;
                            ejected = false;
                            inserted = true;
                        }
                    }
                }
            }
        }
    }

    public void EjectDisk()
    {
        if (inserted)
        {
            if (ejectAllowed)
            {
                speaker.PlayOneShot(sound_eject);
                // afterDelay waits duration, the slide's own length. With duration 0.5 and 0.1 s
                // frames, percent grows 0.2 per frame and reaches 1 after five frames, about when
                // afterDelay fires.
                StartCoroutine(afterDelay());
                currentPos = posIn;
                nextPos = posOut_eject;
                elapsed = 0;
                moving = true;
                inserted = false;
            }
        }
    }

    public void ColliderManager()
    {
        // The three checks amount to enabling the trigger only when ejected is true and
        // movementParent has no children. It stays off while a disk is in, while one is sliding,
        // and while an ejected disk waits to be taken.
        if (ejected == true)
        {
            if (movementParent.transform.childCount != 0)
            {
                trig_cldr.enabled = false;
            }
        }
        if (ejected == true)
        {
            if (movementParent.transform.childCount == 0)
            {
                trig_cldr.enabled = true;
            }
        }
        if (ejected == false)
        {
            trig_cldr.enabled = false;
        }
    }
    
    void Movement()
    {
        if (moving)
        {
            elapsed += Time.deltaTime;
            // Example: duration 2, elapsed 0.5 gives percent 0.25, a quarter of the way from
            // currentPos to nextPos.
            float percent = elapsed / duration;
            movementParent.transform.localPosition = Vector3.Lerp(currentPos, nextPos, percent);
        }
    }

    IEnumerator afterDelay()
    {
        yield return new WaitForSeconds(duration);
        // Custom statements that enable the disk to be grabbed and handles the collider properly
        itemBranch itmbr = movementParent.transform.GetChild(0).GetComponent<itemBranch>();
        itmbr.canBePickedUp = true;
        itmbr.obj.GetComponent<MeshCollider>().enabled = true;
        // ColliderManager reopens the slot only once the disk has also been taken off
        // movementParent.
        ejected = true;
    }

    IEnumerator insertDiskDelay()
    {
        ejectAllowed = false;
        yield return new WaitForSeconds(duration);
        ejectAllowed = true;
        // The branch is handed over only here, after the slide, so ReadDisk reads the disk just
        // inserted.
        reader.activeBranch = branch;
        reader.ReadDisk();
    }
}
