/*
 * Scripts the final scene. Start freezes the player, and WakeUp plays a fade sequence, then places
 * the player at pos_standing and gives back control. Coming near distanceChecker starts the engine
 * sound once. OnTrainEnter parents the player to the train and runs EndSequence, which fades the
 * audio, rolls the credits and loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class labExplosionHost : MonoBehaviour {

    public GameObject player;
    public GameObject pos_standing;
    public transition tranScript;
    public AudioSource speaker_ambexplosion;
    public AudioSource speaker_engine;
    public AudioSource speaker_squeak;
    public GameObject distanceChecker;
    public float threshold;
    bool fs;
    public Animator anim;
    public GameObject inviswall;
    public GameObject trainparent;
    public CharacterController cc;
    public MouseLook mouse;
    public footstep footsteps;
    public GameObject credits;
    public Animator anim_credits;
    public speakerControls[] speakers;
    public AudioSource speaker_music;

    void Start() {
        footsteps.footstepsEnabled = false;
        // Movement, looking and footsteps stay off until WakeUp places the player, six seconds in.
        cc.enabled = false;
        mouse.playerCanLookAround = false;
        speaker_ambexplosion.Play();
        StartCoroutine(WakeUp());
    }

    void Update() {
        CheckDistance();
    }

    IEnumerator WakeUp() {
        yield return new WaitForSeconds(2f);
        tranScript.FadeToOpaque();
        yield return new WaitForSeconds(2f);
        tranScript.FadeToBlack();
        yield return new WaitForSeconds(2f);
        player.transform.localPosition = pos_standing.transform.localPosition;
        player.transform.localRotation = pos_standing.transform.localRotation;
        cc.enabled = true;
        mouse.playerCanLookAround = true;
        tranScript.FadeToOpaque();
        yield return new WaitForSeconds(0.3f);
        footsteps.footstepsEnabled = true;
    }

    void CheckDistance() {
        // fs limits the engine sound to the first time the player comes within threshold.
        if(Vector3.Distance(player.transform.position, distanceChecker.transform.position) < threshold) {
            if(!fs) {
                speaker_engine.Play();
                fs = true;
            }
        }
    }

    public void OnTrainEnter() {
        anim.SetBool("ending moving", true);
        inviswall.SetActive(true);
        speaker_squeak.Play();
        // Parenting makes the player ride along as the train animation moves it.
        player.transform.parent = trainparent.transform;
        footsteps.footstepsEnabled = false;
        StartCoroutine(EndSequence());
    }

    /// <summary>
    /// Timeline from entry: speakers fade at 5 s, the screen fades at 17 s at transitionSpeed 0.3,
    /// credits start at 24.6 s, music fades at 65.6 s and the menu loads at 69.1 s.
    /// </summary>
    IEnumerator EndSequence() {
        yield return new WaitForSeconds(5f);
        foreach(speakerControls speaker in speakers) {
            speaker.FadeOut();
        }
        speaker_music.Play();
        yield return new WaitForSeconds(12f);
        tranScript.transitionSpeed = 0.3f;
        tranScript.FadeToBlack();
        yield return new WaitForSeconds(7.6f);
        credits.SetActive(true);
        anim_credits.SetBool("scrolling", true);
        yield return new WaitForSeconds(41f);
        speaker_music.GetComponent<speakerControls>().FadeOut();
        yield return new WaitForSeconds(3.5f);
        SceneManager.LoadScene("menu");
    }


}
