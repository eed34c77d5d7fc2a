/*
 * Lets the player hand in a folder once. Interacting with trig while allowed is true plays the
 * intake sound, calls lineup.Given, shows the hidden folder and starts moving it. The fs latch
 * keeps this from happening more than once. Move then pushes the folder along world +Z every
 * frame.
 */
using UnityEngine;

public class documentManager : MonoBehaviour
{
    public lineupHost lineup;
    public AudioSource speaker_intake;
    public GameObject trig;
    public GameObject folder;
    private MeshRenderer rend;
    public float velocity;
    
    // Miscellaneous
    public bool allowed;
    private bool fs;
    private bool moving;
    
    void Start()
    {
        rend = folder.GetComponent<MeshRenderer>();
        rend.enabled = false;
    }
    
    void Update()
    {
        Interaction();
        Move();
    }

    void Interaction()
    {
        // The camera is looked up by name every frame, and the 3-unit range is fixed here rather
        // than taken from globalVariables.
        Camera fpsCam = GameObject.Find("Main Camera").GetComponent<Camera>();
        float rangeMax = 3f;
        RaycastHit hit;
        if (Physics.Raycast(fpsCam.transform.position, fpsCam.transform.forward, out hit, rangeMax))
        {
            if (Input.GetButtonDown("Interact"))
            {
                if (hit.collider.gameObject == trig)
                {
                    if (allowed)
                    {
                        if (!fs)
                        {
                            speaker_intake.Play();
                            lineup.Given();
                            rend.enabled = true;
                            moving = true;
                            fs = true;
                        }
                    }
                }
            }
        }
    }

    void Move()
    {
        if (moving)
        {
            // Moves velocity units per second along world +Z. moving is never cleared, so the
            // folder keeps travelling.
            folder.transform.position += Vector3.forward * Time.deltaTime * velocity;
        }
    }
}
