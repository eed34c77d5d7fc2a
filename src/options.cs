/*
 * Provides a mouse sensitivity menu. Escape toggles viewing while settingsAllowed is true, and
 * while viewing, the scroll wheel changes true_sensitivity. Update pushes that value into
 * MouseLook and the label every frame. Other scripts close and lock the menu by clearing viewing
 * and settingsAllowed.
 */
using UnityEngine;
using TMPro;

public class options : MonoBehaviour
{
    public computerTransition computer;
    public MouseLook mouse;
    public GameObject parent;
    public TMP_Text sensValue_text;
    public bool settingsAllowed;
    public float true_sensitivity;
    public float increment;
    public float maxValue;
    public float minValue;
    public bool viewing;

    // Start is called before the first frame update
    void Start()
    {
        // When the managers object carries a computerTransition, OpenMenu ignores Escape while
        // that computer view is open.
        if (GameObject.Find("standalone managers").GetComponent<computerTransition>() != null)
        {
            computer = GameObject.Find("standalone managers").GetComponent<computerTransition>();
        }

        LoadValue();
    }

    public void LoadValue()
    {
        // PlayerPrefs.GetFloat returns 0 when the key is missing, and the menu's new-game path
        // writes 200 beforehand.
        true_sensitivity = PlayerPrefs.GetFloat("sensitivity");
    }

    public void SaveValue()
    {
        PlayerPrefs.SetFloat("sensitivity", true_sensitivity);
    }

    // Update is called once per frame
    void Update()
    {
        sensValue_text.text = true_sensitivity.ToString();
        mouse.mouseSensitivity = true_sensitivity;
        OpenMenu();
        Navigation();
        
    }

    void OpenMenu()
    {
        // Both branches toggle the same way, and only the computer check differs.
        if(computer != null)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && settingsAllowed && !computer.viewing)
            {
                if (viewing)
                {
                    viewing = false;
                }
                else
                {
                    viewing = true;
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape) && settingsAllowed)
            {
                if (viewing)
                {
                    viewing = false;
                }
                else
                {
                    viewing = true;
                }
            }
        }
        
    }

    void Navigation()
    {
        if(viewing)
        {
            // The panel's visibility follows viewing on every frame.
            parent.SetActive(true);
            // Each scroll step moves by increment, held within minValue..maxValue, and saves right away.
            if(Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                if (true_sensitivity < maxValue)
                {
                    // With increment 50 and maxValue 400, for example, 380 becomes 430 and is
                    // clamped to 400.
                    true_sensitivity += increment;
                    if (true_sensitivity > maxValue) { true_sensitivity = maxValue; }
                    SaveValue();
                }
            }
            else if(Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                if (true_sensitivity > minValue)
                {
                    true_sensitivity -= increment;
                    if (true_sensitivity < minValue) { true_sensitivity = minValue; }
                    SaveValue();
                }
            }
        }
        else
        {
            parent.SetActive(false);
        }
    }
}
