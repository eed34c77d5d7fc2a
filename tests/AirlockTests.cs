/*
 * Drives the day-0 arrival and the airlock entrance through the Lab harness and asserts the state
 * each stage leaves behind. The first test wires an introAirlock to the shared train, player and
 * light mask. It then checks, in time order, the ride, the player's release, the train's departure
 * and the exterior door opened by the camera. Entrance builds the outer airlockTrigger and an
 * inner airlockTrigger_sub zone that share one airlock; the last two tests reuse it.
 */
using UnityEngine;
using Xunit;

public class AirlockTests : Lab
{
    public AirlockTests() : base(0) { }

    [Fact]
    public void TheTrainRideEndsStandingTheStationSendsTheTrainAwayAndTheCameraOpensTheDoor()
    {
        Day(0);
        var intro = Add<introAirlock>("station");
        intro.transform.position = new Vector3(2, 1, 0);
        intro.gl = gl;
        intro.lightmask = Obj("light mask", train.parent);
        intro.airlock = Airlock();
        intro.train = train;
        intro.player = player;
        intro.threshold = 1.5f;
        intro.distance = 10;
        intro.trig_camera = Solid("camera");
        // The forcefield starts off so that the later check after stepping forward shows the
        // station switched it on, not the setup.
        Wire(intro).PatentedAntiSuicideForcefield.SetActive(false);
        Engine.Frame(Step);
        Assert.Same(train.parent.transform, player.transform.parent);
        Assert.False(train.cc.enabled);
        Assert.True(train.anim.GetBool("moving to destination"));
        // Run(32.9f) followed by Run(0.2f) brackets the end of the ride: the player is still
        // parented to the train after the first step and detached after the second.
        Run(32.9f);
        Assert.NotNull(player.transform.parent);
        Run(0.2f);
        Assert.Null(player.transform.parent);
        Assert.True(train.cc.enabled && train.crosshair.activeSelf);
        Assert.Equal(0f, player.transform.position.z, 3);
        Run(0.2f);
        Assert.True(steps.footstepsEnabled && opt.settingsAllowed);
        Assert.False(intro.PatentedAntiSuicideForcefield.activeSelf);

        // Stepping to x = 1 raises the forcefield, drops the light mask off the train and starts
        // the leaving announcement.
        Walk(1, 0);
        Assert.True(intro.PatentedAntiSuicideForcefield.activeSelf);
        Assert.Null(intro.lightmask.transform.parent);
        Assert.True(train.speaker_leaving.isPlaying);
        Run(2f);
        Assert.True(train.anim.GetBool("leaving station"));

        // The buzzer is already playing 1.05 s after the look, but the exterior door only reports
        // opening after 2 s more.
        Look(intro.trig_camera);
        Run(1.05f);
        Assert.True(intro.speaker_buzzer.isPlaying);
        Assert.False(intro.airlock.anim_exterior.GetBool("opening"));
        Run(2f);
        Assert.True(intro.airlock.anim_exterior.GetBool("opening"));
        Assert.False(intro.airlock.preventer_exterior.activeSelf);
    }

    /// <summary>
    /// The outer zone sits at z = 3 and the inner one at z = 6 on a shared airlock, so a walk along
    /// z reaches them in order. The interior blockout starts hidden so the swap can be seen.
    /// </summary>
    airlockTrigger Entrance()
    {
        var entrance = Zone<airlockTrigger>(0, 3);
        entrance.ambienceHost = ambience = Add<ambienceManager>("ambience");
        ambience.ambience_exterior = new[] { Ambience("exterior ambience") };
        ambience.ambience_interior = new[] { Ambience("interior ambience") };
        entrance.mainBlockout = blockout = Wire(Add<blockoutManager>("blockouts"));
        blockout.parent_interior.SetActive(false);
        entrance.airlock = Airlock();
        entrance.player = player;
        var welding = Add<weldingPerson>("welding person");
        welding.disableArray = new[] { Obj("idle person") };
        welding.enableArray = new[] { Obj("working person") };
        welding.flicker = Add<flickerLight>("welding light");
        welding.flicker.lamp = Add<Light>("welding lamp");
        welding.flicker.delay = 0.1f;
        welding.flicker.range2 = 5;
        entrance.welding = Wire(welding);
        var inner = Zone<airlockTrigger_sub>(0, 6);
        inner.player = player;
        inner.airlock = entrance.airlock;
        return entrance;
    }

    [Fact]
    public void WalkingIntoTheAirlockSwapsDoorsAmbienceAndBlockoutsAndStartsTheWelder()
    {
        airlockTrigger entrance = Entrance();
        Engine.Frame(Step);
        // Stopping at z = 2.5 closes the exterior door. Everything after that happens with no
        // further input and is checked at 1, 1.75, 3.75 and 6.75 s.
        Walk(0, 2.5f);
        Assert.True(entrance.airlock.anim_exterior.GetBool("closing"));
        Run(1f);
        Assert.InRange(ambience.ambience_exterior[0].volume, 0.4f, 0.6f);
        Run(0.75f);
        Assert.False(blockout.parent_exterior.activeSelf);
        Assert.True(blockout.parent_interior.activeSelf);
        Assert.True(entrance.welding.enableArray[0].activeSelf && !entrance.welding.disableArray[0].activeSelf);
        Assert.False(entrance.airlock.anim_inner.GetBool("opening"));
        Run(2f);
        Assert.True(entrance.airlock.anim_inner.GetBool("opening"));
        Assert.False(entrance.welding.flicker.lamp.enabled);
        Run(3f);
        Assert.True(entrance.welding.flicker.lamp.enabled);
        Assert.Same(entrance.welding.sound_welding, entrance.welding.speaker_person.lastOneShot);
        // A 0.2 s gap spans two of the flicker's 0.1 s delays, so the recorded range is expected
        // to differ afterwards.
        float range = entrance.welding.flicker.lamp.range;
        Run(0.2f);
        Assert.NotEqual(range, entrance.welding.flicker.lamp.range);

        // At z = 5.5 the inner zone closes the inner door and its own object is gone, so Find by
        // its name returns null.
        Walk(0, 5.5f);
        Assert.True(entrance.airlock.anim_inner.GetBool("closing"));
        Assert.Null(GameObject.Find("airlockTrigger_sub"));
    }

    [Fact]
    public void TheInnerTriggerIsGoneAfterDay0()
    {
        // With the active day set to 1 before the first frame, the inner trigger is removed
        // without any walking.
        PlayerPrefs.SetInt("active day", 1);
        Entrance();
        Engine.Frame(Step);
        Assert.Null(GameObject.Find("airlockTrigger_sub"));
    }
}
