using UnityEngine;
using UnityEngine.UI;

public class ButtonPress : MonoBehaviour
{
    //reference to the raycast distance
    public float RayCastDistance;

    //reference to the camera
    public Camera PlayerCamera;

    //whether the player is looking at a button
    private bool CanPressButton;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;

        //casts a ray from the camera and checks if it hits a button
        if (Physics.Raycast(PlayerCamera.transform.position, PlayerCamera.transform.forward, out hit, RayCastDistance))
        {
            // Only the nearest hit counts, so anything in front of a button hides it.
            if (hit.collider.tag == "button")
            {
                // A button is being looked at
                CanPressButton = true;
            }
            else
            {
                // Any other hit clears the flag in the same frame.
                CanPressButton = false;
            }
        }
        //resets the flag when nothing is hit
        else if (CanPressButton == true)
        {
            CanPressButton = false;
        }
    }
}
