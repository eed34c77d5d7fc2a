/*
 * Shows the hint only while the saved "first time" equals 1, then sets it to 0. HideHint always
 * hides it.
 */
using UnityEngine;

public class exitHint : MonoBehaviour
{

    public GameObject hint;

    public void ShowHint()
    {
        if (PlayerPrefs.GetInt("first time") == 1)
        {
            hint.SetActive(true);
            PlayerPrefs.SetInt("first time", 0);
        } 
    }

    public void HideHint()
    {
        hint.SetActive(false);
    }

}
