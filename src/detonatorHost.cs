/*
 * Either removes the detonator casing for good, or shows it with its marked renderer and flags the
 * linked sample as marked. HideMarkedCasing destroys the object, so SpawnDetonator cannot show it
 * later in the same scene.
 */
using UnityEngine;

public class detonatorHost : MonoBehaviour
{
    public GameObject detonatorParent;
    public sampleBranch activeSampleBranch;
    public MeshRenderer rend_normal;
    public MeshRenderer rend_marked;

    public void HideMarkedCasing()
    {
        Destroy(detonatorParent);
    }
    public void SpawnDetonator()
    {
        detonatorParent.SetActive(true);
        rend_normal.enabled = false;
        rend_marked.enabled = true;
        activeSampleBranch.isMarked = true;
    }
}
