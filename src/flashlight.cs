/*
 * Holds the flashlight's state flags. TurnOffFlashlight hides the object and clears both flags.
 * flashlightDelay is a public coroutine that callers must run with StartCoroutine; it blocks
 * flashlight use for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flashlight : MonoBehaviour
{
    public GameObject flashlightObject;
    public AudioSource speaker_flashlight;
    public AudioClip sound_flashlightOn;
    public AudioClip sound_flashlightOff;
    
    public bool playerCanUseFlashlight;
    public bool flashlightEnabled;
    
    public void TurnOffFlashlight()
    {
        flashlightEnabled = false;
        flashlightObject.SetActive(false);
        playerCanUseFlashlight = false;
    }

    public IEnumerator flashlightDelay()
    {
        playerCanUseFlashlight = false;
        yield return new WaitForSeconds(1f);
        playerCanUseFlashlight = true;
    }
}
