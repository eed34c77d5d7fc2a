/*
 * Moves the computer screen's cursor object to follow the mouse while the computer view is active.
 * Each frame the mouse position is turned into a 0 to 1 fraction of the screen and multiplied by a
 * per-axis multiplier. Each axis is applied only when its value lies strictly between its min and
 * max, so the cursor holds at the last in-range position on that axis.
 */
using UnityEngine;

public class computerCursor : MonoBehaviour
{
    public computerTransition computer;
    public GameObject cursorObj;
    public float velocity;
    public float multiplier_vertical;
    public float multiplier_horizontal;
    public float max_vertical;
    public float min_vertical;
    public float max_horizontal;
    public float min_horizontal;
    private bool inRange_horizontal;
    private bool inRange_vertical;

    void Update()
    {
        if (computer.viewing == true)
        {
            CursorMovement();
        }
    }
    private void CursorMovement()
    {
        Vector3 pos = Input.mousePosition;
        // Example: with multiplier_horizontal at 10 and the mouse at half the screen width, x is
        // 5, so the cursor's local z becomes -5 + 10 = 5.
        float x = pos.x / Screen.width * multiplier_horizontal;
        float y = pos.y / Screen.height * multiplier_vertical;
        if (x > min_horizontal && x < max_horizontal)
        {
            inRange_horizontal = true;
        }
        else
        {
            inRange_horizontal = false;
        }
        if (y > min_vertical && y < max_vertical)
        {
            inRange_vertical = true;
        }
        else
        {
            inRange_vertical = false;
        }
        if (inRange_vertical == true)
        {
            // Screen height maps to local y, offset by 5. Screen width maps to local z, inverted
            // and offset by 10. Local x is fixed at -3.
            cursorObj.transform.localPosition = new Vector3(
                -3f,
                y - 5f,
                cursorObj.transform.localPosition.z
            );
        }
        if (inRange_horizontal == true)
        {
            cursorObj.transform.localPosition = new Vector3(
                -3f,
                cursorObj.transform.localPosition.y,
                -x + 10f
            );
        }
    }
}
