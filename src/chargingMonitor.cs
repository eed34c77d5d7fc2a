/*
 * Shows the charger's status and tops up the welder's charge while the welder is seated. The
 * charger slot calls StartCharging and StopCharging, which swap the two display groups and start
 * or stop the Charging coroutine by name. The coroutine adds increment_charge every delay_charge
 * seconds, clamps the level to charger_maxvalue, and writes it as level/max. Start sets the welder
 * to full charge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class chargingMonitor : MonoBehaviour
{
    public balanceVariables balance;
    public welderBranch welder;
    public TMP_Text chargevalue_text;
    public GameObject parent_charging;
    public GameObject parent_nofabricator;
    public bool charging;

    private void Start()
    {
        welder.chargeLevel = balance.charger_maxvalue;
    }

    public void StartCharging()
    {
        parent_nofabricator.SetActive(false);
        parent_charging.SetActive(true);
        charging = true;
        // The coroutine is started by its string name so that StopCharging can stop it with the
        // same name.
        StartCoroutine("Charging");
    }
    public void StopCharging()
    {
        parent_charging.SetActive(false);
        parent_nofabricator.SetActive(true);
        charging = false;
        StopCoroutine("Charging");
    }
    private IEnumerator Charging()
    {
        while(charging == true)
        {
            // Grows by increment_charge until it reaches charger_maxvalue, and stops there.
            if (welder.chargeLevel != balance.charger_maxvalue)
            {
                // Example: with a max of 100 and an increment of 15, a level of 90 becomes 105,
                // and the next line clamps it to 100.
                welder.chargeLevel = welder.chargeLevel + balance.increment_charge;
                if (welder.chargeLevel > balance.charger_maxvalue) { welder.chargeLevel = balance.charger_maxvalue; }
            }
            chargevalue_text.text = welder.chargeLevel.ToString() + $"/{balance.charger_maxvalue}";
            yield return new WaitForSeconds(balance.delay_charge);
            yield return null;
        }
        yield return null;
    }
}
