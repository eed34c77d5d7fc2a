/*
 * Keeps the public inside flag true while the player object is within this trigger volume. The
 * mesh is hidden at start, so the volume is invisible.
 */
using UnityEngine;

public class areaChecker : MonoBehaviour
{
    public GameObject player;
    public bool inside;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == player)
        {
            inside = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject == player)
        {
            inside = false;
        }
    }

}
