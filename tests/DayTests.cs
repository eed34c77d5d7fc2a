/*
 * Checks the scene setup that Day(d) produces for each day, and the dream, wake-up, sleep and
 * death sequences between days. The theory compares each day's allowed interactions, equipment,
 * save slot, lifeform data and start state with per-day expectations in one pass. The facts each
 * follow one transition in time: a death flag replacing the dream, the dreams on days 1 and 2
 * ending with the cell opening, sleeping into the next day, and dying into a reload of main.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DayTests : Lab
{
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EachDaySetsItsFlagsEquipmentLifeformAndSave(int d)
    {
        // Nine is not a day number, so days 0 and 4 are seen leaving the save alone while days 1
        // to 3 overwrite it with d.
        PlayerPrefs.SetInt("save file", 9);
        Day(d);
        Engine.Frame(Step);
        bool[] flags = { gl.interactionAllowed_analyzer, gl.interactionAllowed_carrierLever, gl.interactionAllowed_casingRack,
            gl.interactionAllowed_ejectDisk, gl.interactionAllowed_injector, gl.interactionAllowed_instrument, gl.interactionAllowed_welder };
        // Days 1 and 3 enable all seven of these flags, and the other days none.
        Assert.Equal(d == 1 || d == 3 ? 7 : 0, flags.Count(f => f));
        Assert.Equal(d != 2, gl.interactionAllowed_computer);
        Assert.Equal(d != 2 && d != 4, gl.pickupAllowed);
        Assert.Equal(d >= 3, equipment.surfaceAnalyzer_done.activeSelf && equipment.welder_done.activeSelf);
        Assert.Equal(d >= 3, !equipment.surfaceAnalyzer_wip.activeSelf && !equipment.welder_wip.activeSelf);
        Assert.Equal(d >= 1 && d <= 3 ? d : 9, PlayerPrefs.GetInt("save file"));
        // Threat levels by day: none, 1, 3, 5, none.
        Assert.Equal(new[] { "", "1", "3", "5", "" }[d], data.threatLevel);
        Assert.Equal(d == 1, data.isClassKnown);
        Assert.Equal(d == 3, data.isHostile);
        if (d >= 1 && d <= 3)
            Assert.Same(new[] { data.soundstruggle_day1, data.soundstruggle_day2, data.soundstruggle_day3 }[d - 1], data.sound_struggle);
        Assert.Equal(d == 0, player.transform.parent == train.parent.transform);
        Assert.Equal(d == 0, blockout.parent_exterior.activeSelf);
        Assert.Equal(d == 2, blankDisk.readyToFire && day.blankDiskObj.activeSelf);
        Assert.Equal(d == 3, detonator.activeSampleBranch.isMarked && detonator.detonatorParent.activeSelf);
        // Forcing the parent active means Find can only fail if the object was removed, which
        // happens on day 2.
        detonator.detonatorParent.SetActive(true);
        Assert.Equal(d == 2, GameObject.Find("detonatorParent") == null);
        Assert.Equal(d == 3, data.depth[data.activeIndex] == "-5409m");
        Assert.Equal(d == 3, opt.settingsAllowed);
        Assert.Equal(d >= 3, sleep.speaker_buzzer.isPlaying);
        // On day 0 the overlay is still fully opaque at 2.9 s and partly faded by 3.4 s.
        if (d == 0)
        {
            Assert.False(day.controlpanel_desk.activeSelf);
            Assert.False(day.day0_disableArray[0].activeSelf);
            Run(2.9f);
            Assert.Equal(1f, tran.color.a);
            Run(0.5f);
            Assert.InRange(tran.color.a, 0.5f, 0.9f);
        }
    }

    [Fact]
    public void ADeathMakesTheDayStartWithTheDay3DreamAndClearsTheFlag()
    {
        // On day 2 the died flag gives the buzzer wake-up, the welder, pickup and the finished
        // analyzer instead of the cracked-vessel dream, and the flag is reset on the first frame.
        PlayerPrefs.SetInt("died", 1);
        Day(2);
        Engine.Frame(Step);
        Assert.Equal(0, PlayerPrefs.GetInt("died"));
        Assert.False(dream.crackedVessel.activeSelf);
        Assert.True(sleep.speaker_buzzer.isPlaying);
        Assert.True(gl.interactionAllowed_welder && gl.pickupAllowed);
        Assert.True(equipment.surfaceAnalyzer_done.activeSelf);
        Run(3.1f);
        Assert.True(look.playerCanLookAround);
    }

    [Fact]
    public void TheDay0DreamEndsInTheBuzzerWakeUpThatOpensTheCell()
    {
        Day(1);
        Engine.Frame(Step);
        Assert.True(dream.parent_day0.activeSelf);
        Assert.True(dream.speaker_nature.isPlaying);
        Assert.Equal(0.6f, player.transform.position.y, 3);
        // The player lies at y = 0.6 until the dream ends within 6 s, stands at y = 1 about 3.1 s
        // later, and the cell opens within 1.3 s after that.
        Run(6f);
        Assert.False(dream.parent_day0.activeSelf);
        Assert.False(dream.speaker_nature.isPlaying);
        Assert.True(sleep.speaker_buzzer.isPlaying);
        Assert.True(opt.settingsAllowed);
        Assert.False(look.playerCanLookAround);
        Run(3.1f);
        Assert.Equal(1f, player.transform.position.y, 3);
        Assert.True(look.playerCanLookAround && sleep.cc.enabled && sleep.crosshair.activeSelf);
        Run(0.3f);
        Assert.True(steps.footstepsEnabled);
        Assert.False(cell.anim.GetBool("open"));
        Run(1f);
        Assert.True(cell.anim.GetBool("open"));
        Assert.True(sleep.trig_closer.activeSelf);
    }

    [Fact]
    public void TheDay1DreamLastsUntilThePlayerLooksAtTheCrackedVesselAndThenRestoresTheLab()
    {
        Day(2);
        Run(2.1f);
        Assert.True(dream.crackedVessel.activeSelf);
        Assert.True(dream.railing_cracked.activeSelf && !dream.railing_orig.activeSelf);
        Assert.False(dream.parent_airlockSide.activeSelf);
        Run(10f);
        Assert.True(dream.crackedVessel.activeSelf);
        Assert.False(gl.pickupAllowed);
        // The cracked vessel stays for at least 12 s without a look. After the look it is still
        // shown at 4.9 s and gone at 5.1 s, when the lab and its permissions return.
        Look(dream.trig_crackedvessel);
        Run(4.9f);
        Assert.True(dream.crackedVessel.activeSelf);
        Run(0.2f);
        Assert.False(dream.crackedVessel.activeSelf);
        Assert.True(dream.parent_airlockSide.activeSelf && dream.railing_orig.activeSelf);
        Assert.True(gl.pickupAllowed && gl.interactionAllowed_computer && gl.interactionAllowed_injector);
        Assert.True(equipment.surfaceAnalyzer_done.activeSelf);
        Run(4.4f);
        Assert.True(cell.anim.GetBool("open"));
    }

    [Fact]
    public void WalkingIntoTheCellAllowsSleepAndTheBedLoadsTheNextDay()
    {
        Day(1);
        // 10.5 s lets the day-1 wake-up finish and open the cell before the trigger is placed.
        Run(10.5f);
        var trigger = Zone<cellDoorTrigger>(0, -3);
        trigger.task = "interior";
        trigger.sleep = sleep;
        trigger.ambience = ambience;
        trigger.player = player;
        trigger.door = cell;
        // Before the player has walked into the cell the bed does nothing, so looking around stays
        // enabled.
        Interact(sleep.trig_bed);
        Assert.True(look.playerCanLookAround);
        Walk(0, -2.5f);
        Assert.False(trigger.gameObject.activeSelf);
        Assert.True(cell.anim.GetBool("close"));
        Assert.True(sleep.canSleep);
        Walk(0, 0);
        Interact(sleep.trig_bed);
        Assert.False(sleep.canSleep);
        Assert.False(look.playerCanLookAround);
        // The next day is saved between 3.9 s and 4.1 s after lying down, and the standalone
        // managers object is gone by then.
        Run(3.9f);
        Assert.Equal(1, PlayerPrefs.GetInt("active day"));
        Run(0.2f);
        Assert.Equal(2, PlayerPrefs.GetInt("active day"));
        Assert.Null(GameObject.Find("standalone managers"));
    }

    [Fact]
    public void DeathSetsTheFlagShowsTheBrokenLabAndReloadsMain()
    {
        int loads = 0;
        // Counting loads shows the reload happens between 1.3 s and 1.36 s after death.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => loads++;
        Death().OnDeath();
        Assert.Equal(1, PlayerPrefs.GetInt("died"));
        Assert.True(dead.pp_death.activeSelf && !dead.pp_normal.activeSelf);
        Assert.True(dead.light_death.enabled && !dead.light_main.enabled);
        Assert.True(dead.brokenParent.activeSelf && !dead.vesselParent.activeSelf);
        Assert.True(dead.particle.isPlaying);
        Run(1.3f);
        Assert.Equal(0, loads);
        Run(0.06f);
        Assert.Equal(1, loads);
        Assert.Equal("main", Scene);
    }
}
