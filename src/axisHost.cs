/*
 * Moves two objects back and forth between limits, one along local z and one along local y, one
 * step per StartAxis call, so the caller must call it every frame for smooth motion. Start records
 * both starting local positions, which ResetPositions puts back. Each StartAxis call first lets
 * Check flip the direction string once the object has passed a limit, then lets Move shift it by
 * velocity times Time.deltaTime. Nothing moves while host.indexLocked is true at the knob's
 * current location.
 */
using UnityEngine;

public class axisHost : MonoBehaviour
{
    public layerHost host;

    public GameObject axis_horizontal;
    public GameObject axis_vertical;

    /// <summary>
    /// Captured once in Start; only ResetPositions reads these.
    /// </summary>
    private Vector3 originalPos_hor;
    private Vector3 originalPos_ver;

    /// <summary>
    /// Units per second. Move multiplies by Time.deltaTime, so a velocity of 2 at 0.02 s per frame
    /// moves 0.04 per call.
    /// </summary>
    public float velocity_vertical;
    public float velocity_horizontal;

    /// <summary>
    /// Only "right" and "left" move the vertical object, and only "up" and "down" move the
    /// horizontal one; any other value leaves that object still.
    /// </summary>
    public string verticalDirection = "right";
    public string horizontalDirection = "down";

    public float horizontal_max;
    public float horizontal_min;

    public float vertical_max;
    public float vertical_min;

    // Start is called before the first frame update
    void Start()
    {
        originalPos_hor = axis_horizontal.transform.localPosition;
        originalPos_ver = axis_vertical.transform.localPosition;
    }

    public void ResetPositions()
    {
        axis_horizontal.transform.localPosition = originalPos_hor;
        axis_vertical.transform.localPosition = originalPos_ver;
    }

    public void StartAxis(string axis)
    {
        // The knob's location indexes host.indexLocked; while that entry is true, neither axis
        // moves.
        if (!host.indexLocked[host.knob.knob_location])
        {
            if(axis != null)
            {
                switch (axis)
                {
                    // Check runs before Move so that a direction flip takes effect in the same
                    // frame.
                    case "vertical": Check("vertical"); Move("vertical"); break;
                    case "horizontal": Check("horizontal"); Move("horizontal"); break;
                    default: break;
                }
            }
        }
    }

    private void Check(string axis)
    {
        if(axis != null)
        {
            switch (axis)
            {
                case "vertical":
                    // While "right", Move lowers z; once z is below vertical_max, the direction
                    // turns to "left", which raises z.
                    if (verticalDirection == "right")
                    {
                        if (axis_vertical.transform.localPosition.z < vertical_max)
                        {
                            verticalDirection = "left";
                        }
                    }
                    // This test runs right after the one above, so a direction just set to "left"
                    // is checked at once and turns back to "right" if z is also above
                    // vertical_min.
                    if (verticalDirection == "left")
                    {
                        if (axis_vertical.transform.localPosition.z > vertical_min)
                        {
                            verticalDirection = "right";
                        }
                    }
                    break;

                case "horizontal":

                    // While "up", y rises until it passes horizontal_max; while "down", y falls
                    // until it drops below horizontal_min. A value just flipped is tested again by
                    // the next if in the same call.
                    if (horizontalDirection == "up")
                    {
                        if (axis_horizontal.transform.localPosition.y > horizontal_max)
                        {
                            horizontalDirection = "down";
                        }
                    }
                    if (horizontalDirection == "down")
                    {
                        if (axis_horizontal.transform.localPosition.y < horizontal_min)
                        {
                            horizontalDirection = "up";
                        }
                    }

                    break;
            }
        }
    }

    private void Move(string axis)
    {
        if (axis != null)
        {
            switch (axis)
            {
                case "vertical":
                    if (verticalDirection == "right")
                    {
                        // "right" moves along negative local z and "left" along positive z.
                        axis_vertical.transform.localPosition += Vector3.forward * Time.deltaTime * -velocity_vertical;
                    }
                    if (verticalDirection == "left")
                    {
                        axis_vertical.transform.localPosition += Vector3.forward * Time.deltaTime * velocity_vertical;
                    }
                    break;

                case "horizontal":
                    if (horizontalDirection == "up")
                    {
                        axis_horizontal.transform.localPosition += Vector3.up * Time.deltaTime * velocity_horizontal;
                    }
                    if (horizontalDirection == "down")
                    {
                        axis_horizontal.transform.localPosition += Vector3.down * Time.deltaTime * velocity_horizontal;
                    }
                    break;
            }
        }
    }
}
