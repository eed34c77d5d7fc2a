/*
 * Shows the vessel's condition as a rounded percentage every frame, and switches the screen
 * between a logo and the main readout. Start resets condition to 100 and shows the logo. SetMain
 * hides the logo at once and shows the main readout 2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class conditionMonitor : MonoBehaviour
{
    public vesselHost vessel;
    public TMP_Text conditionText;
    public GameObject mainParent;
    public GameObject logoParent;

    private void Start()
    {
        vessel.condition = 100f;
        SetSub();
    }
    private void Update()
    {
        ShowCondition();
    }
    public void ShowCondition()
    {
        // Example: a condition of 72.6 is shown as 73%.
        conditionText.text = Mathf.Round(vessel.condition) + "%";
    }
    public void SetSub()
    {
        mainParent.SetActive(false);
        logoParent.SetActive(true);
    }
    public void SetMain()
    {
        StartCoroutine(withDelay());
    }
    private IEnumerator withDelay()
    {
        logoParent.SetActive(false);
        yield return new WaitForSeconds(2f);
        mainParent.SetActive(true);
    }
}
