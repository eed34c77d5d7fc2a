/*
 * Bobs this object between min and max at a speed chosen anew every few seconds. When has is true,
 * it draws a two-point line from start to end each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class wireBranch : MonoBehaviour
{
    public LineRenderer line;
    public GameObject start, end;
    public float velocity;
    public float vel1, vel2;
    public float max, min;
    public bool goingUp;

    public bool has, active;
    bool moving;

    void Start()
    {
      if (has) {
        line = gameObject.GetComponent<LineRenderer>();
        line.positionCount = 2;
        line.startWidth = .08f;
        line.endWidth = .08f;
      }
    }

    void Update() {
      if (active) {
        Move();
      }

      // moving starts false, so the first Update starts ChangeVelocity once; it runs even when
      // active is false.
      if (!moving) {
        moving = true;
        StartCoroutine(ChangeVelocity());
      }

      if (has) {
        SetWire();
      }
    }

    IEnumerator ChangeVelocity() {
      while (moving) {
        velocity = Random.Range(vel1, vel2);
        // The integer overload excludes the maximum, so the wait is 2 or 3 seconds.
        yield return new WaitForSeconds(Random.Range(2, 4));
        yield return null;
      }

      yield return null;
    }

    void Move() {
      if (goingUp) {
        gameObject.transform.position += Vector3.up * Time.deltaTime * velocity;
      }
      else {
        gameObject.transform.position += Vector3.down * Time.deltaTime * velocity;
      }

      // Direction flips only after crossing a bound, so the object can pass max or min by one
      // frame's step.
      if (gameObject.transform.position.y > max) {
        goingUp = false;
      }
      if (gameObject.transform.position.y < min) {
        goingUp = true;
      }
    }

    void SetWire() {
      line.SetPosition(0, start.transform.position);
      line.SetPosition(1, end.transform.position);
    }
}
