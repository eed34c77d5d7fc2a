/*
 * The first time the player object enters this trigger, it shuts the exterior door and starts a
 * timed sequence. That sequence swaps the ambience and blockout to the interior, prepares the
 * welder, opens the inner door, and starts the welder after 6.7 seconds in total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class airlockTrigger : MonoBehaviour
{

    public weldingPerson welding;
    public ambienceManager ambienceHost; 
    public blockoutManager mainBlockout;
    public airlockHost airlock;
    public GameObject player;

    /// <summary>
    /// Set when the sequence starts, so later entries are ignored.
    /// </summary>
    private bool fs;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == player)
        {
            if (!fs)
            {
                airlock.Close("exterior");
                StartCoroutine(Transition());
                fs = true;
            }
        }
    }

    IEnumerator Transition()
    {
        ambienceHost.FadeOut("exterior");
        yield return new WaitForSeconds(1.7f);
        mainBlockout.Exterior(false);
        mainBlockout.Interior(true);
        welding.SetupWelder();
        yield return new WaitForSeconds(2);
        ambienceHost.FadeIn("interior");
        airlock.Open("inner");
        yield return new WaitForSeconds(3);
        welding.StartWelder();
    }
}
