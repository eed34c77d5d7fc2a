/*
 * Drives the two airlock doors, exterior and inner, each with its own animator, blocking object
 * and audio source. Open and Close take the door name and, for that door only, set the animator's
 * "opening" and "closing" bools opposite to each other, switch the blocking object and play the
 * matching clip once. Both doors share the same pair of clips.
 */
using UnityEngine;

public class airlockHost : MonoBehaviour
{
    public Animator anim_exterior;
    public Animator anim_inner;
    /// <summary>
    /// Active while a door is closed: Open hides it and Close shows it again.
    /// </summary>
    public GameObject preventer_inner;
    public GameObject preventer_exterior;
    public AudioClip sound_open;
    public AudioClip sound_close;
    public AudioSource speaker_exterior;
    public AudioSource speaker_inner;



    /// <summary>
    /// door must be "exterior" or "inner"; any other value does nothing.
    /// </summary>
    public void Open(string door)
    {
        switch (door)
        {
            case "exterior":
                anim_exterior.SetBool("opening", true);
                anim_exterior.SetBool("closing", false);
                preventer_exterior.SetActive(false);
                speaker_exterior.PlayOneShot(sound_open);
                break;

            case "inner":
                anim_inner.SetBool("opening", true);
                anim_inner.SetBool("closing", false);
                preventer_inner.SetActive(false);
                speaker_inner.PlayOneShot(sound_open);
                break;
        }

    }

    /// <summary>
    /// Mirror of Open: clears opening and sets closing, so after either call the two bools differ.
    /// Any name other than "exterior" or "inner" does nothing.
    /// </summary>
    public void Close(string door)
    {
        switch (door)
        {
            case "exterior":
                anim_exterior.SetBool("opening", false);
                anim_exterior.SetBool("closing", true);
                preventer_exterior.SetActive(true);
                speaker_exterior.PlayOneShot(sound_close);
                break;

            case "inner":
                anim_inner.SetBool("opening", false);
                anim_inner.SetBool("closing", true);
                preventer_inner.SetActive(true);
                speaker_inner.PlayOneShot(sound_close);
                break;
        }
    }
    
}
