/*
 * Drives one interactive control on a panel, chosen by controlIndex: a lever that swings on a
 * vertical or horizontal axis, or a knob that steps through four positions. Each frame Update
 * raycasts from gl.playerCamera. For a lever, holding Interact on the trigger calls
 * axisHost.StartAxis and swings the lever down once; letting go swings it back up and starts a
 * short lockout. For a knob, each press advances one position, turns the knob there, and calls
 * layer.AssignLayer once the turn has had time to finish.
 */
using System.Collections;
using UnityEngine;

public class surfaceControlBranch : MonoBehaviour {
  private globalVariables gl;
  public layerHost layer;
  public axisHost axisHost;
  /// <summary>
  /// 0 is a vertical lever, 1 a horizontal lever and 2 a knob; CheckIndex does nothing for any
  /// other value.
  /// </summary>
  public int controlIndex;

  public GameObject trig;
  public AudioSource speaker;
  public AudioClip sound_leverdown;
  public AudioClip sound_leverup;
  public AudioClip sound_knob;
  public AudioClip sound_knob_multiple;

  //knob
  public int knob_location;
  /// <summary>
  /// Indexed by knob_location, which cycles 0 to 3, so at least four entries are needed.
  /// </summary>
  public Quaternion[] rotations;
  public Quaternion currentRot_knob, nextRot_knob;
  public float duration_knob, elapsed_knob;
  bool moving_knob;

  //lever
  public GameObject lever;
  public Quaternion rotUp, rotDown;
  Quaternion currentRot, nextRot;
  public float duration_lever;
  float elapsed_lever;
  /// <summary>
  /// fs1 marks that the down swing has started for the current hold, so it runs once per hold.
  /// </summary>
  bool moving, holding, fs1;
  /// <summary>
  /// fs2 starts true so no release sound or up swing happens before the first press; allowed is
  /// false during the 0.3 s JankPreventer lockout.
  /// </summary>
  bool allowed = true, fs2 = true;

  void Start() {
    gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
    AssignVariables();
  }

  void AssignVariables() {
    // Relies on child order: child 0 is the moving part, child 1 the trigger collider and child 2
    // holds the AudioSource.
    lever = gameObject.transform.GetChild(0).gameObject;
    trig = gameObject.transform.GetChild(1).gameObject;
    speaker = gameObject.transform.GetChild(2).gameObject.GetComponent<AudioSource>();

    // A knob starts at position 0 and assigns its layer once, so the layer matches the starting
    // rotation.
    if (controlIndex == 2) {
      knob_location = 0;
      lever.transform.localRotation = rotations[knob_location];

      layer.AssignLayer();
    }
  }

  void Update() {
    CheckIndex();
  }

  void CheckIndex() {
    switch (controlIndex) {
      case 0:
        LeverInteraction("vertical");
        LeverMovement();
        break;
      case 1:
        LeverInteraction("horizontal");
        LeverMovement();
        break;
      case 2:
        KnobInteraction();
        KnobMovement();
        break;
      default:
        break;
    }
  }

  void LeverInteraction(string axis) {
    RaycastHit hit;
    // All conditions must hold in the same frame; if any fails, including looking away while still
    // holding Interact, the else branch treats it as a release.
    if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance) && gl.interactionAllowed_analyzer && !gl.holdingWelder && Input.GetButton("Interact") && hit.collider.gameObject == trig && allowed) {

      holding = true;
      switch (axis) {
        case "vertical":
          // Called on every frame the lever is held, not only on the first.
          axisHost.StartAxis("vertical");
          break;
        case "horizontal":
          axisHost.StartAxis("horizontal");
          break;
        default:
          break;
      }
      if (!fs1) {

        speaker.PlayOneShot(sound_leverdown);

        currentRot = lever.transform.localRotation;
        nextRot = rotDown;
        elapsed_lever = 0;
        moving = true;

        fs2 = false;
        fs1 = true;
      }
    }
    else {
      holding = false;
      if (!fs2) {

        speaker.PlayOneShot(sound_leverup);

        currentRot = lever.transform.localRotation;
        nextRot = rotUp;
        elapsed_lever = 0;
        moving = true;

        holding = false;

        // The lever cannot be grabbed again until 0.3 s after a release.
        StartCoroutine(JankPreventer());
        fs1 = false;
        fs2 = true;
      }
    }
  }
  void LeverMovement() {
    if (moving) {
      elapsed_lever += Time.deltaTime;
      // Quaternion.Lerp clamps the factor at 1, so the lever rests at nextRot once elapsed passes
      // duration_lever; with duration 0.2, 0.1 s in gives the halfway rotation.
      float lerpFactor = elapsed_lever / duration_lever;
      lever.transform.localRotation = Quaternion.Lerp(currentRot, nextRot, lerpFactor);
    }
  }

  void KnobInteraction() {
    RaycastHit hit;
    if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hit, gl.interactionDistance) && gl.interactionAllowed_analyzer && !gl.holdingWelder) {
      // GetButtonDown means one press advances exactly one position.
      if (Input.GetButtonDown("Interact") && hit.collider.gameObject == trig && allowed) {

        // Steps go 0→1→2→3, then a press at 3 wraps back to 0 and plays sound_knob_multiple.
        if (knob_location != 3) {
          speaker.PlayOneShot(sound_knob);

          knob_location += 1;
        }
        else {
          knob_location = 0;
          speaker.PlayOneShot(sound_knob_multiple);
        }

        // Starting from the present rotation lets a press during a turn continue from wherever the
        // knob is.
        currentRot_knob = lever.transform.localRotation;
        nextRot_knob = rotations[knob_location];
        elapsed_knob = 0;
        moving_knob = true;

        // The layer changes only after duration_knob seconds.
        StartCoroutine(AssignLayerAfterDelay());

        StartCoroutine(JankPreventer());
      }
    }
  }
  void KnobMovement() {
    if (moving_knob) {
      elapsed_knob += Time.deltaTime;
      float lerpFactor = elapsed_knob / duration_knob;
      lever.transform.localRotation = Quaternion.Lerp(currentRot_knob, nextRot_knob, lerpFactor);
    }
  }

  IEnumerator AssignLayerAfterDelay() {
    yield return new WaitForSeconds(duration_knob);
    layer.AssignLayer();
  }

  IEnumerator JankPreventer() {
    allowed = false;
    yield return new WaitForSeconds(.3f);
    allowed = true;
  }
}
