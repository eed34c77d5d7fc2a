/*
 * Runs the handheld welder used to repair the vessel. Each frame a raycast finds whether the
 * player looks at the intake or the vessel and places the sparks at the hit. Holding Interact with
 * the welder pulls the handle. If charge remains it also starts welding: sound, arm animation, a
 * shake loop and a repair loop that raises vessel condition while the player aims at it and drains
 * charge. Releasing stops all of this, and an empty charge stops it from Update as well. Update
 * also clamps condition to 100 and triggers death once if it drops below 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class welderBranch : MonoBehaviour
{
    private globalVariables gl;
    public death dead;
    public GameObject player;
    public ParticleSystem sparks;
    public flickerLight flicker;
    public vesselHost vessel;
    public balanceVariables balance;

    public GameObject welderParent, trig_intake, trig_vessel;
    public inventoryManager inventory;
    public Animator anim_arms;

    public float chargeLevel;
    public bool holding, lookingAt_intake, lookingAt_vessel, prevented;
    bool fs, fs1, fs2, fs3, fs4;
    bool handle_moving, shaking;
    public float shake_range1, shake_range2, shake_delay;
    Vector3 originalPos;
    bool hasOriginal;

    public AudioSource speaker_welding, speaker_push, speaker_pull;

    //welding sound
    public bool welding;
    public GameObject lever;
    Vector3 currentPos, nextPos;
    public Vector3 posHome, posPull;
    public float duration;
    float elapsed;

    void Start()
    {
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        Arms(false);
    }

    /// <summary>
    /// Makes prevented false for 0.5 s, blocking a new weld start during that time.
    /// </summary>
    public void PreventJank() {
      StartCoroutine(jank());
    }

    void Update()
    {
      Interaction();
      HandleMovement();

      // Checked every frame, so welding halts the moment charge reaches 0 even while Interact is
      // held.
      if (chargeLevel <= 0) {
        welding = false;
        speaker_welding.Stop();

        // Stopping by name works because these coroutines are started with the string overload.
        StopCoroutine("repairing");

        shaking = false;
        StopCoroutine("shakeTest");

        Arms(false);
      }

      if (vessel.condition > 100) { vessel.condition = 100; }
      // fs4 makes OnDeath run at most once.
      if (vessel.condition < 0 && !fs4) { dead.OnDeath(); vessel.condition = 0; fs4 = true; }

      if (lookingAt_vessel && welding == true) {
        flicker.StartFlickering();

        sparks.Play();
      }
      else {
        flicker.StopFlickering();

        sparks.Stop();
      }
    }

    void Interaction() {
      RaycastHit hitInfo;
      if (Physics.Raycast(gl.playerCamera.transform.position, gl.playerCamera.transform.forward, out hitInfo, gl.interactionDistance)) {
        if (hitInfo.collider.gameObject == trig_intake) {
          lookingAt_intake = true;
        }
        else {
          lookingAt_intake = false;
        }

        if (hitInfo.collider.gameObject == trig_vessel) {
          lookingAt_vessel = true;
          // Sparks sit at the hit point and face the player.
          sparks.transform.position = hitInfo.point;
          sparks.transform.LookAt(player.transform.position);
        }
        else {
          lookingAt_vessel = false;
        }
      }
      else {
        lookingAt_vessel = false;
      }

      // The fs1 and fs2 pair makes each hold start welding once and each release stop it once.
      if (Input.GetButton("Interact") && inventory.heldItem == "welder" && lookingAt_intake == false && prevented == true) {
        if (!fs1) {
          speaker_pull.Play();

          holding = true;

          StartWelding();

          shaking = true;
          fs2 = false;
          fs1 = true;
        }
      }

      if (Input.GetButtonUp("Interact") && inventory.heldItem == "welder") {
        if (!fs2) {
          // Stopping shakeTest between its two waits can leave the offset applied, so the stored
          // rest position is restored.
          if (hasOriginal) {
            welderParent.transform.localPosition = originalPos;
          }

          speaker_push.Play();

          holding = false;

          StopWelding();

          shaking = false;
          StopCoroutine("shakeTest");
          fs1 = false;
          fs2 = true;
        }
      }
    }

    void StartWelding() {
      // With no charge, only the handle pull below happens.
      if (chargeLevel > 0) {
        shaking = true;
        StartCoroutine("shakeTest");

        welding = true;
        speaker_welding.Play();
        StartCoroutine("repairing");

        Arms(true);
      }

      elapsed = 0;
      currentPos = lever.transform.localPosition;
      nextPos = posPull;
      handle_moving = true;
    }
    void StopWelding() {
      welding = false;
      StopCoroutine("repairing");
      speaker_welding.Stop();

      Arms(false);

      elapsed = 0;
      currentPos = lever.transform.localPosition;
      nextPos = posHome;
      handle_moving = true;
    }

    public void Arms(bool state) {
      if (!state) {
        anim_arms.SetFloat("speed", 0);
      }
      else {
        anim_arms.SetFloat("speed", 1);
      }
    }

    void HandleMovement() {
      if (handle_moving) {
        elapsed += Time.deltaTime;
        float lerpFactor = elapsed / duration;
        lever.transform.localPosition = Vector3.Lerp(currentPos, nextPos, lerpFactor);
      }
    }

    //jank
    IEnumerator jank() {
      prevented = false;
      yield return new WaitForSeconds(.5f);
      prevented = true;
    }

    //welding progress
    IEnumerator repairing() {
      // The first repair waits delay_repair; after that, each step waits welder_delaycharge.
      yield return new WaitForSeconds(balance.delay_repair);

      while (welding) {
        if (lookingAt_vessel) {
          if (vessel.condition < 100) {
            vessel.condition += balance.increment_repair;
          }
        }
        // Charge drains each step even when the player is not aiming at the vessel.
        chargeLevel -= balance.welder_incrementcharge;

        yield return new WaitForSeconds(balance.welder_delaycharge);
      }
    }


    //welderShake
    IEnumerator shakeTest() {
      while (shaking) {
        // fs makes originalPos the position from the first shake ever.
        if (!fs) {
          originalPos = welderParent.transform.localPosition;
          hasOriginal = true;
          fs = true;
        }
        
        // Generate random offsets and apply them
        float x = Random.Range(shake_range1, shake_range2);
        float y = Random.Range(shake_range1, shake_range2);
        float z = Random.Range(shake_range1, shake_range2);

        Vector3 originalPosition = welderParent.transform.localPosition;

        welderParent.transform.localPosition = new Vector3(welderParent.transform.localPosition.x + x, welderParent.transform.localPosition.y + y, welderParent.transform.localPosition.z + z);
        // Each cycle offsets, waits, restores and waits; with shake_delay 0.05 that is 10 shakes a
        // second.
        yield return new WaitForSeconds(shake_delay);

        // Return the object to its original position
        welderParent.transform.localPosition = originalPosition;
        yield return new WaitForSeconds(shake_delay);
      }
    }
}
