using UnityEngine;

/// <summary>
/// Sits on the player and plays its step sound while the player moves with footsteps enabled.
/// </summary>
public class footstep : MonoBehaviour
{
    public bool footstepsEnabled;
    private AudioSource speaker;
    private Vector3 previousPos;

    void Start()
    {
        speaker = gameObject.GetComponent<AudioSource>();
        previousPos = transform.position;
    }

    void Update()
    {
        bool walking = Vector3.Distance(transform.position, previousPos) > 0f;
        previousPos = transform.position;
        if (footstepsEnabled && walking)
        {
            if (!speaker.isPlaying)
            {
                speaker.Play();
            }
        }
        else
        {
            speaker.Stop();
        }
    }
}
