/*
 * Runs a fixed, timed ending sequence. StartEnding waits, plays the taser sounds and moves the
 * player to a far point, then BadEndingSetup turns off player control, parents the player into the
 * vessel with a fixed camera angle, and places the decoy case in the injector intake. Setup then
 * starts two coroutines at the same moment, so their waits share one timeline. Injecting raises
 * the vessel, sets the active lifeform's gas amounts and drives the injector panel through its
 * remote calls. creditsDelay plays music, rolls the credits, fades out and loads the "menu" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class badEndingHost : MonoBehaviour
{
    public injectorPanelBranch injectorPanel;
    public lifeformData data;

    public GameObject reverb;
    public Camera playerCamera;
    public vesselHost vesselScript;
    public CharacterController cc;
    public MouseLook mouse;
    public footstep footsteps;
    public GameObject crosshair;
    public GameObject player;
    public GameObject vesselparent;
    public GameObject pos_invessel;
    public GameObject decoyCase;
    public GameObject injectorIntake;
    public GameObject organism;

    public AudioSource speaker_insidevessel;
    public AudioSource speaker_buildupfinal;
    public AudioSource speaker_music;
    public AudioSource speaker_taser_mono;
    public AudioSource speaker_taser_surround;

    public GameObject credits;
    public Animator anim_credits;

    public speakerControls music_controls;

    public transition tranScript;

    public void StartEnding()
    {
        StartCoroutine(delayed());
    }

    private IEnumerator delayed()
    {
        // The whole delay before setup is 21 + 3.8 + 5 = 29.8 s.
        yield return new WaitForSeconds(21f);

        speaker_taser_mono.Play();
        speaker_taser_surround.Play();

        yield return new WaitForSeconds(3.8f);

        // The player is detached first so the parent no longer carries it, then placed at a fixed
        // world point.
        player.transform.parent = null;
        player.transform.position = new Vector3(0, 0, -5000);

        yield return new WaitForSeconds(5f);

        BadEndingSetup();
    }

    public void BadEndingSetup()
    {
        speaker_insidevessel.Play();

        reverb.SetActive(true);
        organism.SetActive(false);

        // Look, movement, footsteps and the crosshair are all switched off, so from here the
        // player moves only with the vessel parent.
        mouse.enabled = false;
        cc.enabled = false;
        footsteps.footstepsEnabled = false;
        crosshair.SetActive(false);

        player.transform.parent = vesselparent.transform;
        player.transform.localPosition = pos_invessel.transform.localPosition;
        player.transform.localRotation = pos_invessel.transform.localRotation;

        playerCamera.transform.localRotation = Quaternion.Euler(176.9f, -180, 180);


        // The decoy is reparented to the intake and given the intake's own local pose values,
        // which are relative to the intake's parent.
        decoyCase.transform.parent = injectorIntake.transform;
        decoyCase.transform.localPosition = injectorIntake.transform.localPosition;
        decoyCase.transform.localRotation = injectorIntake.transform.localRotation;

        // Both run in parallel: Injecting finishes about 36.76 s after setup (one frame + 16 + 5 +
        // 4.5 + 11.26), and creditsDelay loads the menu at 90.34 s.
        StartCoroutine(Injecting());
        StartCoroutine(creditsDelay());


    }

    public IEnumerator Injecting()
    {
        yield return null;

        vesselScript.RaiseVessel_remote();

        yield return new WaitForSeconds(16f);

        speaker_buildupfinal.Play();
        vesselScript.speaker_vesselPulley.Stop();
        vesselScript.speaker_hoistshutoff.Play();

        yield return new WaitForSeconds(5f);

        // The checker's collider is disabled and its inside flag is then set directly, before the
        // remote panel calls.
        injectorPanel.checker.GetComponent<BoxCollider>().enabled = false;

        // The active lifeform is left with only nitro: iso and sevo are set to 0 and nitro to 100.
        data.amount_iso[data.activeIndex] = 0;
        data.amount_sevo[data.activeIndex] = 0;
        data.amount_nitro[data.activeIndex] = 100;

        vesselScript.arrived = true;

        injectorPanel.checker.inside = true;
        injectorPanel.RemoteInteraction_Move();

        yield return new WaitForSeconds(4.5f);

        injectorPanel.RemoteInteraction_Start();
        // The struggle speaker is muted right after the remote start.
        injectorPanel.host.speaker_struggle.volume = 0f;

        yield return new WaitForSeconds(11.26f);

        speaker_insidevessel.Stop();

        player.transform.parent = null;
        player.transform.position = new Vector3(0, 0, -5000);

        reverb.SetActive(false);
    }

    IEnumerator creditsDelay()
    {
        // Music starts 35 s after setup, and the credits appear 10.84 s after that.
        yield return new WaitForSeconds(35f);

        speaker_music.Play();

        yield return new WaitForSeconds(10.84f);

        credits.SetActive(true);
        anim_credits.SetBool("scrolling", true);

        yield return new WaitForSeconds(41f);

        music_controls.FadeOut();

        yield return new WaitForSeconds(3.5f);

        // The scene is loaded by name, so "menu" must be in the build's scene list.
        SceneManager.LoadScene("menu");
    }
}
