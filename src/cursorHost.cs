/*
 * Turns mouse clicks on the computer screen into GUI clicks. While registering is on, a left click
 * plays a click sound if the computer view is active. A ray from the point object then finds any
 * guiBranch within distance and calls its OnClick.
 */
using UnityEngine;

public class cursorHost : MonoBehaviour
{
    public AudioSource speaker_standalone;
    public AudioClip sound_click;
    public computerTransition transition;
    public GameObject point;
    public float distance;
    public bool registering = true;

    void Start()
    {
        registering = true;
    }

    void Update()
    {
        CursorInteraction();
    }
    private void CursorInteraction()
    {
        if (registering == true)
        {
            // Only the sound depends on the view being active; the GUI ray below does not check
            // viewing.
            if (Input.GetMouseButtonDown(0) && this.transition.viewing == true)
            {
                speaker_standalone.PlayOneShot(sound_click);
            }
            RaycastHit hit;
            if (Physics.Raycast(point.transform.position, point.transform.forward, out hit, distance))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    guiBranch gui = hit.collider.gameObject.GetComponent<guiBranch>();
                    if (gui != null)
                    {
                        gui.OnClick();
                    }
                }
            }
        }
    }
}
