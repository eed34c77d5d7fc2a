using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's objects that the tests share, built as the scene holds them: the player with
/// its camera, "standalone managers", and the devices that a test asks for. Targets stand in a
/// grid in front of the camera, each within interaction reach. dayManager is off unless a test
/// plays the day set-up; the day is then what it would have read.
/// </summary>
public abstract class Lab : Play
{
    protected GameObject player, cam, held, managers;
    protected MouseLook look;
    protected footstep steps;
    protected globalVariables gl;
    protected inventoryManager inventory;
    protected dayManager day;
    protected lifeformData data;
    protected vesselHost vessel;
    protected conditionMonitor condition;
    protected death dead;
    protected carrierLeverBranch console;
    protected injectorHost injector;
    protected injectorPanelBranch panel;
    protected GameObject bench, intakeParent;
    protected options opt;
    protected cellDoor cell;
    protected objectiveManager objective;
    protected permissions perm;
    protected computerTransition pc;
    protected transition tran;
    protected sleepManager sleep;
    protected dreamHost dream;
    protected trainController train;
    protected ambienceManager ambience;
    protected equipmentManager equipment;
    protected blockoutManager blockout;
    protected detonatorHost detonator;
    protected blankDiskManager blankDisk;
    protected intakeSlot intake;
    static int spots;

    protected Lab(int activeDay = 1, string scene = "main") : base(scene)
    {
        spots = 0;
        player = Obj("player", null, 0, 1, 0);
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        steps = player.AddComponent<footstep>();
        cam = Obj("Main Camera", player, 0, 0.4f, 0);
        cam.AddComponent<Camera>();
        look = cam.AddComponent<MouseLook>();
        look.playerBody = player.transform;
        held = Obj("pos_held", cam, 0, 0, 0.3f);
        managers = Obj("standalone managers", null, 0, -50, 0);
        gl = managers.AddComponent<globalVariables>();
        gl.playerCamera = cam.GetComponent<Camera>();
        gl.interactionDistance = 4;
        gl.pickupAllowed = gl.interactionAllowed_instrument = gl.interactionAllowed_casingRack = gl.interactionAllowed_injector = true;
        gl.interactionAllowed_carrierLever = gl.interactionAllowed_analyzer = gl.interactionAllowed_welder = true;
        gl.interactionAllowed_ejectDisk = gl.interactionAllowed_computer = true;
        inventory = managers.AddComponent<inventoryManager>();
        inventory.pos_held = held;
        inventory.speaker_pickup = Speaker("pickup");
        inventory.rng_1 = inventory.rng_2 = 1;
        inventory.obsIntake = Solid("observatory intake", null, false, 0, -20, 0).AddComponent<observatoryIntake>();
        Wire(inventory.obsIntake);
        day = managers.AddComponent<dayManager>();
        day.enabled = false;
        day.activeDay = activeDay;
    }

    /// <summary>
    /// The next free place at eye height around the camera, 10 degrees apart on rings 2.5 and 3.4
    /// units away, so that no target hides another and the camera's pitch stays level.
    /// </summary>
    protected static Vector3 Spot()
    {
        int n = spots++;
        double a = ((n % 36) * 10 + (n / 36) * 5) * System.Math.PI / 180, r = 2.5 + 0.9 * (n / 36);
        return new Vector3((float)(r * System.Math.Sin(a)), 1.4f, (float)(r * System.Math.Cos(a)));
    }

    /// <summary>A small visible box with a collider, at the next spot unless a place is given.</summary>
    protected GameObject Solid(string name, GameObject parent = null, bool box = false, float x = float.NaN, float y = 0, float z = 0)
    {
        GameObject go = Obj(name, parent);
        go.transform.position = float.IsNaN(x) ? Spot() : new Vector3(x, y, z);
        go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        go.AddComponent<MeshRenderer>();
        if (box) go.AddComponent<BoxCollider>(); else go.AddComponent<MeshCollider>();
        return go;
    }

