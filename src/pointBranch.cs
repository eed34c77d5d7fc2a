/*
 * Represents one target point of a layer puzzle. The point counts as done while it overlaps both
 * the vertical and the horizontal axis triggers, and it reports the layer as completed to its host
 * once per reset. ShowCorrectPoint enables only the point whose index matches the host knob's
 * location. ClearPoint resets the position, the flags and the host's index locks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pointBranch : MonoBehaviour
{
    public int index;
    public layerHost host;
    public GameObject child;
    public GameObject axis_vertical;
    public GameObject axis_horizontal;
    public GameObject obj;

    public Vector3 originalPos;

    public bool in_horizontal;
    public bool in_vertical;
    public bool done;
    bool failsafed;

    BoxCollider cldr;
    MeshRenderer rend;

    public bool fs1;

    // Start is called before the first frame update
    void Start()
    {
        obj = gameObject;
        originalPos = obj.transform.localPosition;
        rend = gameObject.GetComponent<MeshRenderer>();
        rend.enabled = false;
        cldr = gameObject.GetComponent<BoxCollider>();
        // The first child is the visible marker, and the point's own renderer stays hidden.
        child = obj.transform.GetChild(0).gameObject;
        ClearPoint();
    }

    // Update is called once per frame
    void Update()
    {
        CheckState();
    }

    public void ClearPoint()
    {
        // The failsafe makes CheckState ignore overlaps for 0.5 seconds after a reset, so trigger
        // flags from the old position cannot complete the layer.
        StartCoroutine(failsafe());
        // host.indexLocked must have at least four entries.
        host.indexLocked[0] = false;
        host.indexLocked[1] = false;
        host.indexLocked[2] = false;
        host.indexLocked[3] = false;
        obj.transform.localPosition = originalPos;
        in_horizontal = false;
        in_vertical = false;
        fs1 = false;
    }

    void CheckState()
    {
        if(failsafed)
        {
            // fs1 makes LayerCompleted fire once, and only ClearPoint clears it.
            if (in_vertical && in_horizontal)
            {
                done = true;
                if (!fs1)
                {
                    host.LayerCompleted();
                    fs1 = true;
                }
            }
            else
            {
                done = false;
            }
        }
        
    }

    public void ShowCorrectPoint()
    {
        if(host.knob.knob_location == index)
        {
            child.SetActive(true);
            cldr.enabled = true;
        }
        else
        {
            // Inactive points drop their overlap flags so they cannot count as done.
            child.SetActive(false);
            cldr.enabled = false;
            in_vertical = false;
            in_horizontal = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == axis_vertical)
        {
            in_vertical = true;
        }

        if (other.gameObject == axis_horizontal)
        {
            in_horizontal = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == axis_vertical)
        {
            in_vertical = false;
        }

        if (other.gameObject == axis_horizontal)
        {
            in_horizontal = false;
        }
    }

    IEnumerator failsafe()
    {
        failsafed = false;
        yield return new WaitForSeconds(0.5f);
        failsafed = true;
    }

}
