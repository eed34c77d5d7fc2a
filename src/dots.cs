/*
 * Animates a loading indicator by cycling a text through empty, one, two and three dots. Each step
 * shows for delay seconds, and the cycle repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class dots : MonoBehaviour
{
    public TMP_Text text;
    public float delay;
    private bool isLooping = true;
    
    void Start()
    {
        StartCoroutine(looping());
    }

    IEnumerator looping()
    {
        // isLooping is never set false here, so the loop runs until the coroutine is stopped, for
        // example when the object is disabled or destroyed.
        while (isLooping)
        {
            text.text = "";
            yield return new WaitForSeconds(delay);
            text.text = ".";
            yield return new WaitForSeconds(delay);
            text.text = "..";
            yield return new WaitForSeconds(delay);
            text.text = "...";
            yield return new WaitForSeconds(delay);
            yield return null;
        }
        yield return null;
    }
}
