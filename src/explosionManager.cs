/*
 * Explode cuts the screen to black and locks looking, footsteps and movement. It then moves the
 * player to the world origin, plays the explosion sound, and three seconds later loads the
 * "exploded laboratory" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class explosionManager : MonoBehaviour
{
    public GameObject player;
    public AudioSource speaker_standalone;
    public AudioClip sound_explosion;
    public transition tranScript;
    public CharacterController cc;
    public MouseLook mouse;
    public footstep footsteps;

    public void Explode()
    {
        tranScript.CutToBlack();
        mouse.playerCanLookAround = false;
        footsteps.footstepsEnabled = false;
        // The CharacterController is disabled before the position is set, since an enabled
        // controller can override a direct transform change.
        cc.enabled = false;
        player.transform.position = new Vector3(0, 0, 0);
        speaker_standalone.PlayOneShot(sound_explosion);
        StartCoroutine(SceneTransition());
    }

    IEnumerator SceneTransition()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("exploded laboratory");
    }
}
