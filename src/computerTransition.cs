/*
 * Moves the player into and out of a fixed seated view at the computer. An Interact press aimed at
 * the computer trigger enters the view, but only when not already viewing, no welder is held, the
 * day allows computer use and the held item is not "data". Pressing E while viewing exits, unless
 * fs2 has been cleared. Entering saves the player and camera transforms and applies preset ones,
 * and exiting puts the saved values back. After each enter or exit, jank blocks both actions for
 * 0.1 seconds, even within the same frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class computerTransition : MonoBehaviour
{
    private globalVariables gl;
    public exitHint exit;
    private inventoryManager inventory;
    public objectiveManager objective;
    public GameObject pos_held;

    public GameObject player;
    public GameObject playerCamera;
    public permissions permScript;

    public GameObject trig_computer;
    public bool readIntroduction;
    public Vector3 pos_computer;
    public Quaternion rot_camera;
    public Quaternion rot_controller;
    private Vector3 pos_previous;
    private Vector3 rot_previousController;
    private Vector3 rot_previous;
    public bool viewing;
    private bool allowed = true;
    /// <summary>
    /// fs makes OpenCellDoor complete the objective only once.
    /// </summary>
    private bool fs;
    /// <summary>
    /// computerHost clears this when the final email is opened, which disables leaving with E.
    /// </summary>
    public bool fs2 = true;
    // Start is called before the first frame update
    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        inventory = GameObject.Find("standalone managers").GetComponent<inventoryManager>();
        fs2 = true;
    }

    // Update is called once per frame
    void Update()
    {
        Interact();
    }
    void Interact()
    {
        RaycastHit hit;
        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            if (Input.GetButtonDown("Interact"))
            {
                if (hit.collider.gameObject == trig_computer)
                {
                    if (viewing == false)
                    {
                        if (allowed == true)
                        {
                            if (gl.holdingWelder == false)
                            {
                                if (gl.interactionAllowed_computer == true)
                                {
                                    if(inventory.heldItem != "data")
                                    {
                                        EnterComputer();
                                        // StartCoroutine runs jank up to its first wait, so
                                        // allowed is already false when the E check below runs
                                        // this frame.
                                        StartCoroutine(jank());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (viewing == true)
            {
                if (allowed == true)
                {
                    if (gl.holdingWelder == false)
                    {
                        if (fs2 == true)
                        {
                            ExitComputer();
                            StartCoroutine(jank());
                        }
                    }
                }
            }
        }
    }
    void EnterComputer()
    {
        HeldItem("hide");
        exit.ShowHint();
        // The system cursor is confined to the window and hidden, and the mouse now drives the
        // on-screen cursor object instead.
        Cursor.lockState = CursorLockMode.None;
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
        permScript.Crosshair(false);
        permScript.disablePlayer();
        // These are saved before the preset transforms overwrite them, and ExitComputer applies
        // these same values.
        rot_previous = playerCamera.transform.localRotation.eulerAngles;
        pos_previous = player.transform.localPosition;
        rot_previousController = player.transform.localRotation.eulerAngles;
        playerCamera.transform.localRotation = rot_camera;
        player.transform.localPosition = pos_computer;
        player.transform.localRotation = rot_controller;
        viewing = true;
    }
    void ExitComputer()
    {
        if(readIntroduction == true)
        {
            // The objective coroutine waits 2 seconds, so the view is restored before the
            // objective completes.
            StartCoroutine(OpenCellDoor());
        }
        exit.HideHint();
        HeldItem("unhide");
        Cursor.lockState = CursorLockMode.Locked;
        playerCamera.transform.eulerAngles = rot_previous;
        player.transform.localPosition = pos_previous;
        player.transform.eulerAngles = rot_previousController;
        permScript.enablePlayer();
        permScript.Crosshair(true);
        viewing = false;
    }
    private void HeldItem(string state)
    {
        if(state == "hide")
        {
            pos_held.SetActive(false);
            return;
        }
        pos_held.SetActive(true);
    }
    private IEnumerator OpenCellDoor()
    {
        if(fs == false)
        {
            // fs is set before the wait, so exiting again within those 2 seconds does not complete
            // the objective twice.
            fs = true;
            yield return new WaitForSeconds(2f);
            objective.ObjectiveCompleted();
        }
    }
    IEnumerator jank()
    {
        allowed = false;
        yield return new WaitForSeconds(0.1f);
        allowed = true;
    }
}
