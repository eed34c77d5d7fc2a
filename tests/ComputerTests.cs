/*
 * Builds the lab computer's screen, cursor, click host, disk reader, disk drive and desktop host.
 * It then tests entering and leaving, refusals, desktop windows, disk reading and ejecting, and
 * the blank disk. Buttons are colliders on a screen object at y = -100, and Click turns a button's
 * local position back into a mouse position so the cursor lands on it before clicking. The
 * first-time flag is set before the scene, so the first entry shows the exit hint and later
 * entries do not.
 */
using UnityEngine;
using Xunit;

public class ComputerTests : Lab
{
    GameObject screen;
    computerCursor pointer;
    computerHost host;
    diskReader reader;
    diskIntake drive;

    public ComputerTests() : base(0)
    {
        PlayerPrefs.SetInt("first time", 1);
        Computer();
        screen = Obj("screen", null, 0, -100, 0);
        pointer = Add<computerCursor>("computer cursor");
        pointer.computer = pc;
        pointer.cursorObj = Obj("cursor", screen);
        pointer.cursorObj.transform.localRotation = Quaternion.Euler(0, 90, 0);
        // Click depends on these values. Local z spans 10 to -10 across the screen width, and
        // local y spans -5 to 5 up its height.
        pointer.multiplier_vertical = pointer.max_vertical = 10;
        pointer.multiplier_horizontal = pointer.max_horizontal = 20;
        var clicks = Add<cursorHost>("cursor host");
        clicks.transition = pc;
        clicks.point = pointer.cursorObj;
        clicks.distance = 3;
        Wire(clicks);
        reader = Wire(managers.AddComponent<diskReader>());
        drive = Add<diskIntake>("disk drive");
        drive.reader = reader;
        drive.inventory = inventory;
        drive.trig = Solid("drive slot");
        drive.movementParent = Obj("disk carriage");
        drive.movementParent.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        // posIn is 0.5 further along z than posOut, and the carriage starts out ejected at posOut.
        drive.posOut = drive.posOut_eject = Spot();
        drive.posIn = drive.posOut + new Vector3(0, 0, 0.5f);
        drive.movementParent.transform.position = drive.posOut;
        // The disk test relies on this 0.5 s travel: the table is still hidden at 0.4 s and shown
        // at 0.5 s.
        drive.duration = 0.5f;
        drive.ejected = true;
        Wire(drive);
        host = managers.AddComponent<computerHost>();
        host.ending = Add<badEndingHost>("bad ending");
        host.cursor = clicks;
        host.pcTransition = pc;
        host.day = day;
        host.disk = reader;
        host.diskInsert = drive;
        host.activeMessages = new[] { Obj("message 0"), Obj("message 1"), Obj("message 2"), Obj("message 3"), Obj("message 4") };
        // Each button's mailIndex picks the activeMessages slot it opens. Day-0 mail 4 is the
        // final email that freezes the computer.
        host.messages_day0 = new[] { Button("message", 4, 8, 0), Button("message", 4, 7, 4) };
        host.messages_day1 = new[] { Button("message", 3, 8, 1) };
        // All messages start hidden, so the first frame shows the host enabling only the current
        // day's list.
        foreach (GameObject g in host.activeMessages) g.SetActive(false);
        foreach (GameObject g in host.messages_day0) g.SetActive(false);
        host.messages_day1[0].SetActive(false);
        Wire(host);
    }

    /// <summary>A desktop button at height y and depth z on the screen, facing the cursor.</summary>
    GameObject Button(string task, float y, float z, int mailIndex = 0)
    {
        // The -100 offset matches the screen's height, so Click can read the button's local y and
        // z directly.
        var gui = Solid(task, screen, false, -2, y - 100, z).AddComponent<guiBranch>();
        gui.task = task;
        gui.mailIndex = mailIndex;
        return gui.gameObject;
    }

    /// <summary>Moves the mouse so that the on-screen cursor sits on the button, then clicks.</summary>
    void Click(GameObject button)
    {
        Vector3 p = button.transform.localPosition;
        // For the button at y = 4, z = 8 the mouse goes to x = (10 - 8) / 20 = 0.1 of the width
        // and y = (4 + 5) / 10 = 0.9 of the height.
        Input.mousePosition = new Vector3((10 - p.z) / 20 * Screen.width, (p.y + 5) / 10 * Screen.height, 0);
        // One frame moves the cursor, and then the press and the release come on separate frames
        // after it.
        Engine.Frame(Step);
        Input.SetMouseButton(0, true);
        Engine.Frame(Step);
        Input.SetMouseButton(0, false);
        Engine.Frame(Step);
    }

