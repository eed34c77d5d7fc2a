/*
 * Exercises small gameplay components on the Lab fixture: the observatory sample intake, timed
 * blinking and fading effects, crosshair and button raycasts, and one-off setup and permission
 * calls. Each test builds objects with Add and Obj and links them with Wire. It then advances time
 * with Run or single Engine.Frame steps and asserts on the resulting public state, plus one
 * private field read by reflection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObservatoryTests : Lab
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnUnmarkedSampleCompletesTheObjectiveAndAMarkedOneBlowsUpTheLab(bool marked)
    {
        observatoryIntake intake = inventory.obsIntake;
        intake.transform.position = Spot();
        intake.opt = Options();
        intake.objective = Objective();
        // The explosion manager gets the player controller, look, footsteps and a fade so its
        // effects can be asserted on those parts.
        var explosion = Add<explosionManager>("explosion");
        explosion.player = player;
        explosion.tranScript = Fade();
        explosion.cc = player.GetComponent<CharacterController>();
        explosion.mouse = look;
        explosion.footsteps = steps;
        intake.explosion = Wire(explosion);
        intake.velocity = 1;
        sampleBranch sample = Sample();
        sample.GetComponent<itemBranch>().alias = "data";
        sample.isMarked = marked;
        // The first Interact picks the sample up; interacting with the intake at once leaves it
        // held, and only the second try 2 s later inserts it.
        Interact(sample.gameObject);
        Interact(intake.gameObject);
        Assert.Equal("data", inventory.heldItem);
        Run(2f);
        Interact(intake.gameObject);
        Assert.Equal("", inventory.heldItem);
        // Once inserted, the sample hangs under the insert position and neither further inserts
        // nor pickups are allowed.
        Assert.Same(intake.insertPosition.transform, sample.transform.parent);
        Assert.False(intake.insertAllowed || sample.GetComponent<itemBranch>().canBePickedUp);
        Run(0.5f);
        // Half a second after insertion, the closing animation flag is set and the insert position
        // has risen above zero.
        Assert.True(intake.anim.GetBool("closing"));
        Assert.True(intake.insertPosition.transform.localPosition.y > 0);
        Run(2f);
        // Only an unmarked sample sounds the buzzer and shows the closer trigger.
        Assert.Equal(!marked, cell.speaker_buzzer.isPlaying && objective.closerTrigger.activeSelf);
        Run(11.2f);
        // About 16 s after insertion, a marked sample has made the fade opaque and locked the
        // view.
        Assert.Equal(marked, explosion.tranScript.color.a == 1 && !look.playerCanLookAround);
        Run(3f);
        Assert.Equal(marked ? "exploded laboratory" : "main", Scene);
    }
}

public class EffectTests : Lab
{
    [Fact]
    public void TimedEffectsToggleAndStopWhenTheirObjectIsDeactivated()
    {
        var blink = Add<blinking>("blinking");
        GameObject blinkChild = Obj("blinking child", blink.gameObject);
        blink.delay = 0.5f;
        var child = Add<childBlink>("child blink");
        Obj("child", child.gameObject);
        child.delay = 0.5f;
        var lightBlink = Add<blinkingLight>("blinking light");
        lightBlink.gameObject.AddComponent<MeshRenderer>();
        // Equal ranges make the light's toggle interval a fixed 0.5 s.
        lightBlink.range1 = lightBlink.range2 = 0.5f;
        Wire(lightBlink);
        var lamps = Add<blinker>("blinker");
        lamps.objects = new[] { Add<MeshRenderer>("blinker mesh") };
        lamps.lamps = new[] { Add<Light>("blinker lamp") };
        Wire(lamps);
        var flicker = Add<flickerLight>("flicker");
        flicker.lamp = Add<Light>("flicker lamp");
        flicker.delay = 0.1f;
        flicker.range2 = 10;
        var dots = Add<dots>("dots");
        dots.text = Text("dots text");
        dots.delay = 0.5f;
        var size = Add<sizeFlicker>("size flicker");
        size.range1 = 1;
        size.range2 = 2;
        size.delay = 0.1f;
        var rotator = Add<lifeformRotatorTest>("rotator");
        rotator.organism = Obj("organism");
        rotator.r1 = 10;
        rotator.r2 = 20;
        var wire = Add<wireBranch>("wire");
        wire.gameObject.AddComponent<LineRenderer>();
        // The wire's start sits at y 5, and its body moves at speed 2 between -0.3 and 0.3.
        wire.start = Obj("wire start", null, 0, 5, 0);
        wire.end = Obj("wire end", null, 1, 0, 0);
        wire.has = wire.active = true;
        wire.vel1 = wire.vel2 = 2;
        wire.max = 0.3f;
        wire.min = -0.3f;
        wire.goingUp = true;
        var fade = Ambience("fading speaker").GetComponent<speakerControls>();
        fade.muteOnStart = true;

        // After 0.1 s no delay has elapsed: the blink children are hidden, the light uses its off
        // material and the muted speaker is silent.
        Run(0.1f);
        Assert.False(blinkChild.activeSelf || child.transform.GetChild(0).gameObject.activeSelf);
        Assert.Same(lightBlink.off, lightBlink.obj.material);
        Assert.Equal(0f, fade.source.volume);
        fade.FadeIn();
        lamps.Blinker(true);
        Assert.Same(lamps.red, lamps.objects[0].material);
        Assert.True(lamps.lamps[0].enabled);
        flicker.StartFlickering();
        // At 0.6 s each 0.5 s delay has fired once, so the children show, the light is on and one
        // dot is written; the fade-in has reached 0.25.
        Run(0.5f);
        Assert.True(blinkChild.activeSelf && child.transform.GetChild(0).gameObject.activeSelf);
        Assert.Same(lightBlink.on, lightBlink.obj.material);
        Assert.Equal(".", dots.text.text);
        Assert.True(flicker.lamp.enabled && flicker.lamp.range <= 10);
        Assert.InRange(size.transform.localScale.x, 1, 2);
        Assert.InRange(rotator.organism.transform.localRotation.eulerAngles.x, 10, 20);
        // A margin of 0.05 around the wire's bounds allows for one frame of overshoot at speed 2.
        Assert.InRange(wire.transform.position.y, -0.35f, 0.35f);
        Assert.Equal(5f, wire.line.GetPosition(0).y);
        Assert.Equal(0.25f, fade.source.volume, 2);
        Run(1.2f);
        // At 1.8 s three dots show, and by 2.1 s the fade-in has reached full volume.
        Assert.Equal("...", dots.text.text);
        Run(0.3f);
        Assert.Equal(1f, fade.source.volume, 2);
        Assert.True(wire.transform.position.y < 0.35f && wire.transform.position.y > -0.35f);

        // State is captured just before the effect objects are switched off, so any later change
        // would come from a timer still running.
        flicker.StopFlickering();
        float range = flicker.lamp.range;
        bool blinkShown = blinkChild.activeSelf;
        Material lit = lightBlink.obj.material;
        foreach (MonoBehaviour effect in new MonoBehaviour[] { blink, child, lightBlink, dots, size, rotator })
            effect.gameObject.SetActive(false);
        Vector3 scale = size.transform.localScale;
        string shown = dots.text.text;
        Quaternion turn = rotator.organism.transform.localRotation;
        // 65 frames of 0.02 s make 1.3 s, longer than each 0.5 s delay, so a live timer would have
        // toggled at least twice.
        for (int i = 0; i < 65; i++)
        {
            Engine.Frame(Step);
            Assert.Equal(blinkShown, blinkChild.activeSelf);
            Assert.Same(lit, lightBlink.obj.material);
        }
        Assert.False(flicker.lamp.enabled);
        Assert.Equal(range, flicker.lamp.range);
        Assert.Equal(shown, dots.text.text);
        Assert.Equal(scale.x, size.transform.localScale.x);
        Assert.Equal(turn.x, rotator.organism.transform.localRotation.x);
        // Reactivating the blink object restarts its toggling within 0.6 s.
        blink.gameObject.SetActive(true);
        Run(0.6f);
        Assert.True(blinkChild.activeSelf);
    }
}

public class LookTests : Lab
{
    [Fact]
    public void TheCrosshairIsFullOnAnInteractableInReachAndButtonPressFlagsButtons()
    {
        var mark = Add<crosshair>("crosshair");
        mark.playerCamera = cam.GetComponent<Camera>();
        mark.crosshairPanel = Add<UnityEngine.UI.Image>("crosshair panel");
        var press = Add<ButtonPress>("button press");
        press.PlayerCamera = mark.playerCamera;
        // The reach is 4, so the thing later moved to z 9 falls out of range.
        press.RayCastDistance = 4;
        GameObject thing = Solid("thing"), button = Solid("button");
        thing.tag = "interactable";
        button.tag = "button";
        // CanPressButton is private, so it is read by reflection.
        var canPress = typeof(ButtonPress).GetField("CanPressButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Look(thing);
        Run(0.04f);
        Assert.Equal(1f, mark.crosshairPanel.color.a);
        Assert.False((bool)canPress.GetValue(press));
        Look(button);
        Run(0.04f);
        // On a button the crosshair dims to 110/255 and the press flag is set.
        Assert.Equal(110 / 255f, mark.crosshairPanel.color.a, 3);
        Assert.True((bool)canPress.GetValue(press));
        thing.transform.position = new Vector3(0, 1.4f, 9);
        Look(thing);
        Run(0.04f);
        // Out of reach, the crosshair stays dim and the flag clears.
        Assert.Equal(110 / 255f, mark.crosshairPanel.color.a, 3);
        Assert.False((bool)canPress.GetValue(press));
    }
}

public class SetUpCallTests : Lab
{
    [Fact]
    public void FramerateLockAndFlashlight()
    {
        var locker = Add<framerateLocker>("framerate");
        locker.lockFramerate = true;
        var torch = Wire(Add<flashlight>("flashlight"));
        torch.flashlightEnabled = torch.playerCanUseFlashlight = true;
        // One frame applies the lock: no vsync and a 60 fps target.
        Engine.Frame(Step);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(60, Application.targetFrameRate);
        torch.TurnOffFlashlight();
        Assert.False(torch.flashlightEnabled || torch.playerCanUseFlashlight || torch.flashlightObject.activeSelf);
        // The delay keeps the flashlight unusable past 0.9 s and restores it by 1.1 s.
        torch.StartCoroutine(torch.flashlightDelay());
        Run(0.9f);
        Assert.False(torch.playerCanUseFlashlight);
        Run(0.2f);
        Assert.True(torch.playerCanUseFlashlight);
    }

    [Fact]
    public void EquipmentLightsCoverVesselAndPermissionCallsSetTheirParts()
    {
        Vessel();
        Computer();
        equipment = Wire(Add<equipmentManager>("equipment"));
        var lights = Add<computerLightSetup>("computer lights");
        lights.disableArray = new[] { Obj("desk lamp"), Obj("ceiling lamp") };
        // The main light is switched off first so SetupLights can be seen turning it on.
        Wire(lights).mainLight.SetActive(false);
        var cover = Wire(Add<vesselCoverBranch>("vessel cover"));
        // The vessel starts at its upper position so lowering has a path to travel.
        vessel.vesselParent.transform.position = vessel.posUp;
        Engine.Frame(Step);
        // True shows the done part and hides the in-progress one, and false does the reverse.
        equipment.SurfaceAnalyzer(true);
        equipment.Welder(false);
        Assert.True(equipment.surfaceAnalyzer_done.activeSelf && !equipment.surfaceAnalyzer_wip.activeSelf);
        Assert.True(equipment.welder_wip.activeSelf && !equipment.welder_done.activeSelf);
        lights.SetupLights();
        Assert.True(lights.mainLight.activeSelf && lights.disableArray.All(l => !l.activeSelf));
        cover.Open();
        Assert.True(cover.anim.GetBool("open") && !cover.anim.GetBool("close"));
        cover.Close();
        Assert.True(cover.anim.GetBool("close") && !cover.anim.GetBool("open"));
        // Lowering clears arrived and reaches posDown to two decimals within 10 s.
        vessel.LowerVessel();
        Assert.False(vessel.arrived);
        Run(10f);
        Assert.Equal(vessel.posDown.y, vessel.vesselParent.transform.position.y, 2);
        // disablePlayer stops looking and the controller, and enablePlayerExceptController
        // restores look and footsteps but keeps the controller off.
        perm.disablePlayer();
        Assert.False(look.playerCanLookAround || perm.playerController.enabled);
        perm.enablePlayerExceptController();
        Assert.True(look.playerCanLookAround && steps.footstepsEnabled && !perm.playerController.enabled);
        perm.enablePlayer();
        perm.Crosshair(false);
        Assert.True(perm.playerController.enabled && !perm.crosshair.activeSelf);
        Walk(1, 1);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
    }
}
