/*
 * When the player object enters this trigger, it calls host.OnTrainEnter and then deactivates
 * itself, so it can fire only once.
 */
using UnityEngine;

public class enterTrainTrigger : MonoBehaviour
{
    public GameObject player;
    public labExplosionHost host;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player)
        {
            host.OnTrainEnter();
            this.gameObject.SetActive(false);
        }
    }
}
