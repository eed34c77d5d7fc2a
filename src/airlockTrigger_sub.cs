/*
 * Closes the inner airlock door when the player enters, then disables itself. It starts disabled
 * whenever the saved "active day" is nonzero; an unset key reads as 0.
 */
using UnityEngine;

public class airlockTrigger_sub : MonoBehaviour
{
    public dayManager day;
    public GameObject player;
    public airlockHost airlock;

    void Start()
    {
        if(PlayerPrefs.GetInt("active day") != 0)
        {
            gameObject.SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == player)
        {
            airlock.Close("inner");
            gameObject.SetActive(false);
        }
    }
}
