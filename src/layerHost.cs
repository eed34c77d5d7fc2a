/*
 * Manages the layered analysis display and the list of candidate class labels. ClearLayers resets
 * the labels and monitor lines. GenerateList fills classList with every label except the one
 * matching the active lifeform's true class. AssignLayer highlights the layer chosen by the knob,
 * and LayerCompleted marks that layer done and hides random wrong labels. After the fourth layer,
 * Remove sets finished and justFinished and clears the manager's inProgress flag, which laserSlot
 * checks when the lever is used.
 */
using System.Collections.Generic;
using System.Collections;
using TMPro;
using UnityEngine;

public class layerHost : MonoBehaviour {

    public pointBranch[] pointBranches;
    public lifeformData data;
    public dataManager manager;
    public surfaceControlBranch knob;
    public MeshRenderer[] layers;
    public Material lit;
    public Material unlit;
    public AudioSource speaker;
    public TMP_Text[] monitor2_texts;

    public GameObject[] layervisuals;
    public GameObject[] waypoints;
    public GameObject[] points;
    public TMP_Text[] classes;
    public List<TMP_Text> classList;

    public bool[] indexLocked;
    public bool finished;
    public bool justFinished;
    public int numberOfLayersDone;

    TMP_Text invalidClass1;
    TMP_Text invalidClass2;
    TMP_Text invalidClass3;

    
    void Start() {
        ClearLayers();
    }

    public void ClearLayers() {
        finished = false;
        foreach(TMP_Text cl in classes) {
            cl.enabled = true;
        }
        classList.Clear();
        numberOfLayersDone = 0;
        monitor2_texts[0].text = "1. N/A";
        monitor2_texts[1].text = "2. N/A";
        monitor2_texts[2].text = "3. N/A";
        monitor2_texts[3].text = "4. N/A";
    }

    public void AssignLayer() {
        int indexPos = knob.knob_location;

        foreach(MeshRenderer rend in layers) {
            Material[] getMats = rend.materials;
            // Slot 1 of each renderer's materials is the one swapped between lit and unlit. The
            // materials getter returns an array that must be assigned back for the change to show.
            getMats[1] = unlit;
            rend.materials = getMats;
        }

        Material[] mats = layers[indexPos].materials;
        mats[1] = lit;
        layers[indexPos].materials = mats;

        foreach(GameObject el in layervisuals) {
            el.SetActive(false);
        }
        layervisuals[indexPos].SetActive(true);

        foreach(pointBranch point in pointBranches) {
            point.ShowCorrectPoint();
        }
    }

    public void GetWaypoints() {
        // Each point takes the waypoint whose index lifeformData lists for the active lifeform in
        // the matching waypoint_index array.
        points[0].transform.localPosition = waypoints[data.waypoint_index1[data.activeIndex]].transform.localPosition;
        points[1].transform.localPosition = waypoints[data.waypoint_index2[data.activeIndex]].transform.localPosition;
        points[2].transform.localPosition = waypoints[data.waypoint_index3[data.activeIndex]].transform.localPosition;
        points[3].transform.localPosition = waypoints[data.waypoint_index4[data.activeIndex]].transform.localPosition;
        
    }

    public void LayerCompleted() {
        numberOfLayersDone += 1;
        indexLocked[knob.knob_location] = true;
        // Monitor lines are numbered from 1: knob_location 2 writes "3. OK".
        monitor2_texts[knob.knob_location].text = (knob.knob_location + 1) + ". OK";
        speaker.Play();
        NarrowResults();
    }

    public void NarrowResults() {
        // Removed labels leave classList, so no label is picked twice. The first three completions
        // remove three labels each and the fourth removes two, eleven in all. If classes holds
        // twelve labels, classList starts with eleven and only the true class stays visible.
        if(numberOfLayersDone != 4) {
            // Random.Range with ints excludes the upper bound, so each pick is a valid index into
            // the shrinking list.
            int pick1 = Random.Range(0, classList.Count);
            invalidClass1 = classList[pick1];
            classList.RemoveAt(pick1);

            int pick2 = Random.Range(0, classList.Count);
            invalidClass2 = classList[pick2];
            classList.RemoveAt(pick2);

            int pick3 = Random.Range(0, classList.Count);
            invalidClass3 = classList[pick3];
            classList.RemoveAt(pick3);

            StartCoroutine(Remove(3));
        } else {
            int pick1 = Random.Range(0, classList.Count);
            invalidClass1 = classList[pick1];
            classList.RemoveAt(pick1);

            int pick2 = Random.Range(0, classList.Count);
            invalidClass2 = classList[pick2];
            classList.RemoveAt(pick2);

            StartCoroutine(Remove(2));
        }
        
    }

    /// <summary>
    /// The picked labels blink off, on and off over 0.6 s and stay hidden; only the two-label case
    /// ends the analysis.
    /// </summary>
    IEnumerator Remove(int count) {
        if(count == 3) {
            invalidClass1.enabled = false;
            invalidClass2.enabled = false;
            invalidClass3.enabled = false;
            yield return new WaitForSeconds(0.3f);
            invalidClass1.enabled = true;
            invalidClass2.enabled = true;
            invalidClass3.enabled = true;
            yield return new WaitForSeconds(0.3f);
            invalidClass1.enabled = false;
            invalidClass2.enabled = false;
            invalidClass3.enabled = false;
        } else {
            invalidClass1.enabled = false;
            invalidClass2.enabled = false;
            yield return new WaitForSeconds(0.3f);
            invalidClass1.enabled = true;
            invalidClass2.enabled = true;
            yield return new WaitForSeconds(0.3f);
            invalidClass1.enabled = false;
            invalidClass2.enabled = false;
            finished = true;
            justFinished = true;
            manager.inProgress = false;
        }
        

    }

    public void GenerateList() {
        TMP_Text trueClass;
        foreach(TMP_Text label in classes) {
            // Labels are matched by exact text; if none matches, classList stays unchanged.
            if(label.text == data.trueClass[data.activeIndex]) {
                trueClass = label;
                classList.AddRange(classes);
                classList.Remove(trueClass);
                break;
            }
        }
    }
}
