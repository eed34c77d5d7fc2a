using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lifeformRotatorTest : MonoBehaviour
{
    public GameObject organism;
    public float r1;
    public float r2;
    public float t;
    
    void Start()
    {
        StartCoroutine(looping(true));
    }

    /// <summary>
    /// Picks a new random X angle between r1 and r2 every frame for as long as keepLooping is true; t
    /// is not read here.
    /// </summary>
    IEnumerator looping(bool keepLooping)
    {
        while (keepLooping)
        {
            float rot = Random.Range(r1, r2);
            organism.transform.localRotation = Quaternion.Euler(rot, organism.transform.localRotation.eulerAngles.y, organism.transform.localRotation.eulerAngles.z);

            yield return null;
        }
    }
}
