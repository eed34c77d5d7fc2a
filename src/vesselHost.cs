/*
 * Moves the lifeform vessel between posUp and posDown by interpolating from the present position
 * over a set duration. Lowering marks it not arrived and starts hoist sounds. Raising wakes the
 * lifeform and may start its sound and condition monitoring. BreakingVessel lowers condition over
 * time, and welderBranch clamps it and repairs it.
 */
using System.Collections;
using UnityEngine;

public class vesselHost : MonoBehaviour {
  public dayManager day;
  public balanceVariables balance;
  public lifeformData data;
  public conditionMonitor conditionmon;

  public GameObject vesselParent;

  public AudioSource speaker_vesselPulley, speaker_hoist, speaker_impact, speaker_hoistshutoff, speaker_lifeform;
  public AudioClip sound_lower, sound_raise, sound_whine;

  public bool arrived;
  public Vector3 currentPos, nextPos, posUp, posDown;
  public float elapsed, duration, duration_lower, duration_raise, delay_break, condition;
  public bool breaking;
  bool moving;



  void Update() {
    VesselMovement();
  }

  public void LowerVessel() {
    arrived = false;

    speaker_vesselPulley.PlayOneShot(sound_lower);

    duration = duration_lower;
    elapsed = 0;
    currentPos = vesselParent.transform.localPosition;
    nextPos = posDown;
    moving = true;

    speaker_hoist.Play();
    speaker_impact.PlayOneShot(sound_whine);
  }

  public void RaiseVessel() {
    speaker_vesselPulley.PlayOneShot(sound_raise);

    speaker_lifeform.clip = data.sound;
    data.isConscious = true;
    // The clip is still assigned on day 3, but it is not played.
    if (day.activeDay != 3) {
      speaker_lifeform.Play();
    }

    duration = duration_raise;
    elapsed = 0;
    currentPos = vesselParent.transform.localPosition;
    nextPos = posUp;
    moving = true;

    // Only hostile lifeforms switch the condition monitor to its main state.
    if (data.isHostile) {
      conditionmon.SetMain();
    }
  }

  public void RaiseVessel_remote() {
    speaker_vesselPulley.PlayOneShot(sound_raise);

    speaker_lifeform.clip = data.sound;
    data.isConscious = true;

    duration = 16f;
    elapsed = 0;
    // Starts from a fixed height of -5.3 at the present x and z, and lasts a fixed 16 s.
    currentPos = new Vector3(vesselParent.transform.localPosition.x, -5.3f, vesselParent.transform.localPosition.z);
    nextPos = posUp;
    moving = true;
  }

  void VesselMovement() {
    if (moving) {
      elapsed += Time.deltaTime;
      float lerpFactor = elapsed / duration;
      // Vector3.Lerp clamps the factor, so the vessel holds at nextPos once elapsed passes
      // duration.
      vesselParent.transform.localPosition = Vector3.Lerp(currentPos, nextPos, lerpFactor);
    }
  }

  /// <summary>
  /// A caller must start this with StartCoroutine. Each random wait between the two balance bounds
  /// costs increment_break, and the loop ends only when breaking is false at the next check.
  /// </summary>
  public IEnumerator BreakingVessel() {
    while (breaking) {
      yield return new WaitForSeconds(Random.Range(balance.delay_break_range1, balance.delay_break_range2));
      condition -= balance.increment_break;
      yield return null;
    }
    yield return null;
  }
}
