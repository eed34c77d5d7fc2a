/*
 * Completes the objective only once. It blocks pickups, starts the cell door's buzzer coroutine
 * and shows the closer trigger, and fs makes any later call do nothing.
 */
using UnityEngine;

public class objectiveManager : MonoBehaviour
{
    private bool fs;
    public globalVariables gl;
    public cellDoor cell;
    public GameObject closerTrigger;

    public void ObjectiveCompleted()
    {
        if (!fs)
        {
            gl.pickupAllowed = false;
            cell.StartCoroutine("BuzzerOpen");
            closerTrigger.SetActive(true);
            fs = true;
        }
    }
}
