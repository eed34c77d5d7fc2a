/*
 * Checks picking items up, the casing rack and the cabinet door, all through Interact, which turns
 * the camera onto a target and presses. CasingRackTests wires the rack button, then two slots
 * numbered 1 and 2 to match their slotIndex, then the door. Rack 2 is active at start, and each
 * toggle of the rack or the door has a lockout.
 */
using UnityEngine;
using Xunit;

public class ItemTests : Lab
{
    [Fact]
    public void APickupGoesToTheHoldPointAndFullHandsTakeNoOther()
    {
        // Full hands keep the first item: the second is not taken and keeps its collider on.
        itemBranch first = Item("case_drugs"), second = Item("case_sample");
        first.sound = new AudioClip();
        Interact(first.gameObject);
        Assert.Equal("case_drugs", inventory.heldItem);
        Assert.Same(held.transform, first.transform.parent);
        Assert.False(first.cldr.enabled);
        Assert.Same(first.sound, inventory.speaker_pickup.lastOneShot);
        Interact(second.gameObject);
        Assert.Equal("case_drugs", inventory.heldItem);
        Assert.True(second.cldr.enabled);
        Assert.False(gl.holdingWelder);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void NoPickupWhenPickupsOrTheItemForbidIt(bool pickupAllowed, bool itemAllows)
    {
        // Each case turns off one of the two permissions, and either one alone leaves the hands
        // empty.
        gl.pickupAllowed = pickupAllowed;
        itemBranch item = Item("welder");
        item.canBePickedUp = itemAllows;
        Interact(item.gameObject);
        Assert.Equal("", inventory.heldItem);
    }

    [Fact]
    public void TheFirstDataPickupBlocksPickupsAndOpensTheObservatoryLatch()
    {
        // Taking data blocks further pickups, and the observatory intake opens and accepts items
        // by 2 s.
        Interact(Item("data").gameObject);
        Assert.False(gl.pickupAllowed);
        Assert.False(inventory.obsIntake.insertAllowed);
        Run(2f);
        Assert.True(inventory.obsIntake.insertAllowed);
        Assert.True(inventory.obsIntake.anim.GetBool("opening"));
    }
}

public class CasingRackTests : Lab
{
    caseButton rack;
    cabinetDoor door;
    holderSlot[] slots = new holderSlot[3];

    public CasingRackTests()
    {
        rack = Add<caseButton>("case holder button");
        rack.trig_button = Solid("rack button");
        Wire(rack);
        for (int i = 1; i <= 2; i++)
        {
            slots[i] = Solid("slot trigger " + i, Obj("rack slot " + i)).AddComponent<holderSlot>();
            slots[i].slotIndex = i;
            slots[i].inventory = inventory;
            Wire(slots[i]);
        }
        door = Add<cabinetDoor>("cabinet door");
        door.trig_handle = Solid("cabinet handle");
        Wire(door);
    }

    [Fact]
    public void TheButtonTogglesTheRackWithTheLightsLeadingAndASecondOfLockout()
    {
        Engine.Frame(Step);
        Assert.Same(rack.emission_red, rack.light2.material);
        // The lights change on the press, but activeRack switches a frame later, by 0.1 s.
        Interact(rack.trig_button);
        Assert.Same(rack.emission_red, rack.light1.material);
        Assert.Equal(2, rack.activeRack);
        Run(0.1f);
        Assert.Equal(1, rack.activeRack);
        Assert.True(rack.anim.GetBool("close"));
        // This press comes 0.1 s after the first, inside the lockout, so nothing changes; the
        // press at 1.0 s switches back to rack 2.
        Interact(rack.trig_button);
        Run(0.2f);
        Assert.Equal(1, rack.activeRack);
        Run(0.7f);
        Interact(rack.trig_button);
        Run(0.1f);
        Assert.Equal(2, rack.activeRack);
        Assert.Same(rack.emission_red, rack.light2.material);
    }

    [Fact]
    public void OnlyTheActiveRacksSlotTakesACaseAndACaseInTheOtherRackIsLocked()
    {
        caseDetails drugs = DrugCase(0, 0, 0);
        Interact(drugs.gameObject);
        // With rack 2 active, slot 1 refuses the case and slot 2 takes it: the case is parented to
        // the slot's parent and the slot is marked unavailable.
        Interact(slots[1].gameObject);
        Assert.Equal("case_drugs", inventory.heldItem);
        Interact(slots[2].gameObject);
        Assert.Equal("", inventory.heldItem);
        Assert.Same(slots[2].transform.parent, drugs.transform.parent);
        Assert.False(slots[2].available);
        Run(0.3f);
        Interact(rack.trig_button);
        Run(0.2f);
        // Once the rack has switched away, the case left in rack 2 can't be picked up.
        Assert.False(drugs.GetComponent<itemBranch>().canBePickedUp);
        Interact(drugs.gameObject);
        Assert.Equal("", inventory.heldItem);
    }

    [Fact]
    public void TheCabinetDoorOpensAndClosesAfterItsLockout()
    {
        Interact(door.trig_handle);
        Assert.True(door.open && door.anim.GetBool("open"));
        // A second pull straight away is ignored; one after 1 s closes the door.
        Interact(door.trig_handle);
        Assert.True(door.open);
        Run(1f);
        Interact(door.trig_handle);
        Assert.False(door.open);
        Assert.True(door.anim.GetBool("close"));
    }
}
