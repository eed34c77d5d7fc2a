/*
 * Fades a full-screen RawImage by changing its alpha each frame. Public methods set direction
 * flags and clear the others. fadeToBlack raises alpha toward 1, in black or white, and
 * fadeToOpaque lowers it toward 0. The Cut methods set alpha at once and stop any fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class transition : MonoBehaviour {
  public RawImage viewblocker;
  public Color color;
  public float transitionSpeed, transitionSpeed_white;
  bool fadeToBlack, fadeToOpaque, fadeToOpaqueFromWhite, fadeToWhite;

  void Update() {
    // Applied before this frame's change, so the image shows the previous frame's value.
    viewblocker.color = color;

    if (fadeToBlack == true && color.a < 1) {
      FadingToBlack();
    }

    if (fadeToOpaque == true && color.a > 0) {
      FadingToOpaque();
    }
  }

  public void FadeToBlack() {
    fadeToWhite = false;
    fadeToOpaque = false;
    fadeToOpaqueFromWhite = false;
    fadeToBlack = true;
  }

  public void FadeToOpaque() {
    fadeToWhite = false;
    fadeToBlack = false;
    fadeToOpaqueFromWhite = false;
    fadeToOpaque = true;
  }

  public void FadeToOpaqueFromWhite() {
    fadeToWhite = false;
    fadeToBlack = false;
    fadeToOpaqueFromWhite = true;
    // Both flags are set because the white variant runs inside the fadeToOpaque branch.
    fadeToOpaque = true;
  }

  public void FadeToWhite() {
    fadeToOpaqueFromWhite = false;
    fadeToOpaque = false;
    // fadeToBlack is set too because the white fade runs through FadingToBlack.
    fadeToBlack = true;
    fadeToWhite = true;
  }

  public void CutAway() {
    fadeToOpaqueFromWhite = false;
    fadeToOpaque = false;
    fadeToBlack = false;
    fadeToWhite = false;
    color.a = 0;
  }

  /// <summary>
  /// Only alpha changes here; the RGB from the last fade stays.
  /// </summary>
  public void CutToBlack() {
    fadeToOpaqueFromWhite = false;
    fadeToOpaque = false;
    fadeToBlack = false;
    fadeToWhite = false;
    color.a = 1;
  }

  void FadingToBlack() {
    if (fadeToWhite == false) {
      if (color.a < 1) {
        color.r = 0;
        color.g = 0;
        color.b = 0;
        // Alpha can pass 1 by one step: 0.98 + 0.016 × 2 gives 1.012, and Update then stops
        // calling this.
        color.a += Time.deltaTime * transitionSpeed;
      }
    }
    else {
      if (color.a < 1) {
        color.r = 255;
        color.g = 255;
        color.b = 255;
        color.a += Time.deltaTime * transitionSpeed_white;
      }
    }
  }
  void FadingToOpaque() {
    if (fadeToOpaqueFromWhite == false) {
      if (color.a > 0) {
        color.a -= Time.deltaTime * transitionSpeed;
      }
    }
    else {
      if (color.a > 0) {
        color.r = 255;
        color.g = 255;
        color.b = 255;

        color.a -= Time.deltaTime * transitionSpeed_white;
      }
    }
  }
}
