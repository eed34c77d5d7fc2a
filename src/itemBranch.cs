/*
 * Holds per-item data read by the inventory and intake scripts: alias, held offsets, pickup flag,
 * sounds, and the object, collider and scale captured at start.
 */
using UnityEngine;

public class itemBranch : MonoBehaviour {

    public GameObject obj;
    public MeshCollider cldr;
    public string alias;

    public Vector3 offset_pos;
    public Quaternion offset_rot;
    public Vector3 offset_scale;

    public bool canBePickedUp;
    public Vector3 originalScale;
    public AudioClip sound;
    public AudioClip attempt;

    public Vector3 originalPos;
    public Quaternion originalRot;
    public bool usingOriginals;

    private void Start() {
        obj = this.gameObject;
        originalScale = obj.transform.localScale;
        cldr = this.gameObject.GetComponent<MeshCollider>();
    }
}
