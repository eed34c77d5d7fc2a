/*
 * Plays both day-4 endings against their timelines. ExplodedLaboratoryTests builds the
 * lab-explosion host in its constructor, so both of its facts share it: the player wakes, regains
 * control, walks to the train trigger and rides on to the credits and the menu. BadEndingTests
 * builds its host inside the test, after Injector has made the vessel, injector and death parts.
 * It then checks each stage of the sequence at cumulative times after StartEnding.
 */
using UnityEngine;
using Xunit;

public class ExplodedLaboratoryTests : Lab
{
    labExplosionHost host;
    GameObject trainTrigger;

    /// <summary>
    /// Day 4 in the exploded laboratory scene. Wire fills every public field that is still empty,
    /// so inviswall and credits exist here; they are switched off so the test can see the ending
    /// turn them on.
    /// </summary>
    public ExplodedLaboratoryTests() : base(4, "exploded laboratory")
    {
        host = Add<labExplosionHost>("lab explosion host");
        host.player = player;
        host.pos_standing = Obj("pos_standing", null, 0, 1, 1);
        host.tranScript = Fade();
        // The distance checker sits at x 10 at the player's walking height, which is where
        // Walk(10, 0) in the main fact ends.
        host.distanceChecker = Obj("distance checker", null, 10, 1, 0);
        host.threshold = 3;
        host.trainparent = Obj("train", null, 10, 0, 3);
        host.cc = player.GetComponent<CharacterController>();
        host.mouse = look;
        host.footsteps = steps;
        host.speakers = new[] { Add<speakerControls>("ambience") };
        host.speakers[0].gameObject.AddComponent<AudioSource>();
        host.speakers[0].duration = 2;
        Wire(host).speaker_music.gameObject.AddComponent<speakerControls>().duration = 2;
        host.inviswall.SetActive(false);
        host.credits.SetActive(false);
        // A unit box trigger at (10, 1, 3) that Walk(10, 3) enters; the test expects it to switch
        // itself off once the player boards.
        var trigger = Zone<enterTrainTrigger>(10, 3);
        trigger.player = player;
        trigger.host = host;
        trainTrigger = trigger.gameObject;
    }

    [Fact]
    public void FootstepsComeBackAfterTheWakeUpAndPlayOnlyWhileThePlayerMoves()
    {
        // The wake-up ends between 6.1 and 6.4 seconds: footsteps are still off at 6.1 and on by
        // 6.4.
        Run(6.1f);
        Assert.False(steps.footstepsEnabled);
        Run(0.3f);
        Assert.True(steps.footstepsEnabled);
        AudioSource stepSound = player.GetComponent<AudioSource>();
        Assert.False(stepSound.isPlaying);
        // Ten frames of movement start the step sound, and a tenth of a second standing still
        // stops it.
        Walk(0, 2);
        Assert.True(stepSound.isPlaying);
        Run(0.1f);
        Assert.False(stepSound.isPlaying);
    }

    [Fact]
    public void ThePlayerWakesReachesTheTrainAndTheEndingLoadsTheMenu()
    {
        Engine.Frame(Step);
        Assert.False(host.cc.enabled);
        Assert.False(look.playerCanLookAround);
        Assert.True(host.speaker_ambexplosion.isPlaying);
        // After the wake-up the player stands at pos_standing, whose z is 1.
        Run(6.1f);
        Assert.True(host.cc.enabled);
        Assert.True(look.playerCanLookAround);
        Assert.Equal(1f, player.transform.position.z, 3);

        Walk(10, 0);
        Assert.True(host.speaker_engine.isPlaying);
        Walk(10, 3);
        Assert.False(trainTrigger.activeSelf);
        Assert.True(host.anim.GetBool("ending moving"));
        Assert.True(host.inviswall.activeSelf);
        Assert.Same(host.trainparent.transform, player.transform.parent);
        Assert.False(steps.footstepsEnabled);
        // Timings counted from boarding: the music starts and the ambience is fading by 5.1 s, the
        // fade speed is 0.3 by 17.1 s, the credits show by 24.7 s, and the menu loads between 69.0
        // and 69.3 s.
        Run(5.1f);
        Assert.True(host.speaker_music.isPlaying);
        Assert.True(host.speakers[0].source.volume < 1);
        Run(12f);
        Assert.Equal(0.3f, host.tranScript.transitionSpeed);
        Run(7.6f);
        Assert.True(host.credits.activeSelf);
        Assert.True(host.anim_credits.GetBool("scrolling"));
        Run(44.3f);
        Assert.Equal("exploded laboratory", Scene);
        Run(0.3f);
        Assert.Equal("menu", Scene);
    }
}

public class BadEndingTests : Lab
{
    public BadEndingTests() : base(4) { }

    [Fact]
    public void TheFinalEmailsTimelineTasersRidesTheVesselInjectsAndLoadsTheMenu()
    {
        Injector();
        var ending = Add<badEndingHost>("bad ending");
        ending.injectorPanel = panel;
        ending.data = data;
        ending.playerCamera = cam.GetComponent<Camera>();
        ending.vesselScript = vessel;
        ending.cc = player.GetComponent<CharacterController>();
        ending.mouse = look;
        ending.footsteps = steps;
        ending.player = player;
        ending.vesselparent = vessel.vesselParent;
        ending.pos_invessel = Obj("pos_invessel", null, 0, 0.5f, 0);
        ending.decoyCase = DrugCase(100, 0, 0).gameObject;
        ending.injectorIntake = intakeParent;
        ending.tranScript = Fade();
        Wire(ending).reverb.SetActive(false);
        ending.music_controls = ending.speaker_music.gameObject.AddComponent<speakerControls>();
        Engine.Frame(Step);

        ending.StartEnding();
        Run(21.05f);
        Assert.True(ending.speaker_taser_mono.isPlaying);
        Run(3.8f);
        Assert.Equal(-5000f, player.transform.position.z);
        Run(5f);
        Assert.Same(vessel.vesselParent.transform, player.transform.parent);
        Assert.False(look.enabled);
        Assert.True(ending.reverb.activeSelf);
        // Slot gives the intake parent one child, its trigger, so a count of 2 means one more
        // object has been placed in it.
        Assert.Equal(2, intakeParent.transform.childCount);
        Run(16.1f);
        Assert.Equal(vessel.posUp.y + 0.5f, player.transform.position.y, 2);
        Assert.True(data.isConscious);
        Run(5f);
        Assert.True(vessel.arrived);
        Assert.Equal(1, injector.injectorLocationIndex);
        Run(4.6f);
        Assert.True(panel.inProgress);
        Assert.True(injector.anim.GetBool("insert drugs"));
        Run(11.3f);
        Assert.False(data.isConscious);
        Assert.False(PlayerPrefs.HasKey("died"));
        Run(9f);
        Assert.True(ending.credits.activeSelf);
        Run(44.5f);
        Assert.Equal("menu", Scene);
    }
}
