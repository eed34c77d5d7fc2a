/*
 * Drives a welder, its charging dock and a vessel's condition through simulated time, asserting on
 * repair, charge use, recharge and death. The constructor builds the scene and sets the balance
 * values that the expected numbers in each test follow from. Weld holds Interact while looking at
 * the hull, and StopWelding releases it.
 */
using UnityEngine;
using Xunit;

public class WelderTests : Lab
{
    welderBranch welder;
    itemBranch welderItem;
    chargerSlot charger;
    GameObject hull;

    public WelderTests()
    {
        Vessel();
        Death();
        balanceVariables balance = vessel.balance;
        // These delays and increments set the expected values below, for example four 0.5-second
        // ticks in 2.1 seconds.
        balance.welder_incrementcharge = 10;
        balance.welder_delaycharge = 0.5f;
        balance.delay_repair = 0.5f;
        balance.increment_repair = 5;
        balance.charger_maxvalue = 100;
        balance.increment_charge = 30;
        balance.delay_charge = 0.1f;
        vessel.vesselParent.transform.position = vessel.posUp;
        // The hull sits at the same posUp point the vessel parent was just moved to.
        hull = Solid("vessel hull", vessel.vesselParent, false, vessel.posUp.x, vessel.posUp.y, vessel.posUp.z);
        welderItem = Item("welder");
        charger = Solid("charger trigger", Obj("charger")).AddComponent<chargerSlot>();
        // The charger needs this child, because the first test checks that a docked welder is
        // parented to the charger's insertPosition.
        Obj("insert point", charger.gameObject);
        Speaker("charger speaker", charger.gameObject);
        charger.insertAllowed = true;
        welder = Add<welderBranch>("welder");
        welder.dead = dead;
        welder.player = player;
        welder.vessel = vessel;
        welder.balance = balance;
        welder.inventory = inventory;
        welder.trig_vessel = hull;
        welder.trig_intake = charger.gameObject;
        welder.flicker = Add<flickerLight>("welder light");
        welder.flicker.lamp = Add<Light>("welder lamp");
        welder.duration = 0.2f;
        charger.welder = Wire(welder);
        var monitor = Add<chargingMonitor>("charging monitor");
        monitor.balance = balance;
        monitor.welder = welder;
        charger.charger = Wire(monitor);
        Wire(charger);
    }

    void Weld(float seconds)
    {
        Look(hull);
        Input.SetButton("Interact", true);
        Run(seconds);
    }

    void StopWelding()
    {
        Input.SetButton("Interact", false);
        // One frame is stepped so the released button is seen before the test asserts that welding
        // stopped.
        Engine.Frame(Step);
    }

    [Fact]
    public void WeldingRepairsUpTo100SpendsChargeUntilNoneIsLeftAndTheDockRechargesToItsMaximum()
    {
        Run(0.6f);
        Assert.Equal(100f, welder.chargeLevel);
        Interact(welderItem.gameObject);
        Assert.True(gl.holdingWelder);
        vessel.condition = 50;
        // Four ticks in 2.1 seconds give condition 50 + 4×5 = 70 and charge 100 − 4×10 = 60.
        Weld(2.1f);
        Assert.True(welder.welding && welder.sparks.isPlaying && welder.flicker.lamp.enabled);
        Assert.Equal(70f, vessel.condition);
        Assert.Equal(60f, welder.chargeLevel);
        StopWelding();
        Assert.False(welder.welding || welder.sparks.isPlaying || welder.speaker_welding.isPlaying);
        // 60 is off the charger's step of 30 below its maximum of 100.
        Interact(charger.gameObject);
        Run(0.6f);
        Assert.Equal("100/100", charger.charger.chargevalue_text.text);
        Interact(welderItem.gameObject);
        Run(0.5f);
        vessel.condition = 98;
        // One tick takes 98 + 5 = 103, and the assert expects this to be capped at 100.
        Weld(0.6f);
        Assert.Equal(100f, vessel.condition);
        // Interact stays held, so charge keeps draining at a full hull: 10 ticks over 5.1 seconds
        // take 100 down to 0.
        Run(4.5f);
        Assert.Equal(0f, welder.chargeLevel);
        Assert.False(welder.welding || welder.speaker_welding.isPlaying);
        StopWelding();

        Interact(charger.gameObject);
        Assert.Equal("", inventory.heldItem);
        Assert.Same(charger.insertPosition.transform, welderItem.transform.parent);
        Assert.True(charger.charger.parent_charging.activeSelf);
        // Steps of 30 from 0 pass the maximum of 100 on the fourth step, and the level is expected
        // to stop at 100.
        Run(1.1f);
        Assert.Equal(100f, welder.chargeLevel);
        Assert.Equal("100/100", charger.charger.chargevalue_text.text);
        Run(0.2f);
        Interact(welderItem.gameObject);
        Assert.Equal("welder", inventory.heldItem);
        Assert.False(charger.charger.charging);
        Assert.True(charger.charger.parent_nofabricator.activeSelf);
    }

    [Fact]
    public void AConditionBelowZeroKillsThePlayerOnce()
    {
        int loads = 0;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => loads++;
        Engine.Frame(Step);
        vessel.condition = -1;
        Engine.Frame(Step);
        Assert.Equal(1, PlayerPrefs.GetInt("died"));
        Assert.Equal(0f, vessel.condition);
        PlayerPrefs.DeleteKey("died");
        // After the first death is recorded, a second negative condition must neither write the
        // key again nor load another scene.
        vessel.condition = -1;
        Run(1.4f);
        Assert.False(PlayerPrefs.HasKey("died"));
        Assert.Equal(1, loads);
    }
}
