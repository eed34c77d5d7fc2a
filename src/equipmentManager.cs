/*
 * Swaps finished and work-in-progress models of two pieces of equipment. For each pair, true shows
 * the done model and hides the wip one, and false does the reverse. After a call, exactly one
 * model of that pair is active. dreamHost calls SurfaceAnalyzer(true) at the end of the Day 1
 * dream.
 */
using UnityEngine;

public class equipmentManager : MonoBehaviour
{
    public GameObject surfaceAnalyzer_done;
    public GameObject surfaceAnalyzer_wip;
    public GameObject welder_done;
    public GameObject welder_wip;

    public void SurfaceAnalyzer(bool state)
    {
        if (state)
        {
            surfaceAnalyzer_wip.SetActive(false);
            surfaceAnalyzer_done.SetActive(true);
        } else
        {
            surfaceAnalyzer_done.SetActive(false);
            surfaceAnalyzer_wip.SetActive(true);
        }
    }

    public void Welder(bool state)
    {
        if (state)
        {
            welder_wip.SetActive(false);
            welder_done.SetActive(true);
        } else
        {
            welder_done.SetActive(false);
            welder_wip.SetActive(true);
        }
    }
}