    [Fact]
    public void EnteringShowsTheHintOnceTheCursorFollowsTheMouseAndLeavingAfterTheIntroductionOpensTheCell()
    {
        Engine.Frame(Step);
        Vector3 standing = player.transform.position;
        Interact(pc.trig_computer);
        Assert.True(pc.viewing);
        Assert.True(pc.exit.hint.activeSelf);
        Assert.False(look.playerCanLookAround || perm.crosshair.activeSelf || perm.playerController.enabled);
        // While viewing, the player stands at z = 0.5; on exit the player is compared with the
        // position saved before entering.
        Assert.Equal(0.5f, player.transform.position.z, 3);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        // At a 1920×1080 screen, (960, 270) maps to y = 270 / 1080 × 10 − 5 = −2.5 and z = 0. The
        // off-screen (2000, 1200) then leaves the cursor where it was instead of clamping it.
        Input.mousePosition = new Vector3(960, 270, 0);
        Engine.Frame(Step);
        Assert.Equal(-2.5f, pointer.cursorObj.transform.localPosition.y, 3);
        Assert.Equal(0f, pointer.cursorObj.transform.localPosition.z, 3);
        Input.mousePosition = new Vector3(2000, 1200, 0);
        Engine.Frame(Step);
        Assert.Equal(-2.5f, pointer.cursorObj.transform.localPosition.y, 3);
        Assert.Equal(0f, pointer.cursorObj.transform.localPosition.z, 3);

        Run(0.1f);
        Press(KeyCode.E);
        Assert.False(pc.viewing);
        Assert.Equal(standing.z, player.transform.position.z, 3);
        Assert.True(look.playerCanLookAround && perm.crosshair.activeSelf);
        Assert.False(pc.exit.hint.activeSelf);
        Run(0.1f);
        Interact(pc.trig_computer);
        Assert.True(pc.viewing);
        Assert.False(pc.exit.hint.activeSelf);
        // Reading the first day-0 message sets readIntroduction. Leaving afterwards starts the
        // buzzer within 2 s, clears pickupAllowed and opens the cell a second later.
        Click(host.messages_day0[0]);
        Assert.True(pc.readIntroduction);
        Run(0.2f);
        Press(KeyCode.E);
        Run(2f);
        Assert.True(cell.speaker_buzzer.isPlaying);
        Assert.True(objective.closerTrigger.activeSelf);
        Assert.False(gl.pickupAllowed);
        Run(1f);
        Assert.True(cell.anim.GetBool("open"));
    }

    [Theory]
    [InlineData("welder")]
    [InlineData("data")]
    [InlineData("")]
    public void TheComputerRefusesTheWelderTheDataAndADayThatForbidsIt(string alias)
    {
        // The empty alias is the case where no item is held but the day's computer flag is
        // cleared.
        if (alias == "") gl.interactionAllowed_computer = false;
        else
        {
            Interact(Item(alias).gameObject);
            Assert.Equal(alias, inventory.heldItem);
        }
        Interact(pc.trig_computer);
        Assert.False(pc.viewing);
    }

    [Fact]
    public void DesktopButtonsOpenTheirWindowsAndTheFinalEmailFreezesTheComputer()
    {
        // The email button gets the host's notification object, so opening email hides it.
        GameObject email = Button("email", 0, 0), disk = Button("disk", 0, 2), waste = Button("wastebasket", 0, 4);
        GameObject back = Button("return email", -2, 0), close = Button("close", -2, 2);
        email.GetComponent<guiBranch>().notif = host.notif;
        Engine.Frame(Step);
        Assert.True(host.messages_day0[0].activeSelf && host.messages_day0[1].activeSelf);
        Assert.False(host.messages_day1[0].activeSelf);
        Interact(pc.trig_computer);
        Click(email);
        Assert.True(host.parent_email.activeSelf);
        Assert.False(host.notif.activeSelf);
        Click(host.messages_day0[0]);
        Assert.True(host.activeMessages[0].activeSelf);
        Assert.False(host.email_home.activeSelf);
        Click(back);
        Assert.False(host.activeMessages[0].activeSelf);
        Assert.True(host.email_home.activeSelf);
        Click(disk);
        Assert.True(host.parent_disk.activeSelf && !host.parent_email.activeSelf);
        Click(waste);
        Assert.True(host.parent_waste.activeSelf && !host.parent_disk.activeSelf);
        Click(close);
        Assert.False(host.parent_waste.activeSelf);

        // Mail 4 stops cursor registration: close no longer hides it, and E no longer leaves, so
        // pc.viewing stays true.
        Click(host.messages_day0[1]);
        Assert.True(host.activeMessages[4].activeSelf);
        Assert.False(host.cursor.registering);
        Click(close);
        Assert.True(host.activeMessages[4].activeSelf);
        Press(KeyCode.E);
        Assert.True(pc.viewing);
    }

    diskBranch Disk(string alias, int slotIndex, bool blank = false)
    {
        // The header is the alias plus a space, and the reader appends the page number, as in
        // "disk_alpha 1".
        var disk = Item(alias).gameObject.AddComponent<diskBranch>();
        disk.slotIndex = slotIndex;
        disk.header = alias + " ";
        disk.images = new[] { new Texture(), new Texture(), new Texture() };
        disk.isBlank = blank;
        return disk;
    }

