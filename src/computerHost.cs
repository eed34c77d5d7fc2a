/*
 * Runs the in-game computer desktop: its email, disk and wastebasket windows, and the messages
 * shown for the current day. On start it hides the three windows and enables the message set for
 * the day stored in PlayerPrefs under "active day". OpenWindow hides all three windows before
 * showing the requested one, and an unknown name changes nothing. OpenMessage replaces the email
 * list with one message. Opening message index 4 blocks leaving the computer, stops cursor clicks
 * and starts the bad ending.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class computerHost : MonoBehaviour
{
    private globalVariables gl;
    public badEndingHost ending;
    public cursorHost cursor;
    public computerTransition pcTransition;
    public GameObject notif;
    public dayManager day;
    public diskReader disk;
    public GameObject parent_email;
    public GameObject email_home;
    public GameObject[] messages_day0;
    public GameObject[] messages_day1;
    public GameObject[] messages_day2;
    public GameObject[] messages_day3;
    public GameObject[] messages_day4;
    /// <summary>
    /// OpenMessage indexes activeMessages, and ReturnEmail and Close hide every entry in it.
    /// activeGUI is a separate reference that SendEmail points at one of the day arrays.
    /// </summary>
    public GameObject[] activeMessages;
    public GameObject[] activeGUI;
    public GameObject parent_disk;
    public GameObject parent_waste;
    public diskIntake diskInsert;
    // Start is called before the first frame update
    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        Clear();
        SendEmail();
    }
    public void Clear()
    {
        parent_email.SetActive(false);
        parent_disk.SetActive(false);
        parent_waste.SetActive(false);
    }
    public void Eject()
    {
        // Ejecting depends on the day's permission flag, which dayManager sets for each day.
        if (gl.interactionAllowed_ejectDisk == true)
        {
            diskInsert.EjectDisk();
            disk.ClearWindow();
        }
    }

    //Winbar Functions
    public void OpenWindow(string window)
    {
        switch (window)
        {
            case "email":
                Clear();
                parent_email.SetActive(true);
                break;
            case "disk":
                Clear();
                parent_disk.SetActive(true);
                break;
            case "wastebasket":
                Clear();
                parent_waste.SetActive(true);
                break;
            default:
                break;
        }
    }

    //Email functions
    public void OpenMessage(int index)
    {
        if (day.activeDay == 0)
        {
            // On day 0, opening any message marks the introduction as read. computerTransition
            // checks that flag on exit to complete the objective.
            pcTransition.readIntroduction = true;
        }
        email_home.SetActive(false);
        activeMessages[index].SetActive(true);
        if(index == 4)
        {
            print("viewing final email");
            // Setting fs2 to false stops the E key from leaving the computer view, and setting
            // registering to false stops cursor clicks, so the player stays on this screen while
            // the ending starts.
            pcTransition.fs2 = false;
            cursor.registering = false;
            ending.StartEnding();
        }
    }
    public void ReturnEmail()
    {
        for (int i = 0; i < activeMessages.Length; i++)
        {
            activeMessages[i].SetActive(false);
        }
        email_home.SetActive(true);
    }
    public void Close()
    {
        for (int i = 0; i < activeMessages.Length; i++)
        {
            activeMessages[i].SetActive(false);
        }
        email_home.SetActive(true);
        Clear();
    }
    public void SendEmail()
    {
        int activeDay = PlayerPrefs.GetInt("active day");
        switch (activeDay)
        {
            case 0:
                activeGUI = messages_day0;
                break;
            case 1:
                activeGUI = messages_day1;
                break;
            case 2:
                activeGUI = messages_day2;
                break;
            case 3:
                activeGUI = messages_day3;
                break;
            case 4:
                activeGUI = messages_day4;
                break;
        }
        // For a day outside 0 to 4 the switch leaves activeGUI unchanged, so whatever array it
        // already referenced is enabled again.
        for(int i = 0; i < activeGUI.Length; i++)
        {
            activeGUI[i].SetActive(true);
        }
    }
}
