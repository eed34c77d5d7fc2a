/*
 * Seats the player on a moving train and later lets them off. TrainMovement_Day0 parents the
 * player to the train at pos_player, disables the CharacterController, starts music and ambience
 * and sets the Animator moving. 33 s later the player stands up, and 0.2 s after that footsteps
 * and settings are enabled. OnDistanceThreshold plays the leaving sound and switches animation
 * states after 1.96 s.
 */
using System.Collections;
using UnityEngine;

public class trainController : MonoBehaviour {
  public options opt;
  public GameObject crosshair;
  public Animator anim;
  public footstep footsteps;
  public GameObject parent;
  public GameObject player;
  public GameObject pos_player;
  public GameObject pos_player_standup;
  public CharacterController cc;
  public AudioSource speaker_music;
  public AudioSource speaker_ambience_entrance, speaker_leaving;
  public Vector3 currentPos, nextPos, posArrived;
  public float duration;
  float elapsed;
  bool moving;

  void Update() {
    TrainMovement();
  }

  public void TrainMovement_Day0() {
    player.transform.parent = parent.transform;
    player.transform.localPosition = pos_player.transform.localPosition;
    player.transform.localRotation = pos_player.transform.localRotation;
    // Turned off so the controller does not move the player while they ride as a child of the
    // train.
    cc.enabled = false;
    speaker_music.Play();
    speaker_ambience_entrance.Play();
    anim.SetBool("moving to destination", true);
    StartCoroutine(StandUpAfterDelay());
  }

  IEnumerator StandUpAfterDelay() {
    yield return new WaitForSeconds(33f);
    PlayerStandUp();
    yield return new WaitForSeconds(.2f);
    footsteps.footstepsEnabled = true;
    opt.settingsAllowed = true;
  }

  public void PlayerStandUp() {
    crosshair.SetActive(true);
    // Set while still parented so the position is relative to the train; unparenting then keeps
    // that world position.
    player.transform.localPosition = pos_player_standup.transform.localPosition;
    player.transform.parent = null;
    cc.enabled = true;
  }

  public void OnDistanceThreshold() {
    speaker_leaving.Play();
    StartCoroutine(delay());
  }

  IEnumerator delay() {
    yield return new WaitForSeconds(1.96f);
    anim.SetBool("moving to destination", false);
    anim.SetBool("leaving station", true);
  }

  void TrainMovement() {
    if (moving) {
      elapsed += Time.deltaTime;
      // Runs only while moving is true; Vector3.Lerp clamps the factor, so the train stops at
      // nextPos once elapsed passes duration.
      float lerpFactor = elapsed / duration;
      parent.transform.localPosition = Vector3.Lerp(currentPos, nextPos, lerpFactor);
    }
  }
}
