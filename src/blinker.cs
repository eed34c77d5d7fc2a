/*
 * Switches a set of renderers between the red and black materials and turns a set of lights on or
 * off to match; Start puts everything in the off state.
 */
using UnityEngine;

public class blinker : MonoBehaviour
{
    public MeshRenderer[] objects;
    public Light[] lamps;
    public Material red;
    public Material black;
    public float delay;
 

    // Start is called before the first frame update
    void Start()
    {
        Blinker(false);
    }

    /// <summary>
    /// true gives red materials with every lamp enabled; false gives black materials with every
    /// lamp disabled.
    /// </summary>
    public void Blinker(bool state)
    {
        if(state)
        {
            for(var i = 0; i < objects.Length; i++)
            {
                objects[i].material = red;
            }
            for (var i = 0; i < lamps.Length; i++)
            {
                lamps[i].enabled = true;
            }
        }

        else
        {
            for (var i = 0; i < objects.Length; i++)
            {
                objects[i].material = black;
            }
            for (var i = 0; i < lamps.Length; i++)
            {
                lamps[i].enabled = false;
            }
        }
    }
}
