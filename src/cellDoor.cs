/*
 * Opens and closes a cell door through animator bools, with sounds. The preventer object is off
 * while the door is open and on while it is closed. BuzzerOpen, run as a coroutine, plays the
 * buzzer and cell audio and opens the door one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cellDoor : MonoBehaviour
{
    public Animator anim;
    public GameObject preventer;

    public AudioSource speaker_door;
    public AudioSource speaker_buzzer;
    public AudioSource speaker_cell;
    public AudioClip sound_open;
    public AudioClip sound_close;

    public IEnumerator BuzzerOpen()
    {
        Buzzer();
        speaker_cell.Play();
        yield return new WaitForSeconds(1f);
        Open();
    }

    public void Buzzer()
    {
        speaker_buzzer.Play();
    }

    public void Open()
    {
        speaker_door.PlayOneShot(sound_open);
        preventer.SetActive(false);

        // The opposite bool is cleared before the new one is set, so the animator never sees both
        // true.
        anim.SetBool("close", false);
        anim.SetBool("open", true);
    }

    public void Close()
    {
        speaker_door.PlayOneShot(sound_close);
        preventer.SetActive(true);

        anim.SetBool("open", false);
        anim.SetBool("close", true);
    }

}
