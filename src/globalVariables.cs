/*
 * Shared camera, reach and permission flags on the "standalone managers" object, which other
 * scripts find by name. Interaction raycasts use playerCamera and interactionDistance, and
 * dreamHost switches the allowed flags on.
 */
using UnityEngine;

public class globalVariables : MonoBehaviour
{
    public Camera playerCamera;
    public float interactionDistance;
    
    // Player state
    public bool pickupAllowed;
    public bool holdingWelder;
    public bool interactionAllowed_instrument;
    public bool interactionAllowed_casingRack;
    public bool interactionAllowed_injector;
    public bool interactionAllowed_carrierLever;
    public bool interactionAllowed_analyzer;
    public bool interactionAllowed_welder;
    public bool interactionAllowed_ejectDisk;
    public bool interactionAllowed_computer;
}
