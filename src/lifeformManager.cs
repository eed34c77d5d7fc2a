/*
 * Keeps a selected index, and its SelectLifeform method has an empty body.
 */
using UnityEngine;

public class lifeformManager : MonoBehaviour
{
    public int selectedIndex;

    public void SelectLifeform()
    {
    }
}
