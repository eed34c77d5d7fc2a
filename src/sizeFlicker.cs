/*
 * Rescales its own object uniformly to a random size between range1 and range2 every delay
 * seconds. Clearing flickering ends the loop after the current wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sizeFlicker : MonoBehaviour
{
    public GameObject obj;
    public float range1;
    public float range2;
    public float delay;
    public bool flickering;

    // Start is called before the first frame update
    void Start()
    {
        obj = gameObject;
        flickering = true;
        StartCoroutine(change());
    }

    IEnumerator change()
    {
        while(flickering)
        {
            float scale = Random.Range(range1, range2);
            obj.transform.localScale = new Vector3(scale, scale, scale);
            yield return new WaitForSeconds(delay);
        }
    }
}
