/*
 * Switches movement, looking and footsteps together through a few preset player states, and shows
 * or hides the crosshair.
 */
using UnityEngine;

public class permissions : MonoBehaviour
{
    public MouseLook mouseLookScript;
    public CharacterController playerController;
    public footstep footstepScript;
    public GameObject crosshair;

    public void enablePlayer()
    {
        playerController.enabled = true;
        mouseLookScript.playerCanLookAround = true;
        footstepScript.footstepsEnabled = true;
    }
    public void enablePlayerExceptController()
    {
        // The CharacterController is off here, so the player can look around but not move.
        playerController.enabled = false;
        mouseLookScript.playerCanLookAround = true;
        footstepScript.footstepsEnabled = true;
    }

    public void disablePlayer()
    {
        playerController.enabled = false;
        mouseLookScript.playerCanLookAround = false;
        footstepScript.footstepsEnabled = true;
    }

    /// <summary>
    /// Sets the crosshair's active state to match show.
    /// </summary>
    public void Crosshair(bool show)
    {
        if(show)
        {
            crosshair.SetActive(true);
        }
        else
        {
            crosshair.SetActive(false);
        }
    }
}
