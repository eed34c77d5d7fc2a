using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class childBlink : MonoBehaviour
{
    private GameObject child;
    public float delay;

    void Start()
    {
        // Requires at least one child; child 0 is the one toggled.
        child = gameObject.transform.GetChild(0).gameObject;
    }

    void OnEnable()
    {
        child = gameObject.transform.GetChild(0).gameObject;
        // Runs on every enable, including the first, so this is the one place the blink loop starts.
        StartCoroutine(blink(true));
    }
    private IEnumerator blink(bool looping)
    {
        // looping never changes, so the loop lasts until the object is disabled, which stops its
        // coroutines.
        while (looping)
        {
            child.SetActive(false);
            yield return new WaitForSeconds(delay);
            child.SetActive(true);
            yield return new WaitForSeconds(delay);
            yield return null;
        }
        yield return null;
    }
}
