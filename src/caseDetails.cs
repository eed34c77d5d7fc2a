using UnityEngine;

/// <summary>
/// Drug amounts are on a 0 to 100 scale; the liquid height is the sum divided by 100.
/// </summary>
public class caseDetails : MonoBehaviour
{
        //CASE CONTENTS CONTAINER
    //Attach this script to the object you wish to store specific drugs in.
    //This script holds data about the case's amounts of different drugs and is essentially
    //the case's "amount variables". Your vital script gathers info from this script and not the actual case.
    //this way you could have mutliple cases with their own contents instead of having it possibly share data.
    /***********************************************************************************************
     * INSTRUCTIONS
     * Create an empty GameObject. Add the liquids parent as child with a white material on it.
     * Attach this script to the object you wish to hold this information.
     ************************************************************************************************
     */

    public bool injecting;
    /// <summary>
    /// Units removed per second from each non-empty drug while injecting.
    /// </summary>
    public float inject_rate;

    //contents' amounts
    public float case_sum;
    public float case_nitro;
    public float case_iso;
    public float case_sevo;

    //Save your Liquids' groups' visual elements in a PARENT with this structure:
    //Parent, which includes all elements
        //child, which includes all meshes of liquid

    //find and save parents of your liquids for visualisation of the liquid volumes.
    //Nothing should be left out that is not meant to be there.
    public GameObject liquidParent;

    void Start()
    {
        liquidParent = this.gameObject.transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        Values();
        LiquidVisuals();
        InjectContents();
    }



    //Calculates the sum of all contents.
    void Values()
    {
        case_sum = case_nitro + case_iso + case_sevo;
    }

    void LiquidVisuals()
    {
        MeshRenderer liquidVisuals = liquidParent.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();

        //Sets the Y scale of the liquid parent to a normalised value of the sum
        liquidParent.transform.localScale = new Vector3(liquidParent.transform.localScale.x, case_sum/100, liquidParent.transform.localScale.z);

        // Below 0.1 the liquid mesh is hidden so a near-empty case shows nothing.
        if(case_sum < 0.1f)
        {
            liquidVisuals.enabled = false;
        }
        else
        {
            liquidVisuals.enabled = true;
        }
    }

    public void ResetZero()
    {
        case_nitro = 0f;
        case_iso = 0f;
        case_sevo = 0f;
    }

    void InjectContents()
    {
        if(injecting)
        {
            // The check is made before subtracting, so a value can end slightly below zero and
            // then stops decreasing.
            if(case_nitro > 0)
            {
                case_nitro -= inject_rate * Time.deltaTime;
            }
            if (case_iso > 0)
            {
                case_iso -= inject_rate * Time.deltaTime;
            }
            if (case_sevo > 0)
            {
                case_sevo -= inject_rate * Time.deltaTime;
            }
        }
    }
}
