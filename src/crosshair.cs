/*
 * Brightens the crosshair when the player looks at an object tagged "interactable" within
 * interactionDistance, and dims it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class crosshair : MonoBehaviour
{
    public Camera playerCamera;
    public Image crosshairPanel;
    public Color32 crosshairColor;
    public float interactionDistance = 4f;

    void Update()
    {
        // The colour is applied before this frame's raycast updates the alpha, so the crosshair
        // shows the previous frame's result.
        crosshairPanel.color = crosshairColor;
        RaycastHit hit;
        if(Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit, interactionDistance))
        {
            if(hit.collider.tag == "interactable")
            {
                crosshairColor.a = 255;
            }
            else
            {
                crosshairColor.a = 110;
            }
        }
        else
        {
            crosshairColor.a = 110;
        }
    }
}
