using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Toggles the first child on and off every delay seconds while this object is active.
/// </summary>
public class blinking : MonoBehaviour
{
    GameObject obj;

    public float delay;

    /// <summary>
    /// Runs on every enable, including the first, so this is the one place the blink loop starts.
    /// </summary>
    private void OnEnable()
    {
        obj = this.gameObject.transform.GetChild(0).gameObject;
        StartCoroutine(Blink(true));
    }

    private void Start()
    {
        obj = this.gameObject.transform.GetChild(0).gameObject;
    }

    IEnumerator Blink(bool looping)
    {
        while (looping)
        {
            obj.SetActive(false);
            yield return new WaitForSeconds(delay);
            obj.SetActive(true);
            yield return new WaitForSeconds(delay);

            yield return null;
        }
    }
}