    /// <summary>
    /// Fills the script's public object, speaker, text, animator, light, renderer, particle, clip
    /// and material fields that are still empty with new ones named after the field, as the scene
    /// wires them; the test sets the ones that matter first.
    /// </summary>
    protected static T Wire<T>(T script) where T : MonoBehaviour
    {
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(script) != null) continue;
            System.Type t = f.FieldType;
            if (t == typeof(GameObject)) f.SetValue(script, Obj(f.Name));
            else if (t == typeof(AudioClip) || t == typeof(Material) || t == typeof(Texture)) f.SetValue(script, System.Activator.CreateInstance(t));
            else if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(Transform) && t != typeof(RectTransform))
                f.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(Obj(f.Name), null));
        }
        return script;
    }

    protected static AudioSource Speaker(string name, GameObject parent = null) => Add<AudioSource>(name, parent);
    protected static TMP_Text Text(string name, GameObject parent = null) => Add<TMP_Text>(name, parent);

    protected static transition Fade()
    {
        var tran = Add<transition>("transition");
        tran.viewblocker = Add<RawImage>("view blocker");
        tran.color = new Color(0, 0, 0, 1);
        tran.transitionSpeed = 1;
        return tran;
    }

    protected itemBranch Item(string alias, GameObject parent = null)
    {
        var item = Solid(alias, parent).AddComponent<itemBranch>();
        item.alias = alias;
        item.canBePickedUp = true;
        item.offset_scale = new Vector3(1, 1, 1);
        return item;
    }

    /// <summary>Walks the player in ten frames to x, z at the same height.</summary>
    protected void Walk(float x, float z)
    {
        Vector3 p = player.transform.position;
        for (int i = 1; i <= 10; i++)
        {
            player.transform.position = p + (new Vector3(x, p.y, z) - p) * (i / 10f);
            Engine.Frame(Step);
        }
    }

    /// <summary>A box trigger of unit size that a walking player enters.</summary>
    protected static T Zone<T>(float x, float z) where T : MonoBehaviour, new()
    {
        var zone = Add<T>(typeof(T).Name);
        zone.gameObject.AddComponent<BoxCollider>();
        zone.transform.position = new Vector3(x, 1, z);
        return zone;
    }

    protected airlockHost Airlock() => Wire(Add<airlockHost>("airlock"));

    /// <summary>Turns the player to face the target, and the camera onto it.</summary>
    protected void Look(GameObject target)
    {
        Vector3 d = target.transform.position - cam.transform.position;
        player.transform.rotation = Quaternion.Euler(0, (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI), 0);
        cam.transform.LookAt(target.transform.position);
    }

    protected void Interact(GameObject target)
    {
        Look(target);
        Press();
    }

    protected options Options()
    {
        opt = Add<options>("options");
        opt.mouse = look;
        opt.parent = Obj("settings panel");
        opt.sensValue_text = Text("sensitivity");
        opt.increment = 10;
        opt.minValue = 10;
        opt.maxValue = 300;
        return opt;
    }

    protected cellDoor Cell()
    {
        cell = Add<cellDoor>("cell door");
        Wire(cell);
        return cell;
    }

    /// <summary>The objective that opens the cell, with its closer trigger still off.</summary>
    protected objectiveManager Objective()
    {
        if (cell == null) Cell();
        objective = Add<objectiveManager>("objective");
        objective.gl = gl;
        objective.cell = cell;
        Wire(objective).closerTrigger.SetActive(false);
        return objective;
    }

    /// <summary>The desk computer that the player enters, its exit hint, and the objective it completes.</summary>
    protected void Computer()
    {
        perm = Add<permissions>("permissions");
        perm.mouseLookScript = look;
        perm.playerController = player.GetComponent<CharacterController>();
        perm.footstepScript = steps;
        Wire(perm);
        Objective();
        pc = managers.AddComponent<computerTransition>();
        pc.exit = Wire(Add<exitHint>("exit hint"));
        pc.exit.hint.SetActive(false);
        pc.objective = objective;
        pc.pos_held = held;
        pc.player = player;
        pc.playerCamera = cam;
        pc.permScript = perm;
        pc.trig_computer = Solid("computer");
        pc.pos_computer = new Vector3(0, 1, 0.5f);
        pc.rot_camera = Quaternion.Euler(20, 0, 0);
        pc.rot_controller = Quaternion.identity;
    }

    /// <summary>A speaker that fades, as the ambience and the cell light have.</summary>
    protected static AudioSource Ambience(string name)
    {
        var speaker = Speaker(name);
        speaker.gameObject.AddComponent<speakerControls>().duration = 2;
        return speaker;
    }

    /// <summary>A sample case: its sphere and whisper speaker as children, as sampleBranch reads them.</summary>
    protected sampleBranch Sample()
    {
        itemBranch item = Item("case_sample");
        Obj("sphere", item.gameObject).SetActive(false);
        Speaker("whispers", item.gameObject);
        return item.gameObject.AddComponent<sampleBranch>();
    }

    /// <summary>
    /// What sets up a day in the main scene: dayManager, now switched on, reading "active day",
    /// with the dreams, sleep, train, ambience, equipment, blockouts, detonator and blank disk.
    /// </summary>
    protected void Day(int activeDay)
    {
        PlayerPrefs.SetInt("active day", activeDay);
        if (data == null) Lifeform();
        if (cell == null) Cell();
        Options();
        tran = Fade();
        ambience = Add<ambienceManager>("ambience");
        ambience.ambience_exterior = new[] { Ambience("exterior ambience") };
        ambience.ambience_interior = new[] { Ambience("interior ambience") };
        sleep = Add<sleepManager>("sleep");
        sleep.opt = opt;
        sleep.footsteps = steps;
        sleep.pos_sleep = Obj("pos_sleep", null, 0, 0.6f, 0.2f);
        sleep.pos_stand = Obj("pos_stand", null, 0, 1, 0);
        sleep.player = player;
        sleep.day = day;
        sleep.look = look;
        sleep.cc = player.GetComponent<CharacterController>();
        sleep.tranScript = tran;
        sleep.gl = gl;
        sleep.trig_bed = Solid("bed");
        sleep.cellLight = Ambience("cell light").GetComponent<speakerControls>();
        sleep.ambience = ambience;
        sleep.door = cell;
        Wire(sleep).trig_closer.SetActive(false);
        equipment = Wire(Add<equipmentManager>("equipment"));
        blockout = Wire(Add<blockoutManager>("blockouts"));
        dream = Add<dreamHost>("dreams");
        dream.opt = opt;
        dream.equipment = equipment;
        dream.gl = gl;
        dream.sleep = sleep;
        dream.tranScript = tran;
        dream.crackedVessel = Obj("cracked vessel");
        dream.trig_crackedvessel = Solid("cracked vessel trigger", dream.crackedVessel);
        dream.crackedVessel.SetActive(false);
        dream.speaker_heart = Ambience("heart");
        Wire(dream).parent_day0.SetActive(false);
        detonator = Add<detonatorHost>("detonator");
        detonator.activeSampleBranch = Sample();
        Wire(detonator).detonatorParent.SetActive(false);
        blankDisk = Add<blankDiskManager>("blank disk manager");
        blankDisk.blankDiskBranch = Item("disk_blank");
        Wire(blankDisk);
        train = Add<trainController>("train controller");
        train.opt = opt;
        train.footsteps = steps;
        train.player = player;
        train.cc = player.GetComponent<CharacterController>();
        train.parent = Obj("train", null, 0, 0, -1);
        train.pos_player = Obj("pos_player", train.parent, 0, 1, 0);
        train.pos_player_standup = Obj("pos_player_standup", train.parent, 0, 1, 1);
        Wire(train).crosshair.SetActive(false);
        day.detonator = detonator;
        day.blankDisk = blankDisk;
        day.blankDiskObj = blankDisk.blankDiskBranch.gameObject;
        day.blankDiskObj.SetActive(false);
        day.equipment = equipment;
        day.data = data;
        day.dream = dream;
        day.sleep = sleep;
        day.blockout = blockout;
        day.mouse = look;
        day.tranScript = tran;
        day.gl = gl;
        day.footsteps = steps;
        day.trainManager = train;
        day.day0_disableArray = new[] { Obj("day 0 hidden") };
        Wire(day).enabled = true;
    }

    /// <summary>Lifeform tables of 48 entries; every entry takes 40 nitro, 60 iso, 0 sevo.</summary>
    protected lifeformData Lifeform()
    {
        data = managers.AddComponent<lifeformData>();
        data.weight = new string[48];
        data.depth = new string[48];
        data.mainClass = new string[48];
        data.subClass = new string[48];
        data.trueClass = new string[48];
        data.amount_nitro = new int[48];
        data.amount_iso = new int[48];
        data.amount_sevo = new int[48];
        data.waypoint_index1 = new int[48];
        data.waypoint_index2 = new int[48];
        data.waypoint_index3 = new int[48];
        data.waypoint_index4 = new int[48];
        for (int i = 0; i < 48; i++)
        {
            data.weight[i] = i + "kg";
            data.depth[i] = "-" + i + "m";
            data.mainClass[i] = "MAIN" + i;
            data.subClass[i] = "SUB" + i;
            data.trueClass[i] = "CLASS " + (i % 12);
            data.amount_nitro[i] = 40;
            data.amount_iso[i] = 60;
            data.waypoint_index2[i] = 1;
            data.waypoint_index3[i] = 2;
            data.waypoint_index4[i] = 3;
        }
        data.sound = new AudioClip();
        data.sound_struggle = new AudioClip();
        data.soundstruggle_day1 = new AudioClip();
        data.soundstruggle_day2 = new AudioClip();
        data.soundstruggle_day3 = new AudioClip();
        return data;
    }

    /// <summary>The vessel below at posDown, its carrier console, condition monitor and balance.</summary>
    protected void Vessel()
    {
        if (data == null) Lifeform();
        vessel = managers.AddComponent<vesselHost>();
        vessel.day = day;
        vessel.data = data;
        vessel.balance = managers.AddComponent<balanceVariables>();
        vessel.posUp = Spot();
        vessel.posDown = vessel.posUp - new Vector3(0, 30, 0);
        vessel.vesselParent = Obj("vessel", null, vessel.posDown.x, vessel.posDown.y, vessel.posDown.z);
        vessel.duration_raise = 10;
        vessel.duration_lower = 10;
        condition = Add<conditionMonitor>("condition monitor");
        condition.vessel = vessel;
        vessel.conditionmon = Wire(condition);
        Wire(vessel);
        console = Add<carrierLeverBranch>("carrier lever");
        console.day = day;
        console.data = data;
        console.vessel = vessel;
        console.trig_lever = Solid("carrier lever trigger");
        console.lights = new[] { Add<MeshRenderer>("boot light 1"), Add<MeshRenderer>("boot light 2"), Add<MeshRenderer>("boot light 3") };
        console.sound_clicks = new AudioClip[3];
        console.console_lines = new TMP_Text[6];
        for (int i = 0; i < 6; i++) console.console_lines[i] = Text("console line " + i);
        Wire(console);
        console.duration = 0.5f;
    }

    /// <summary>The death sequence's scene parts.</summary>
    protected death Death()
    {
        dead = Wire(Add<death>("death"));
        return dead;
    }

    /// <summary>
    /// The injector: its panel (children in the order it reads them), the arm on its rail, the
    /// canister intake, and the bench that the panel's area checker must see raised.
    /// </summary>
    protected void Injector()
    {
        if (vessel == null) Vessel();
        if (dead == null) Death();
        managers.AddComponent<blinker>();
        injector = managers.AddComponent<injectorHost>();
        GameObject p = Obj("injector panel");
        Solid("start button", p);
        Solid("move button", p);
        Text("prompt", Obj("prompt canvas", p));
        Speaker("button 1", p);
        Speaker("button 2", p);
        var checker = Solid("bench checker", p, true, 0, -30, 0).AddComponent<areaChecker>();
        bench = Solid("bench", null, true, 0, -35, 0);
        checker.player = bench;
        Obj("unused", p);
        Speaker("error", p);
        panel = p.AddComponent<injectorPanelBranch>();
        intake = Slot("injector intake");
        intakeParent = intake.transform.parent.gameObject;
        injector.casing = intakeParent;
        injector.intake_parent = intakeParent;
        injector.intake_true = intake;
        injector.injectorButton = panel;
        injector.vessel = vessel;
        injector.data = data;
        injector.console = console;
        injector.dead = dead;
        Wire(injector);
        injector.pos1 = new Vector3(0, 0, 1);
        injector.duration = 1;
        injector.interiorOrganism = Obj("organism");
    }

    /// <summary>Holds the carrier lever through its boot, lets go, and waits for the vessel to arrive.</summary>
    protected void SendVessel()
    {
        Look(console.trig_lever);
        Hold("Interact", 1.9f);
        Run(31f);
    }

    /// <summary>Raises the bench into the panel's area checker and moves the arm to end 1.</summary>
    protected void ArmToEnd1()
    {
        bench.transform.position = panel.transform.GetChild(5).position;
        Engine.Frame(Step);
        Interact(panel.transform.GetChild(1).gameObject);
        Run(1f);
    }

    /// <summary>A case slot: its trigger, with the speaker as its child, is the first child of the slot.</summary>
    protected intakeSlot Slot(string name)
    {
        GameObject parent = Obj(name);
        parent.transform.position = Spot();
        var slot = Solid(name + " trigger", parent).AddComponent<intakeSlot>();
        slot.transform.localPosition = new Vector3(0, 0, 0);
        Speaker(name + " speaker", slot.gameObject);
        slot.insertAllowed = true;
        return slot;
    }

    /// <summary>A drug case: its liquid parent and mesh as children, and its amounts.</summary>
    protected caseDetails DrugCase(float nitro, float iso, float sevo, GameObject parent = null)
    {
        itemBranch item = Item("case_drugs", parent);
        Add<MeshRenderer>("liquid", Obj("liquids", item.gameObject));
        var details = item.gameObject.AddComponent<caseDetails>();
        details.case_nitro = nitro;
        details.case_iso = iso;
        details.case_sevo = sevo;
        return details;
    }
}
