/*
 * Flickers this object's own MeshRenderer between the off and on materials in an endless loop
 * started from Start. Each cycle picks one random delay between range1 and range2 and uses it for
 * both halves, so a pick of 0.3 gives 0.3 s off and then 0.3 s on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blinkingLight : MonoBehaviour
{
    public Material on;
    public Material off;
    public MeshRenderer obj;
    public float range1;
    public float range2;

    // Start is called before the first frame update
    void Start()
    {
        obj = this.gameObject.GetComponent<MeshRenderer>();
        obj.material = off;
        StartCoroutine(blinking(true));
    }

    IEnumerator blinking(bool looping)
    {
        while (looping)
        {
            float delay = Random.Range(range1, range2);

            obj.material = off;
            yield return new WaitForSeconds(delay);
            obj.material = on;
            yield return new WaitForSeconds(delay);
        }
    }
}
