using UnityEngine;
using Xunit;

public class FadeTests : Play
{
    [Fact]
    public void FadesMoveTheBlockerAlphaAtTheirSpeedAndCutsJump()
    {
        var tran = Add<transition>("transition");
        tran.viewblocker = Add<UnityEngine.UI.RawImage>("view blocker");
        tran.transitionSpeed = 2;
        tran.transitionSpeed_white = 4;
        tran.FadeToBlack();
        // At speed 2 the alpha climbs by about 2 per second: 0.26 s gives about 0.52, and by 0.76
        // s it has reached 1, with up to a frame of overshoot allowed.
        Run(0.26f);
        Assert.InRange(tran.color.a, 0.45f, 0.55f);
        Run(0.5f);
        Assert.InRange(tran.color.a, 1f, 1.05f);
        Assert.Equal(tran.color.a, tran.viewblocker.color.a);
        tran.FadeToOpaque();
        Run(0.6f);
        Assert.InRange(tran.color.a, -0.05f, 0f);
        tran.CutToBlack();
        Assert.Equal(1f, tran.color.a);
        tran.CutAway();
        Assert.Equal(0f, tran.color.a);

        tran.FadeToWhite();
        // White uses the faster speed of 4, so 0.14 s gives about 0.56, and the fade sets the red
        // channel to 255.
        Run(0.14f);
        Assert.Equal(255f, tran.color.r);
        Assert.InRange(tran.color.a, 0.5f, 0.6f);
        Run(0.2f);
        tran.FadeToOpaqueFromWhite();
        Run(0.3f);
        Assert.Equal(255f, tran.viewblocker.color.g);
        Assert.True(tran.color.a <= 0);
    }
}

public class SettingsTests : Lab
{
    [Fact]
    public void EscapeTogglesTheSettingsOutsideTheComputerAndTheWheelStepsTheSavedSensitivityWithinItsLimits()
    {
        // Sensitivity starts at 200 and moves in steps of 10, clamped to 192..205. One scroll up
        // gives 210, clamped to 205; one frame down gives 195, and the later frames clamp at 192.
        PlayerPrefs.SetFloat("sensitivity", 200);
        Computer();
        Options();
        opt.maxValue = 205;
        opt.minValue = 192;
        opt.settingsAllowed = true;
        Run(0.1f);
        Press(KeyCode.Escape);
        Assert.True(opt.parent.activeSelf);
        Input.SetAxis("Mouse ScrollWheel", 1);
        Run(0.1f);
        Input.SetAxis("Mouse ScrollWheel", 0);
        Engine.Frame(Step);
        Assert.Equal(205f, opt.true_sensitivity);
        Assert.Equal(205f, PlayerPrefs.GetFloat("sensitivity"));
        Assert.Equal(205f, look.mouseSensitivity);
        Input.SetAxis("Mouse ScrollWheel", -1);
        Engine.Frame(Step);
        Assert.Equal(195f, PlayerPrefs.GetFloat("sensitivity"));
        Run(0.1f);
        Input.SetAxis("Mouse ScrollWheel", 0);
        Assert.Equal(192f, PlayerPrefs.GetFloat("sensitivity"));
        Press(KeyCode.Escape);
        Assert.False(opt.parent.activeSelf);

        // While the computer is being viewed, Escape does not open the settings, and after E it
        // still doesn't once settings are disallowed.
        Interact(pc.trig_computer);
        Assert.True(pc.viewing);
        Press(KeyCode.Escape);
        Assert.False(opt.parent.activeSelf);
        opt.settingsAllowed = false;
        Press(KeyCode.E);
        Press(KeyCode.Escape);
        Assert.False(opt.parent.activeSelf);
    }

    [Fact]
    public void MouseLookTurnsTheBodyAndClampsThePitchOnlyWhileLookingIsAllowed()
    {
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 10);
        Run(0.2f);
        // Yaw follows Mouse X to 20 degrees in 0.2 s. A Mouse Y of 10 drives the pitch to its
        // limit, which eulerAngles report as 270, that is -90.
        Assert.Equal(20f, player.transform.eulerAngles.y, 1);
        Assert.Equal(270f, cam.transform.localRotation.eulerAngles.x, 1);
        look.playerCanLookAround = false;
        Run(0.2f);
        Assert.Equal(20f, player.transform.eulerAngles.y, 1);
    }
}

public class LineupTests : Lab
{
    public LineupTests() : base(0, "lineup") { }

    [Fact]
    public void TheIntroTypesWakesTakesTheDocumentOnceAndLoadsMain()
    {
        var lineup = Add<lineupHost>("lineup");
        var document = Add<documentManager>("document");
        lineup.opt = Options();
        lineup.document = document;
        lineup.ui_pos = (RectTransform)new GameObject("dialogue box", typeof(RectTransform)).transform;
        lineup.mouse = look;
        lineup.charDelay = 0.05f;
        lineup.dialogueUI = new[] { Text("dialogue") };
        for (int i = 1; i <= 7; i++) typeof(lineupHost).GetField("dialogue" + i).SetValue(lineup, "LINE " + i);
        Wire(lineup);
        document.lineup = lineup;
        document.trig = Solid("document intake");
        document.folder = Solid("folder");
        document.velocity = 1;
        Wire(document);

        Run(2.2f);
        Assert.InRange(lineup.dialogueUI[0].text.Length, 1, 5);
        Assert.StartsWith(lineup.dialogueUI[0].text, "LINE 1");
        Run(1f);
        Assert.Equal("LINE 1", lineup.dialogueUI[0].text);
        Assert.False(look.playerCanLookAround);
        Run(12.7f);
        Assert.False(lineup.viewblocker.activeSelf);
        Assert.True(lineup.crosshair.activeSelf);
        Assert.True(look.playerCanLookAround);
        // Before the document is allowed, interacting with its trigger plays no intake sound.
        Interact(document.trig);
        Assert.False(document.speaker_intake.isPlaying);

        Run(4.5f);
        Assert.True(document.allowed);
        Assert.Equal("LINE 5", lineup.dialogueUI[0].text);
        Interact(document.trig);
        Assert.True(document.speaker_intake.isPlaying);
        Assert.True(document.folder.GetComponent<MeshRenderer>().enabled);
        float z = document.folder.transform.position.z;
        Run(4f);
        // At velocity 1 the folder moves about one unit of z per second, so 4 s carries it more
        // than 3.9 units.
        Assert.True(document.folder.transform.position.z > z + 3.9f);
        Assert.Equal("LINE 6", lineup.dialogueUI[0].text);
        Run(4.5f);
        Assert.Equal("LINE 7", lineup.dialogueUI[0].text);
        Run(5.4f);
        Assert.Equal("lineup", Scene);
        Run(0.2f);
        Assert.Equal("main", Scene);
        Assert.False(lineup.opt.settingsAllowed);
    }
}
