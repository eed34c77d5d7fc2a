/*
 * Plays the open or close sound and sets the opposing Animator bools so only one of "open" and
 * "close" is true.
 */
using UnityEngine;

public class vesselCoverBranch : MonoBehaviour
{
    public Animator anim;

    public AudioSource speaker;
    public AudioClip sound_open, sound_close;

    public void Open() {
      speaker.PlayOneShot(sound_open);

      anim.SetBool("close", false);
      anim.SetBool("open", true);
    }

    public void Close() {
      speaker.PlayOneShot(sound_close);

      anim.SetBool("open", false);
      anim.SetBool("close", true);
    }
}
