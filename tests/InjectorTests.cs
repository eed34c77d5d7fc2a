/*
 * Drives the injector through its panel and the carrier lever through its boot. The arm moves on
 * its rail only once the bench is raised into the panel's area checker; then the vessel is sent, a
 * case goes into the intake, and the start button runs the dose. The Lifeform tables ask 40 nitro
 * and 60 iso of every entry, so a 40/60/0 case is the right dose. CarrierLeverTests covers
 * sending, the console lines, the condition and the day lock.
 */
using UnityEngine;
using Xunit;

public class InjectorTests : Lab
{
    public InjectorTests() => Injector();

    /// <summary>
    /// Picks the item up, puts it into the injector intake, and waits 0.6 s for the insertion.
    /// </summary>
    void Insert(GameObject item)
    {
        Interact(item);
        Interact(intake.gameObject);
        Run(0.6f);
    }

    [Fact]
    public void TheRightDoseKnocksTheLifeformOutAndItsSampleIsPulledOnce()
    {
        intakeSlot spare = Slot("spare slot");
        Engine.Frame(Step);
        Assert.Equal("INSERT", panel.text.text);
        // The bench still sits below the area checker, so the move button leaves the arm at index
        // 0.
        Interact(panel.button_move);
        Run(1f);
        Assert.Equal(0, injector.injectorLocationIndex);
        ArmToEnd1();
        Assert.Equal(1, injector.injectorLocationIndex);
        Assert.False(injector.currentlyMoving);
        SendVessel();
        Assert.True(data.isConscious);

        caseDetails drugs = DrugCase(40, 60, 0);
        Insert(drugs.gameObject);
        Assert.Equal("ARMED", panel.text.text);
        Interact(panel.button_start);
        Assert.True(panel.inProgress && injector.anim.GetBool("insert drugs"));
        Run(11.3f);
        Assert.False(data.isConscious);
        Assert.False(PlayerPrefs.HasKey("died"));
        // By 14.6 s after the start the case is empty (sum 0) and the panel is idle. The case then
        // goes to the spare slot so the hands are free for the sample.
        Run(3.3f);
        Assert.Equal(0f, drugs.case_sum);
        Assert.False(panel.trueInProgress);
        Interact(drugs.gameObject);
        Interact(spare.gameObject);

        sampleBranch sample = Sample();
        Insert(sample.gameObject);
        Interact(panel.button_start);
        // A sample in the intake is pulled on the press itself. The sphere, the whispers and the
        // locked, descending console follow by 5.7 s, and the case is pickable data by 9.5 s.
        Assert.True(panel.samplePulled);
        Run(5.7f);
        Assert.True(sample.sphere.activeSelf && sample.speaker_whispers.isPlaying);
        Assert.Equal("LOCKED", console.console_lockedState.text);
        Assert.Equal("DESCENT.", console.console_depthstate.text);
        Run(3.8f);
        itemBranch pulled = sample.GetComponent<itemBranch>();
        Assert.Equal("data", pulled.alias);
        Assert.True(pulled.canBePickedUp);
    }

    [Theory]
    [InlineData(50f)]
    [InlineData(100f)]
    public void ACaseUnder100SoundsTheErrorAndAWrongDoseKillsThePlayer(float nitro)
    {
        ArmToEnd1();
        SendVessel();
        // 50 nitro sums under 100 and only sounds the error. 100 nitro fills the case but misses
        // the 40/60 dose, so "died" reads 1 at 9.2 s and the managers object is gone by 10.6 s.
        // GetInt returns 0 for a missing key, which lets the 0 check hold for 50.
        Insert(DrugCase(nitro, 0, 0).gameObject);
        Interact(panel.button_start);
        Assert.Equal(nitro < 100, panel.speaker_error.isPlaying);
        Assert.Equal(nitro == 100, panel.inProgress);
        Run(9.2f);
        Assert.Equal(nitro == 100 ? 1 : 0, PlayerPrefs.GetInt("died"));
        Run(1.4f);
        Assert.Equal(nitro == 100, GameObject.Find("standalone managers") == null);
    }
}

public class CarrierLeverTests : Lab
{
    public CarrierLeverTests() => Vessel();

