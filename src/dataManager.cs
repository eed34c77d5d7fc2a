/*
 * Controls the scanner data monitors. CheckLaserData shows INSERT SCANNER if the slot is not down,
 * and NO DATA if the laser's main class or subclass is empty. Otherwise it boots the monitors and
 * builds the layer list. BootUp shows a loading text for 4.75 seconds in total, then puts the
 * three data materials on the monitors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class dataManager : MonoBehaviour
{
    public layerHost layers;
    public laserSlot slot;
    public MeshRenderer[] monitors;
    public Material[] materials;
    public laserBranch laser;
    public TMP_Text mainText;
    public AudioSource speaker_computer;
    public bool inProgress;

    void Start()
    {
        SetMain();
        CheckLaserData();
    }

    public void CheckLaserData()
    {
        if(slot.isDown == true)
        {
            if (laser.mainclass != "" && laser.subclass != "")
            {
                // StartCoroutine runs BootUp up to its first wait, so layers.GetWaypoints is
                // called before GenerateList on the next line.
                StartCoroutine(BootUp());
                layers.GenerateList();
            }
            else { mainText.text = "NO DATA"; }
        }
        else   {    mainText.text = "INSERT\nSCANNER";   }
    }
    public void SetMain()
    {
        foreach(MeshRenderer m in monitors)
        {
            // Index 3 is the material every monitor shares before data loads. Indexes 0 to 2 go
            // one per monitor in BootUp.
            m.material = materials[3];
        }
    }
    public IEnumerator BootUp()
    {
        inProgress = true;
        layers.GetWaypoints();
        mainText.text = "";
        speaker_computer.Play();
        yield return new WaitForSeconds(1f);
        mainText.text = "LOADING";
        yield return new WaitForSeconds(3.75f);
        monitors[0].material = materials[0];
        monitors[1].material = materials[1];
        monitors[2].material = materials[2];
        mainText.text = "";
    }
}
