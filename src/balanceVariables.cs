/*
 * Holds tuning numbers that are set in the Inspector; this class neither reads nor changes them.
 */
using UnityEngine;

public class balanceVariables : MonoBehaviour
{
    public float welder_incrementcharge;
    public float welder_delaycharge;
    public float charger_maxvalue;
    public float increment_charge;
    public float delay_charge;
    public float increment_repair;
    public float delay_repair;
    public float increment_break;
    public float delay_break_range1;
    public float delay_break_range2;
}