    /// <summary>
    /// Enters, clicks one desktop button and leaves, with short pauses between the inputs.
    /// </summary>
    void Use(GameObject desktopButton)
    {
        Run(0.1f);
        Interact(pc.trig_computer);
        Click(desktopButton);
        Run(0.1f);
        Press(KeyCode.E);
        Run(0.1f);
    }

    [Fact]
    public void ADiskShowsItsPagesInTheDriveEjectsOnlyWhenAllowedAndIsFiledAtItsSlot()
    {
        diskBranch disk = Disk("disk_alpha", 1);
        GameObject rackParent = Obj("rack");
        rackParent.transform.position = Spot();
        var rack = Solid("disk rack", rackParent).AddComponent<diskHolder>();
        rack.holderParent = rackParent;
        // Rack slots at local x 0 and 1; the disk's slotIndex 1 is expected to land it at x = 1.
        rack.positions = new[] { Obj("slot 0", rack.holderParent, 0, 0, 0), Obj("slot 1", rack.holderParent, 1, 0, 0) };
        rack.insertAllowed = true;
        Wire(rack);
        GameObject up = Button("nav up", -4, 0), down = Button("nav down", -4, 2), eject = Button("eject", -4, 4);
        Interact(disk.gameObject);
        Interact(drive.trig);
        Assert.Equal("", inventory.heldItem);
        Assert.Same(drive.movementParent.transform, disk.transform.parent);
        Run(0.4f);
        Assert.False(reader.parent_table.activeSelf);
        Run(0.1f);
        Assert.True(reader.parent_table.activeSelf);
        Assert.Equal("disk_alpha 1", reader.ui_header.text);
        Assert.Same(disk.images[0], reader.activeImage.texture);

        Run(0.1f);
        Interact(pc.trig_computer);
        // Three clicks up from page 1 stop at page 3, the last of three images, so navigation does
        // not run past the end; three clicks down return to index 0.
        for (int i = 0; i < 3; i++) Click(up);
        Assert.Equal("disk_alpha 3", reader.ui_header.text);
        Assert.Same(disk.images[2], reader.activeImage.texture);
        for (int i = 0; i < 3; i++) Click(down);
        Assert.Equal(0, reader.navIndex);
        gl.interactionAllowed_ejectDisk = false;
        // Eject is ignored while interactionAllowed_ejectDisk is false.
        Click(eject);
        Assert.True(drive.inserted);
        gl.interactionAllowed_ejectDisk = true;
        Click(eject);
        Assert.False(drive.inserted || reader.parent_table.activeSelf);
        // The disk becomes pickable only once the drive has moved out, 0.5 s later.
        Assert.False(disk.GetComponent<itemBranch>().canBePickedUp);
        Run(0.5f);
        Assert.True(disk.GetComponent<itemBranch>().canBePickedUp && drive.ejected);
        Press(KeyCode.E);
        Run(0.1f);

        Interact(disk.gameObject);
        Assert.Equal("disk_alpha", inventory.heldItem);
        Interact(rack.gameObject);
        Assert.Same(rack.holderParent.transform, disk.transform.parent);
        Assert.Equal(1f, disk.transform.localPosition.x, 3);
    }

    [Fact]
    public void TheBlankDiskOpensItsWindowUntilItsFirstEject()
    {
        diskBranch blank = Disk("disk_blank", 0, true);
        GameObject eject = Button("eject", -4, 4);
        Interact(blank.gameObject);
        Interact(drive.trig);
        Run(0.55f);
        Assert.True(reader.parent_blankDisk.activeSelf);
        Assert.False(reader.parent_table.activeSelf);
        // Ejecting marks the blank disk wiped. Inserted again, it counts as an ordinary inserted
        // disk and its window stays closed.
        Use(eject);
        Assert.True(blank.wiped);
        Assert.False(reader.parent_blankDisk.activeSelf);
        Run(0.5f);
        Interact(blank.gameObject);
        Interact(drive.trig);
        Run(0.55f);
        Assert.True(drive.inserted);
        Assert.False(reader.parent_blankDisk.activeSelf);
    }

    [Fact]
    public void PickingUpTheLaserDropsTheBlankDiskWhenReady()
    {
        inventory.blankDisk = blankDisk = Add<blankDiskManager>("blank disk manager");
        blankDisk.blankDiskBranch = Item("disk_blank");
        blankDisk.blankDiskBranch.canBePickedUp = false;
        blankDisk.readyToFire = true;
        Wire(blankDisk);
        // With readyToFire set, picking up the laser drops the blank disk, makes it pickable and
        // clears the flag.
        Interact(Item("laser").gameObject);
        Assert.True(blankDisk.anim.GetBool("falling"));
        Assert.True(blankDisk.blankDiskBranch.canBePickedUp && blankDisk.speaker.isPlaying);
        Assert.False(blankDisk.readyToFire);
    }
}
