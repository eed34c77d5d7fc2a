/*
 * Assembles the laser, its intake dock, the vessel hole and the surface analyzer, then tests
 * filling, docking and the layer-by-layer analysis. The analyzer is made of axes, four points, two
 * levers, a knob, layer renderers and monitors. The constructor wires the references by hand, and
 * Axis and Control add the colliders and child layout the parts expect. FillAndDockTheLaser leaves
 * the laser seated in the slot's holder, which the analyzer test needs before lowering the lever.
 * Drive holds Interact on a lever until a point reports the wanted axis state.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The laser, its dock, and the analyzer's lever, monitors, knob, axes and points.</summary>
public class AnalyzerTests : Lab
{
    laserBranch laser;
    itemBranch laserItem;
    laserIntake dock;
    laserSlot slot;
    dataManager screens;
    layerHost layers;
    axisHost axes;
    surfaceControlBranch vertical, horizontal, knob;
    /// <summary>
    /// One point per layer; the analyzer test drives points[k] while the knob sits at position k.
    /// </summary>
    pointBranch[] points = new pointBranch[4];
    GameObject hole;

    public AnalyzerTests()
    {
        Vessel();
        // Chosen up front so that data.activeIndex names the classes the laser and the analyzer
        // results are compared with.
        data.SelectLifeform(false, false);
        // Parented to vesselParent at posDown, so the hole moves with the vessel.
        hole = Solid("vessel hole", vessel.vesselParent, false, vessel.posDown.x, vessel.posDown.y, vessel.posDown.z);
        GameObject carriage = Obj("laser carriage");
        carriage.transform.position = Spot();
        GameObject holder = Obj("laser holder", carriage);
        laserItem = Item("laser", holder);
        laserItem.transform.localPosition = new Vector3(0, 0, 0);
        laserItem.usingOriginals = true;
        dock = Solid("laser intake", Obj("laser intake parent")).AddComponent<laserIntake>();
        Speaker("laser intake speaker", dock.gameObject);
        laser = Add<laserBranch>("laser");
        laser.vessel = vessel;
        laser.lifeform = data;
        laser.slot = dock;
        laser.trig_hole = hole;
        laser.intake = dock.gameObject;
        laser.inventory = inventory;
        // Seven cells, counted after each fill stretch by FillAndDockTheLaser.
        laser.cells = Enumerable.Range(0, 7).Select(i => Obj("cell " + i)).ToArray();
        laser.cellDelay = 0.1f;
        inventory.laser = Wire(laser);
        inventory.blankDisk = Wire(Add<blankDiskManager>("blank disk manager"));

        // The axis, waypoint and point positions below are local to this object at y = -60.
        GameObject analyzer = Obj("analyzer", null, 0, -60, 0);
        layers = Add<layerHost>("layers");
        axes = Add<axisHost>("axes");
        axes.host = layers;
        // The vertical axis is a bar tall in y at local z = 2, and the horizontal one a bar long
        // in z at y = -2. The reset check later expects the vertical axis back at z = 2.
        axes.axis_vertical = Axis("vertical axis", analyzer, 0, 0, 2, 0.5f, 10, 0.05f);
        axes.axis_horizontal = Axis("horizontal axis", analyzer, 0, -2, 0, 0.5f, 0.05f, 10);
        axes.velocity_vertical = axes.velocity_horizontal = 2;
        // vertical_max is -2 and vertical_min is 2, so the vertical range is given top-down; the
        // horizontal range runs from -2 to 2.
        axes.vertical_max = axes.horizontal_min = -2;
        axes.vertical_min = axes.horizontal_max = 2;
        layers.waypoints = new[] { Obj("waypoint 0", analyzer, 0, 1, 1), Obj("waypoint 1", analyzer, 0, -1, 1), Obj("waypoint 2", analyzer, 0, 1, -1), Obj("waypoint 3", analyzer, 0, -1, -1) };
        for (int i = 0; i < 4; i++)
        {
            // Points sit at y = 3 with z stepping 3, 2, 1, 0, as small colliders with a renderer
            // and one visual child.
            GameObject p = Axis("point " + i, analyzer, 0, 3, 3 - i, 0.2f, 0.2f, 0.2f);
            p.AddComponent<MeshRenderer>();
            Obj("point visual " + i, p);
            points[i] = p.AddComponent<pointBranch>();
            points[i].index = i;
            points[i].host = layers;
            points[i].axis_vertical = axes.axis_vertical;
            points[i].axis_horizontal = axes.axis_horizontal;
        }
        vertical = Control(0, "vertical lever");
        horizontal = Control(1, "horizontal lever");
        knob = Control(2, "knob");
        // Four rotations at 90° steps, one per knob position 0 to 3.
        knob.rotations = new[] { Quaternion.identity, Quaternion.Euler(0, 0, 90), Quaternion.Euler(0, 0, 180), Quaternion.Euler(0, 0, 270) };
        screens = Add<dataManager>("analyzer screens");
        screens.layers = layers;
        screens.laser = laser;
        screens.monitors = new[] { Add<MeshRenderer>("monitor 1"), Add<MeshRenderer>("monitor 2"), Add<MeshRenderer>("monitor 3") };
        // The analyzer test expects materials[1] on the middle monitor after booting and
        // materials[3] after the reset.
        screens.materials = new[] { new Material(), new Material(), new Material(), new Material() };
        slot = Add<laserSlot>("laser slot");
        slot.axises = axes;
        slot.data = screens;
        slot.laserBranch = laserItem;
        slot.trig_lever = Solid("analyzer lever");
        slot.laserHolder = holder;
        slot.points = points;
        slot.layers = layers;
        slot.laserscript = laser;
        slot.laserObject = laserItem.gameObject;
        slot.laser = carriage;
        slot.posOut = carriage.transform.position;
        // posIn is 0.5 below posOut.
        slot.posIn = slot.posOut - new Vector3(0, 0.5f, 0);
        slot.duration_lever = slot.duration_laser = 0.2f;
        dock.slot = screens.slot = Wire(slot);
        Wire(screens);
        layers.pointBranches = points;
        layers.data = data;
        layers.manager = screens;
        layers.knob = knob;
        layers.layers = Enumerable.Range(0, 4).Select(i => Add<MeshRenderer>("layer " + i)).ToArray();
        // Two material slots each, because the test reads materials[1] to see which layer is lit.
        foreach (MeshRenderer layer in layers.layers) layer.materials = new Material[2];
        layers.monitor2_texts = Enumerable.Range(0, 4).Select(i => Text("layer text " + i)).ToArray();
        layers.layervisuals = Enumerable.Range(0, 4).Select(i => Obj("layer visual " + i)).ToArray();
        layers.points = points.Select(p => p.gameObject).ToArray();
        layers.classes = Enumerable.Range(0, 12).Select(i => Text("class " + i)).ToArray();
        // The labels read CLASS 0 to CLASS 11; after the analysis only the one equal to trueClass
        // should stay enabled.
        for (int i = 0; i < 12; i++) layers.classes[i].text = "CLASS " + i;
        layers.indexLocked = new bool[4];
        Wire(layers);
    }

    static GameObject Axis(string name, GameObject parent, float x, float y, float z, float sx, float sy, float sz)
    {
        GameObject axis = Obj(name, parent, x, y, z);
        axis.transform.localScale = new Vector3(sx, sy, sz);
        axis.AddComponent<BoxCollider>();
        return axis;
    }

    /// <summary>A control with its mesh, trigger and speaker as children 0, 1 and 2.</summary>
    surfaceControlBranch Control(int index, string name)
    {
        GameObject c = Obj(name);
        Obj(name + " mesh", c);
        Solid(name + " trigger", c);
        Speaker(name + " speaker", c);
        var control = c.AddComponent<surfaceControlBranch>();
        // Indices 0, 1 and 2 are given to the vertical lever, the horizontal lever and the knob by
        // the constructor.
        control.controlIndex = index;
        control.layer = layers;
        control.axisHost = axes;
        control.duration_knob = control.duration_lever = 0.2f;
        return Wire(control);
    }

    /// <summary>Holds Interact on a lever until the condition holds, as a player watching the screen.</summary>
    void Drive(surfaceControlBranch lever, System.Func<bool> until)
    {
        Look(lever.trig);
        Input.SetButton("Interact", true);
        // The 2000-frame cap ends the loop when the condition never holds, and the caller's
        // assertions then fail instead of the test hanging.
        for (int i = 0; i < 2000 && !until(); i++) Engine.Frame(Step);
        Input.SetButton("Interact", false);
        // 0.4 s is twice the controls' 0.2 s durations, left after release before the next input.
        Run(0.4f);
    }

    void FillAndDockTheLaser()
    {
        // The exact counts asserted between interruptions show filling advances only while
        // Interact is held on the hole. The count holds at 3 through the look at the console lever
        // and reaches 4 after the second stretch and release. It is full after 0.6 s more.
        SendVessel();
        Interact(laserItem.gameObject);
        Run(0.4f);
        Look(hole);
        Input.SetButton("Interact", true);
        Run(0.35f);
        Look(console.trig_lever);
        Run(0.3f);
        Assert.Equal(3, laser.cells.Count(c => c.activeSelf));
        Look(hole);
        Run(0.25f);
        Tilt(30);
        Input.SetButton("Interact", false);
        Run(0.3f);
        Assert.Equal(4, laser.cells.Count(c => c.activeSelf));
        Tilt(-30);
        Look(hole);
        Input.SetButton("Interact", true);
        Run(0.6f);
        Assert.True(laser.full);
        Input.SetButton("Interact", false);
        Engine.Frame(Step);
        // Docking reparents the laser to slot.laserHolder.
        Interact(dock.gameObject);
        Assert.Same(slot.laserHolder.transform, laserItem.transform.parent);
    }

    [Fact]
    public void TheLaserFillsItsCellsOnlyOnTheArrivedVesselsHoleStoresTheClassAndDocks()
    {
        // With the vessel raised to posUp, a second of holding Interact on the hole fills no cell
        // and leaves the lamp off.
        vessel.vesselParent.transform.position = vessel.posUp;
        Interact(laserItem.gameObject);
        Assert.Equal("laser", inventory.heldItem);
        Assert.False(slot.inside);
        Run(0.4f);
        Look(hole);
        Hold("Interact", 1f);
        Assert.True(laser.holding == false && laser.lamp.enabled == false);
        Assert.Equal(0, laser.cells.Count(c => c.activeSelf));
        Interact(dock.gameObject);
        Run(0.2f);
        FillAndDockTheLaser();
        // Docking copies the active lifeform's main class and sub class onto the laser and empties
        // the hand.
        Assert.Equal(data.mainClass[data.activeIndex], laser.mainclass);
        Assert.Equal(data.subClass[data.activeIndex], laser.subclass);
        Assert.Equal("", inventory.heldItem);
        Run(0.1f);
        Assert.True(slot.inside);
    }

    [Fact]
    public void TheAnalyzerBootsOnDataNarrowsTheClassesLayerByLayerAndResetsWhenRaised()
    {
        Engine.Frame(Step);
        // With no laser, the first lever pull shows NO DATA and the next pull raises the lever
        // again, so the pull after docking lowers it.
        Assert.Equal("INSERT\nSCANNER", screens.mainText.text);
        Interact(slot.trig_lever);
        Assert.Equal("NO DATA", screens.mainText.text);
        Run(0.3f);
        Interact(slot.trig_lever);
        Run(0.3f);
        FillAndDockTheLaser();
        Run(0.2f);
        Interact(slot.trig_lever);
        Assert.True(slot.isDown && screens.inProgress);
        // Booting takes about 4.8 s before the middle monitor shows materials[1].
        Run(4.8f);
        Assert.Same(screens.materials[1], screens.monitors[1].material);

        // For each layer the knob turns one step (not before layer 0) and that layer must be lit.
        // The vertical lever is then held until point k is in its vertical band, and the
        // horizontal lever until the point is done. The lambdas capture k, but Drive runs them
        // before the loop advances.
        for (int k = 0; k < 4; k++)
        {
            if (k > 0)
            {
                Interact(knob.trig);
                Run(0.5f);
            }
            Assert.Equal(k, knob.knob_location);
            Assert.Same(layers.lit, layers.layers[k].materials[1]);
            Drive(vertical, () => points[k].in_vertical);
            Drive(horizontal, () => points[k].done);
            Assert.Equal((k + 1) + ". OK", layers.monitor2_texts[k].text);
            Assert.Equal(k + 1, layers.numberOfLayersDone);
        }
        // 0.7 s after the fourth layer the analysis is finished and only the trueClass label stays
        // enabled.
        Run(0.7f);
        Assert.True(layers.finished);
        Assert.False(screens.inProgress);
        Assert.Equal(new[] { data.trueClass[data.activeIndex] }, layers.classes.Where(c => c.enabled).Select(c => c.text));

        // Raising the lever resets the class labels, layer texts, the laser's class, the vertical
        // axis, the monitor material and the prompt.
        Interact(slot.trig_lever);
        Assert.False(slot.isDown);
        Assert.True(layers.classes.All(c => c.enabled));
        Assert.Equal("1. N/A", layers.monitor2_texts[0].text);
        Assert.Equal("", laser.mainclass);
        Assert.Equal(2f, axes.axis_vertical.transform.localPosition.z);
        Assert.Same(screens.materials[3], screens.monitors[1].material);
        Assert.Equal("INSERT\nSCANNER", screens.mainText.text);
    }
}