    [Fact]
    public void HoldingThroughTheBootSendsTheVesselWithItsStatusAndDataLines()
    {
        // The expected lines are built from the chosen index, since the Lifeform tables hold i +
        // "kg", "MAIN" + i and "SUB" + i at entry i.
        data.SelectLifeform(true, false);
        int i = data.activeIndex;
        Engine.Frame(Step);
        Look(console.trig_lever);
        Input.SetButton("Interact", true);
        Run(1.7f);
        Assert.Same(console.on, console.lights[1].material);
        Assert.NotSame(console.on, console.lights[2].material);
        Run(0.2f);
        Assert.Same(console.on, console.lights[2].material);
        Input.SetButton("Interact", false);
        Engine.Frame(Step);
        Assert.True(console.sent);
        Assert.Same(console.off, console.lights[0].material);
        // Times counted from release: the firmware warning shows by 1.9 s, LOADING DATA by 2.9 s
        // and the data lines by 5.5 s. The vessel is still rising at 10.5 s and arrives between
        // 30.2 and 30.4 s.
        Run(1.9f);
        Assert.Equal("OUTDATED FIRMWARE!", console.console_lines[0].text);
        Run(1f);
        Assert.Equal("LOADING DATA", console.console_lines[5].text);
        Run(2.6f);
        Assert.Equal("WEIGHT....... " + i + "kg", console.console_lines[0].text);
        Assert.Equal("CLASS........ MAIN" + i, console.console_lines[2].text);
        Assert.Equal("SUB-CLASS.... SUB" + i, console.console_lines[3].text);
        Assert.True(data.isConscious && vessel.speaker_lifeform.isPlaying);
        Assert.False(condition.mainParent.activeSelf);
        Run(5f);
        Assert.InRange(vessel.vesselParent.transform.position.y, vessel.posDown.y + 1, vessel.posUp.y - 1);
        Run(19.7f);
        Assert.False(vessel.arrived);
        Run(0.2f);
        Assert.True(vessel.arrived);
        Assert.False(vessel.speaker_hoist.isPlaying);
        Assert.Equal(vessel.posUp.y, vessel.vesselParent.transform.position.y, 3);
        Assert.Equal(100f, vessel.condition);
    }

    [Fact]
    public void AHostileUnknownLifeformShowsNAAndWearsTheConditionDown()
    {
        data.SelectLifeform(false, true);
        // One-second break delays and a step of 5 wear the condition down fast enough to measure
        // within 2 s. The monitor shows the value rounded, so 82.4 becomes "82%".
        vessel.balance.delay_break_range1 = vessel.balance.delay_break_range2 = 1;
        vessel.balance.increment_break = 5;
        SendVessel();
        Assert.Equal("CLASS........ N/A", console.console_lines[2].text);
        Assert.Equal("SUB-CLASS.... N/A", console.console_lines[3].text);
        Assert.True(condition.mainParent.activeSelf && !condition.logoParent.activeSelf);
        Assert.InRange(vessel.condition, 80, 95);
        Run(2f);
        Assert.InRange(vessel.condition, 70, 85);
        Assert.Equal(Mathf.Round(vessel.condition) + "%", condition.conditionText.text);
    }

    [Fact]
    public void ReleasingBeforeTheBootEndsSendsNothing()
    {
        Look(console.trig_lever);
        // A 1 s hold is shorter than the 1.9 s boot, so nothing is sent; a hold that ends after
        // looking 30 degrees away sends nothing either.
        Hold("Interact", 1f);
        Assert.False(console.sent);
        Assert.Same(console.off, console.lights[0].material);
        Input.SetButton("Interact", true);
        Run(1f);
        Tilt(30);
        Input.SetButton("Interact", false);
        Run(1f);
        Assert.Same(console.off, console.lights[0].material);
        Tilt(-30);
        Look(console.trig_lever);
        Run(0.1f);
        Assert.False(console.sent);
        Run(5f);
        Assert.Equal("", console.console_lines[0].text);
    }

    [Theory]
    [InlineData(0, "LOCKED")]
    [InlineData(2, "UNLOCKED")]
    [InlineData(4, "LOCKED")]
    public void TheConsoleIsLockedOnDays0And4(int activeDay, string state)
    {
        day.activeDay = activeDay;
        Engine.Frame(Step);
        Assert.Equal(state, console.console_lockedState.text);
        Assert.Equal("ASCENT.", console.console_depthstate.text);
    }
}
