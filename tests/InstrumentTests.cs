/*
 * Boots the instrument with a case in its slot, then drives its buttons and its pour lever. The
 * constructor wires the slot, instrumentHost, casingHolder and instrumentLever to each other; the
 * slot's parent serves as the casing slot for both the holder and the lever. The buttons are made
 * after the lever because Button hands each one the lever. Boot is the common entry: pick the item
 * up, put it in the slot, and press the holder's start button.
 */
using UnityEngine;
using Xunit;

public class InstrumentTests : Lab
{
    instrumentHost instrument;
    casingHolder holder;
    instrumentLever lever;
    intakeSlot slot;
    instrumentButton navigation, clear, done;

    public InstrumentTests()
    {
        slot = Slot("instrument slot");
        instrument = managers.AddComponent<instrumentHost>();
        instrument.instrumentIntakeSlot = slot;
        instrument.canvas_details = new[] { Obj("details 1"), Obj("details 2") };
        instrument.navigators = new[] { Obj("nitro"), Obj("iso"), Obj("sevo") };
        instrument.duration = 0.2f;
        Wire(instrument);
        holder = managers.AddComponent<casingHolder>();
        holder.instrument = instrument;
        holder.button = Solid("start button");
        holder.casingSlot = slot.transform.parent.gameObject;
        Wire(holder);
        lever = Add<instrumentLever>("pour lever");
        lever.instrument = instrument;
        lever.casingSlot = holder.casingSlot;
        lever.trig = Solid("lever trigger");
        lever.pouringIncrement = 0.02f;
        lever.duration_lever = lever.duration_revolver = 0.2f;
        lever.duration_clear = 0.5f;
        Wire(lever);
        GameObject panelParent = Obj("instrument buttons");
        Speaker("button speaker", panelParent);
        navigation = Button("navigation", panelParent);
        clear = Button("clear", panelParent);
        done = Button("done", panelParent);
        instrument.buttons = new[] { navigation, clear, done };
    }

    instrumentButton Button(string alias, GameObject parent)
    {
        var button = Solid(alias, parent).AddComponent<instrumentButton>();
        Add<MeshRenderer>("pressed " + alias, button.gameObject);
        button.alias = alias;
        button.leverHost = lever;
        return button;
    }

    void Boot(itemBranch item)
    {
        Interact(item.gameObject);
        Interact(slot.gameObject);
        Interact(holder.button);
    }

    [Fact]
    public void ADrugCaseBootsTheInstrumentNavigationCyclesTheChemicalAndDoneFreesTheSlot()
    {
        caseDetails drugs = DrugCase(0, 0, 0);
        Boot(drugs.GetComponent<itemBranch>());
        Assert.Same(holder.sound_confirm, holder.speaker_casingSlot.lastOneShot);
        Assert.False(slot.insertAllowed || drugs.GetComponent<itemBranch>().canBePickedUp);
        // Boot timeline: data shows by 1.45 s while input is still blocked, and the boot finishes
        // by 2.55 s with the third navigator, index 2, active.
        Run(1.45f);
        Assert.True(instrument.dataAvailable && instrument.canvasParent_details.activeSelf);
        Assert.False(instrument.canvasParent_insertSample.activeSelf);
        Assert.True(holder.anim_holder.GetBool("start"));
        Assert.False(navigation.inputPermitted);
        Run(1.1f);
        Assert.True(instrument.bootupFinished && navigation.inputPermitted);
        Assert.True(instrument.navigators[2].activeSelf);
        Assert.Equal(0f, instrument.revolver.transform.localRotation.eulerAngles.z, 1);
        // Starting from index 2, each press steps down by one and wraps: 2 to 1, 1 to 0, then 0 to
        // 2.
        foreach (int expected in new[] { 1, 0, 2 })
        {
            Interact(navigation.gameObject);
            Run(0.3f);
            Assert.Equal(expected, instrument.navIndex);
            Assert.True(instrument.navigators[expected].activeSelf);
        }
        Interact(done.gameObject);
        Assert.False(navigation.inputPermitted);
        // Done locks input at once; by 2.8 s the holder has ended and the slot and the case are
        // free again.
        Run(2.8f);
        Assert.True(holder.anim_holder.GetBool("end"));
        Assert.True(slot.insertAllowed && drugs.GetComponent<itemBranch>().canBePickedUp);
        Assert.True(instrument.canvasParent_insertSample.activeSelf);
    }

    [Fact]
    public void AnythingButADrugCaseSoundsTheError()
    {
        // An empty slot and a sample case both give the error sound, and the sample makes no data
        // available.
        Interact(holder.button);
        Assert.Same(holder.sound_error, holder.speaker_casingSlot.lastOneShot);
        Boot(Sample().GetComponent<itemBranch>());
        Run(3f);
        Assert.Same(holder.sound_error, holder.speaker_casingSlot.lastOneShot);
        Assert.False(instrument.dataAvailable);
    }

    [Fact]
    public void HoldingTheLeverPoursTheActiveChemicalUpTo100AndClearDrainsIt()
    {
        caseDetails drugs = DrugCase(0, 50, 0);
        Boot(drugs.GetComponent<itemBranch>());
        // Waits out the 2.55 s boot; the active chemical is then sevo, at navigator index 2.
        Run(2.6f);
        Look(lever.trig);
        Input.SetButton("Interact", true);
        Run(1f);
        Assert.True(lever.speaker_pouring.isPlaying);
        Input.SetButton("Interact", false);
        Engine.Frame(Step);
        float poured = drugs.case_sevo;
        // One second of pouring adds 20 to 30 sevo. The liquid height is the case sum over 100, so
        // 50 iso plus 25 poured gives a scale of 0.75.
        Assert.InRange(poured, 20, 30);
        Run(0.5f);
        Assert.Equal(poured, drugs.case_sevo);
        Assert.False(lever.speaker_pouring.isPlaying);
        Assert.Equal((50 + poured) / 100, drugs.liquidParent.transform.localScale.y, 3);
        Input.SetButton("Interact", true);
        Run(0.2f);
        // Looking 30 degrees off the lever while holding stops the pour, and the amount stays put
        // after release.
        Tilt(30);
        Input.SetButton("Interact", false);
        Engine.Frame(Step);
        poured = drugs.case_sevo;
        Run(0.5f);
        Assert.Equal(poured, drugs.case_sevo);
        Assert.False(lever.speaker_pouring.isPlaying);
        Tilt(-30);
        // Three more seconds would add well over 50, but the pour stops when the case sum reaches
        // 100, which leaves sevo at 50.
        Hold("Interact", 3f);
        Assert.Equal(50f, drugs.case_sevo);
        Assert.Equal(100f, drugs.case_sum);
        Assert.Equal("50", lever.text_sevo.text);

        // Clear drains only the active chemical, within 0.6 s; iso keeps its 50.
        Interact(clear.gameObject);
        Assert.True(lever.speaker_drain.isPlaying);
        Run(0.6f);
        Assert.Equal(0f, drugs.case_sevo);
        Assert.Equal(50f, drugs.case_iso);
    }
}
