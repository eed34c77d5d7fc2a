/*
 * Handles the bed. An interact press on the bed trigger while canSleep is true fades out the light
 * and the view and locks the player. Four seconds later it increments the day, saves it and
 * reloads the main scene. There are two wake-up paths, one with the buzzer and cell light and one
 * quiet, and both share the same timing. That timing moves the player to the stand marker,
 * restores control and opens the cell door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class sleepManager : MonoBehaviour
{
    public options opt;
    public GameObject crosshair;
    public footstep footsteps;
    public GameObject pos_sleep;
    public GameObject pos_stand;
    public GameObject player;
    public dayManager day;
    public MouseLook look;
    public CharacterController cc;
    public transition tranScript;
    public globalVariables gl;
    public GameObject trig_bed;

    public bool canSleep;

    public speakerControls cellLight;
    public AudioSource speaker_buzzer;
    public AudioSource speaker_cellLight;
    public ambienceManager ambience;

    public cellDoor door;
    public GameObject trig_closer;

    void Update()
    {
        Interaction();
    }
    public void SetSleepPosition()
    {
        // The CharacterController is disabled before the move, since an enabled controller can
        // override a direct transform change.
        cc.enabled = false;
        look.playerCanLookAround = false;
        player.transform.localPosition = pos_sleep.transform.localPosition;
        player.transform.localRotation = pos_sleep.transform.localRotation;
    }

    public void SetStandPosition()
    {
        // Leaves cc as it is, and the wake-up routines call this before enabling cc.
        player.transform.localPosition = pos_stand.transform.localPosition;
        player.transform.localRotation = pos_stand.transform.localRotation;
    }

    public void BuzzerWakeUp()
    {
        speaker_buzzer.Play();
        speaker_cellLight.Play();
        tranScript.CutAway();
        StartCoroutine(GetOutOfBedRoutine());
    }

    public void QuietWakeUp()
    {
        tranScript.transitionSpeed = 0.3f;
        tranScript.FadeToOpaque();
        StartCoroutine(GetOutOfBedRoutine_dream());
    }

    /// <summary>
    /// The timeline runs 2 s, a fade to black at speed 1, 1 s, then standing and fading in, 0.3 s
    /// until footsteps, and 1 s until the door opens. The quiet version below leaves out the
    /// crosshair and the interior ambience.
    /// </summary>
    IEnumerator GetOutOfBedRoutine()
    {
        yield return new WaitForSeconds(2f);
        tranScript.transitionSpeed = 1f;
        tranScript.FadeToBlack();
        yield return new WaitForSeconds(1f);
        SetStandPosition();
        tranScript.FadeToOpaque();
        crosshair.SetActive(true);
        cc.enabled = true;
        look.playerCanLookAround = true;
        yield return new WaitForSeconds(0.3f);
        footsteps.footstepsEnabled = true;
        yield return new WaitForSeconds(1f);
        trig_closer.SetActive(true);
        door.Open();
        ambience.FadeIn("interior");
 
    }

    IEnumerator GetOutOfBedRoutine_dream()
    {
        yield return new WaitForSeconds(2f);
        tranScript.transitionSpeed = 1f;
        tranScript.FadeToBlack();
        yield return new WaitForSeconds(1f);
        SetStandPosition();
        tranScript.FadeToOpaque();
        cc.enabled = true;
        look.playerCanLookAround = true;
        yield return new WaitForSeconds(0.3f);
        footsteps.footstepsEnabled = true;
        yield return new WaitForSeconds(1f);
        trig_closer.SetActive(true);
        door.Open();

    }

    void Interaction()
    {
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out RaycastHit ray, gl.interactionDistance) && Input.GetButtonDown("Interact"))
        {
            if (ray.collider.gameObject == trig_bed && canSleep)
            {
                FallAsleep();
                // Cleared so the bed cannot trigger sleep again until canSleep is set once more.
                canSleep = false;
            }
        }
    }

    void FallAsleep()
    {
        opt.settingsAllowed = false;
        opt.viewing = false;
        tranScript.transitionSpeed = 0.3f;
        tranScript.FadeToBlack();
        cellLight.FadeOut();
        look.playerCanLookAround = false;
        cc.enabled = false;
        StartCoroutine(delay(4));
    }

    IEnumerator delay(float t)
    {
        yield return new WaitForSeconds(t);
        LoadNextDay();
    }

    void LoadNextDay()
    {
        // The new day is kept on dayManager and also written to active day before the reload.
        day.activeDay++;
        PlayerPrefs.SetInt("active day", day.activeDay);
        SceneManager.LoadScene("main");
    }
}
