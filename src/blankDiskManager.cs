/*
 * Drops a blank disk once per arming: DropBlankDisk acts only while readyToFire is true and then
 * clears it, so later calls do nothing until something sets it again.
 */
using UnityEngine;

public class blankDiskManager : MonoBehaviour
{
    public Animator anim;
    public itemBranch blankDiskBranch;
    public bool readyToFire;
    public AudioSource speaker;

    public void DropBlankDisk()
    {
        if(readyToFire)
        {
            blankDiskBranch.originalScale = new Vector3(1f, 1f, 1f);
            anim.SetBool("falling", true);
            blankDiskBranch.canBePickedUp = true;
            speaker.Play();
            readyToFire = false;
        }
    }

}
