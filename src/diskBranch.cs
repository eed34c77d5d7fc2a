using UnityEngine;

/// <summary>
/// Per-disk data; slotIndex selects which holder position the disk snaps into.
/// </summary>
public class diskBranch : MonoBehaviour
{
    public int slotIndex;
    public Texture[] images;
    public string header;
    public bool isBlank;
    public bool wiped;
}
