/*
 * Plays a background worker's welding loop. SetupWelder deactivates every object in disableArray
 * and activates every one in enableArray. StartWelder starts a loop of welding sound and flicker
 * followed by tool sounds. Each call starts another loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class weldingPerson : MonoBehaviour
{
    public GameObject[] disableArray;
    public GameObject[] enableArray;

    public flickerLight flicker;

    public AudioSource speaker_person;
    public AudioClip sound_welding, sound_toolbox, sound_ratchet;

    bool welding;

    public void SetupWelder() {
      foreach (GameObject go in disableArray) {
        go.SetActive(false);
      }
      foreach (GameObject go in enableArray) {
        go.SetActive(true);
      }
    }

    public void StartWelder() {
      welding = true;
      StartCoroutine(weldingRoutine());
    }

    public IEnumerator weldingRoutine() {
      while (welding) {
        speaker_person.PlayOneShot(sound_welding);

        flicker.StartFlickering();
        // One cycle lasts 19.45 + 2.71 + 4.52 + 6.24 = 32.92 s, plus a frame.
        yield return new WaitForSeconds(19.45f);
        flicker.StopFlickering();

        yield return new WaitForSeconds(2.71f);
        speaker_person.PlayOneShot(sound_toolbox);

        yield return new WaitForSeconds(4.52f);
        speaker_person.PlayOneShot(sound_ratchet);

        yield return new WaitForSeconds(6.24f);
        yield return null;
      }

      yield return null;
    }
}
