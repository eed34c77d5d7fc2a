/*
 * When the player object enters this trigger, it closes the cell door and deactivates the trigger
 * so that it fires only once. The "interior" task also fades the interior ambience and allows
 * sleep; any other task value does nothing.
 */
using UnityEngine;

public class cellDoorTrigger : MonoBehaviour
{
    public string task;
    public sleepManager sleep;
    public ambienceManager ambience;
    public GameObject player;
    public cellDoor door;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == player)
        {
            switch (task)
            {
                case "interior":

                    ambience.FadeOut("interior");
                    door.Close();
                    sleep.canSleep = true;
                    this.gameObject.SetActive(false);

                    break;

                case "exterior":

                    door.Close();
                    this.gameObject.SetActive(false);

                    break;
            }

        }
    }
}
