/*
 * Plays the player's death. It sets the "died" flag in PlayerPrefs and swaps post-processing,
 * lighting, railing and vessel objects to their death versions. It also hides the lifeform, plays
 * a sound and particles, and reloads the "main" scene after 1.33 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class death : MonoBehaviour
{
    public GameObject pp_normal;
    public GameObject pp_death;
    public Light light_main;
    public Light light_death;
    public GameObject lifeform;
    public GameObject vesselParent;
    public GameObject brokenParent;
    public GameObject railingOriginal;
    public GameObject railingShifted;
    public AudioSource speaker_standalone;
    public AudioClip sound_death;
    public ParticleSystem particle;
    public void OnDeath()
    {
        // On days 1 and 2, dayManager reads this flag when the scene reloads, picks a different
        // dream and resets it to 0.
        PlayerPrefs.SetInt("died", 1);
        pp_normal.SetActive(false);
        pp_death.SetActive(true);
        light_main.enabled = false;
        light_death.enabled = true;
        lifeform.SetActive(false);
        railingOriginal.SetActive(false);
        railingShifted.SetActive(true);
        vesselParent.SetActive(false);
        brokenParent.SetActive(true);
        speaker_standalone.PlayOneShot(sound_death);
        particle.Play();
        StartCoroutine(afterDelay());
    }
    public IEnumerator afterDelay()
    {
        yield return new WaitForSeconds(1.33f);
        // Reloading the scene runs dayManager.Start again, which rebuilds the day from
        // PlayerPrefs.
        SceneManager.LoadScene("main");
    }
}
