/*
 * Holds a sample whose first child is a sphere and whose second child is a whisper audio source,
 * and ReceiveSample shows the sphere and starts the whispers.
 */
using UnityEngine;

public class sampleBranch : MonoBehaviour
{
    public AudioSource speaker_whispers;
    public GameObject sphere;

    public bool isMarked;

    void Start()
    {
        sphere = gameObject.transform.GetChild(0).gameObject;
        speaker_whispers = gameObject.transform.GetChild(1).GetComponent<AudioSource>();
    }

    public void ReceiveSample()
    {
        sphere.SetActive(true);
        speaker_whispers.Play();
    }
}
