/*
 * Reduces the lighting to one main light by disabling every object in disableArray and then
 * enabling mainLight.
 */
using UnityEngine;

public class computerLightSetup : MonoBehaviour
{
    public GameObject mainLight;
    public GameObject[] disableArray;

    public void SetupLights()
    {
        for (int i = 0; i < disableArray.Length; i++)
        {
            disableArray[i].SetActive(false);
        }
        mainLight.SetActive(true);
    }
}
