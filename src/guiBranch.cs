/*
 * Handles clicks on a computer GUI button. OnClick dispatches on the task string to computerHost
 * or diskReader, both fetched in Start from "standalone managers". A task string that matches no
 * case does nothing.
 */
using UnityEngine;

public class guiBranch : MonoBehaviour
{
    public GameObject notif;
    public computerHost c;
    public diskReader d;
    public string task;
    
    // Mail
    public bool isMail;
    public string mail;
    public int mailIndex;

    void Start()
    {
        c = GameObject.Find("standalone managers").GetComponent<computerHost>();
        d = GameObject.Find("standalone managers").GetComponent<diskReader>();
    }

    public void OnClick()
    {
        switch (task)
        {
            case "email":
                c.OpenWindow(task);
                // notif is optional; when set, opening email hides that notification object.
                if (notif != null)
                {
                    notif.SetActive(false);
                }
                break;
            case "disk":
                c.OpenWindow(task);
                break;
            case "eject":
                c.Eject();
                break;
            case "wastebasket":
                c.OpenWindow(task);
                break;
            case "close":
                c.Close();
                break;
            case "message":
                // mailIndex chooses which message this button opens.
                c.OpenMessage(mailIndex);
                break;
            case "return email":
                c.ReturnEmail();
                break;
            case "nav up":
                // diskReader caps paging at index 2 going up and at 0 going down.
                d.Nav("up");
                break;
            case "nav down":
                d.Nav("down");
                break;
        }
    }
}
