/*
 * Stores data for each lifeform in parallel arrays, along with its audio clips. SelectLifeform
 * picks one entry at random by storing its index together with the known and hostile flags.
 */
using UnityEngine;

public class lifeformData : MonoBehaviour
{
    public bool isConscious;
    public bool isClassKnown;
    public bool isHostile;
    public int activeIndex;
    public AudioClip sound_day1;
    public AudioClip soundstruggle_day1;

    public AudioClip sound_day2;
    public AudioClip soundstruggle_day2;

    public AudioClip sound_day3;
    public AudioClip soundstruggle_day3;

    public AudioClip sound;
    public AudioClip sound_struggle;
    public AudioClip sound_knockout;

    public string[] weight;
    public string[] depth;
    public string[] mainClass;
    public string[] subClass;
    public string[] trueClass;
    public string threatLevel;

    public int[] amount_nitro;
    public int[] amount_iso;
    public int[] amount_sevo;
    public int[] waypoint_index1;
    public int[] waypoint_index2;
    public int[] waypoint_index3;
    public int[] waypoint_index4;

    public void SelectLifeform(bool known, bool hostile)
    {
        // Integer Random.Range excludes its upper bound, so activeIndex falls in 0..47, and any
        // array indexed with it needs at least 48 entries.
        activeIndex = Random.Range(0, 48);
        isClassKnown = known;
        isHostile = hostile;
    }
}
