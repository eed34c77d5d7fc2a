/*
 * Shows or hides the interior and exterior object groups separately; each method activates or
 * deactivates its parent object according to the flag.
 */
using UnityEngine;

public class blockoutManager : MonoBehaviour
{
    public GameObject parent_exterior;
    public GameObject parent_interior;

    public void Interior(bool show)
    {
        if(show)
        {
            parent_interior.SetActive(true);
        }
        else
        {
            parent_interior.SetActive(false);
        }
    }

    public void Exterior(bool show)
    {
        if (show)
        {
            parent_exterior.SetActive(true);
        }
        else
        {
            parent_exterior.SetActive(false);
        }
    }
}
