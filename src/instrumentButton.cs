using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Generic press button on the chemical instrument. The alias string decides whether it navigates,
/// clears the active chemical or shuts the casing down.
/// </summary>
public class instrumentButton : MonoBehaviour
{
    //variables...
    public globalVariables gl;
    /// <summary>
    /// Must be exactly "navigation", "clear" or "done". Any other value only plays the click.
    /// </summary>
    public string alias;
    public instrumentHost instrument;
    public instrumentLever leverHost;
    public casingHolder casingHost;

    public GameObject mainbutton;
    public GameObject visualbutton;
    public GameObject parent;
    public AudioSource speaker_button;

    public bool inputPermitted;
    public bool tempPermitted = true;

    private bool allowed = true;

    //runtime...
    // Start is called before the first frame update
    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        instrument = GameObject.Find("standalone managers").GetComponent<instrumentHost>();
        casingHost = GameObject.Find("standalone managers").GetComponent<casingHolder>();

        //child of spray button, so can't say transform.parent{the_spray_button}
        mainbutton = this.gameObject;
        visualbutton = mainbutton.transform.GetChild(0).gameObject;
        // The click speaker is expected as child 0 of the parent, so the button itself should not
        // sit at that index.
        parent = this.gameObject.transform.parent.gameObject;

        //order in hierarchy
        speaker_button = parent.transform.GetChild(0).gameObject.GetComponent<AudioSource>(); //for spray, use index = spray.transform.parent.transform.GetChild(0)
    }

    // Update is called once per frame
    void Update()
    {
        WaitForInteraction();
    }

    /************ Runtime functions ************/
    private void WaitForInteraction()
    {
        RaycastHit hit;

        if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            if (gl.interactionAllowed_instrument && gl.holdingWelder == false && Input.GetButtonDown("Interact") && hit.collider.gameObject == mainbutton && allowed)
            {
                OnPress();
                StartCoroutine(visuals());
            }
        }
    }

    //what do i need to buid this button?
    // * it depends on a value for which function to call
    // * means that the hierarchy manager needs to then interatct with the other managers
    // * means that the button script must be on each button in the hierarchy
    //then only these buttons must interactwith instrument host. animation will suffice.
    private void OnPress()
    {
        // The click plays even when input is locked, so a press is always heard.
        speaker_button.Play();
        // inputPermitted is set only once the revolver bootup finishes. tempPermitted is dropped
        // for short cooldowns after navigation or clear.
        if ((inputPermitted) && (tempPermitted))
        {
            switch (alias)
            {
                case "navigation": //nav button
                    instrument.StartCoroutine("Navigation");
                    break;

                case "clear": //clear button
                    leverHost.ClearChemical();
                    break;

                case "done": //finalizing casing procedures
                    casingHost.StartCoroutine("Shutdown");
                    break;
            }
        }
    }

    IEnumerator visuals()
    {
        // allowed stays false for the 0.1 s swap to the pressed mesh, so presses cannot repeat.
        allowed = false;
        mainbutton.GetComponent<MeshRenderer>().enabled = false;
        visualbutton.GetComponent<MeshRenderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        visualbutton.GetComponent<MeshRenderer>().enabled = false;
        mainbutton.GetComponent<MeshRenderer>().enabled = true;
        allowed = true;
    }

}
