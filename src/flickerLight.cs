/*
 * Makes a light flicker by setting its range to a random value between range1 and range2 every
 * delay seconds. The fs1 and fs2 latches mean a repeated Start or Stop call does nothing until the
 * opposite call is made, so only one flicker coroutine runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flickerLight : MonoBehaviour
{
    public Light lamp;
    private bool flickering;
    public float delay;
    public float range1;
    public float range2;

    // Miscellaneous
    private bool fs1;
    private bool fs2;
    
    void Start()
    {
        lamp.enabled = false;
        // Sets fs2 and clears fs1, so the first StartFlickering call goes through and a further
        // Stop is skipped.
        StopFlickering();
    }

    public void StartFlickering()
    {
        if (!fs1)
        {
            lamp.enabled = true;
            flickering = true;
            // The coroutine is started by name so that StopCoroutine("flicker") can stop it.
            StartCoroutine("flicker");
            fs2 = false;
            fs1 = true;
        }
    }

    public void StopFlickering()
    {
        if (!fs2)
        {
            lamp.enabled = false;
            flickering = false;
            StopCoroutine("flicker");
            fs1 = false;
            fs2 = true;
        }
    }

    IEnumerator flicker()
    {
        while (flickering)
        {
            lamp.range = Random.Range(range1, range2);
            yield return new WaitForSeconds(delay);
        }
    }
}
