/*
 * Runs two one-shot intro events, each guarded by its own flag. When the player comes within
 * threshold, it detaches lightmask, notifies the train and activates the forcefield object. When
 * the camera ray hits trig_camera, it sounds the buzzer and opens the exterior airlock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class introAirlock : MonoBehaviour {

    public globalVariables gl;
    public GameObject lightmask;
    public GameObject PatentedAntiSuicideForcefield;
    public AudioSource speaker_buzzer;
    public airlockHost airlock;
    public trainController train;
    public GameObject player;
    public float threshold;
    bool fs;
    bool fs1;
    public float distance;
    public GameObject trig_camera;
    

    void Update() {
        CheckThreshold();
        CameraPuzzle();
    }

    void CameraPuzzle() {
        RaycastHit hit;
        // Uses its own distance field and needs no button press, so looking at the trigger is
        // enough.
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, distance)) {
            if(hit.collider.gameObject == trig_camera ) {
                if(!fs1) {
                    StartCoroutine(OpenAirlock());
                    fs1 = true;
                }
            }
        }
    }

    /// <summary>
    /// The buzzer plays one second after the trigger is seen, and the door opens two seconds after
    /// that.
    /// </summary>
    IEnumerator OpenAirlock() {
        yield return new WaitForSeconds(1f);
        speaker_buzzer.Play();
        yield return new WaitForSeconds(2f);
        airlock.Open("exterior");
    }

    void CheckThreshold() {
        if(Vector3.Distance(player.transform.position, this.gameObject.transform.position) < threshold) {
            if(!fs) {
                Fire();
                fs = true;
            }
        }
    }

    void Fire() {
        lightmask.transform.parent = null;
        train.OnDistanceThreshold();
        PatentedAntiSuicideForcefield.SetActive(true);
    }

    
}
