// The scene main: the player's rig, the level's start, the workshop, the terminal and the drilling rig.
// Everything the player clicks stands about 1.3 m from the work spot, each in its own direction.
using System;
using System.Linq;
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// This is the camera's place at the work spot. The player stands at y 1 with the camera 0.6
    /// above, which gives 1.6, and pos_checkpointspawn and trig_hint share its z of 1.8.
    /// </summary>
    static readonly Vector3 workSpot = new Vector3(0, 1.6f, 1.8f);
    /// <summary>How far the casing's looping clip lowers it before it starts again from the top.</summary>
    const float ClipDepth = 1f;

    /// <summary>A point seen from the work spot, yaw degrees right and elevation degrees up.</summary>
    static Vector3 At(float yaw, float elevation)
    {
        // The offset is a unit vector scaled by 1.3, so every point lies 1.3 m from the work spot.
        // At(0, 20) is about (0, 2.04, 3.02), and a negative yaw lies to the left.
        double y = yaw * Math.PI / 180, e = elevation * Math.PI / 180;
        return workSpot + new Vector3((float)(Math.Sin(y) * Math.Cos(e)), (float)Math.Sin(e), (float)(Math.Cos(y) * Math.Cos(e))) * 1.3f;
    }

    /// <summary>
    /// The collider is a cube whose side is size, 6 cm unless given, and it is tagged interactable;
    /// mesh picks a MeshCollider instead.
    /// </summary>
    static GameObject Clickable(string name, Vector3 position, GameObject parent = null, bool mesh = false, bool active = true, float size = 0.06f)
    {
        GameObject o = Obj(name, position, parent, active);
        (mesh ? Add<MeshCollider>(o) : Add<Collider>(o)).size = new Vector3(size, size, size);
        o.tag = "interactable";
        return o;
    }

    static GameObject Pickup(string name, string objectName, Vector3 position, GameObject parent = null)
    {
        // Pickups get a mesh collider and a renderer. Several pickups can share one objectName, as
        // the three drill keys do, while keeping distinct object names.
        GameObject o = Clickable(name, position, parent, true);
        Add<MeshRenderer>(o);
        pickupProperties properties = Add<pickupProperties>(o);
        properties.objectName = objectName;
        // Held low, out of the view's way.
        properties.positionX = 0.3f;
        properties.positionY = -1f;
        properties.positionZ = 0.3f;
        return o;
    }

    static GameObject Trigger(string name, Vector3 position, Vector3 size, GameObject parent = null, bool active = true)
    {
        GameObject o = Obj(name, position, parent, active);
        Add<Collider>(o).size = size;
        return o;
    }

    static void MainScene()
    {
        // The player's rig and the level's start.
        PlayerRig(new Vector3(0, 1, 0));
        // The camera is looked up after PlayerRig has made it; holdPosition and flashlightObject
        // go under it as children.
        GameObject camera = GameObject.Find("Main Camera");
        Obj("holdPosition", default, camera);
        Add<flashlight>(Obj("player_flashlight")).playerCanUseFlashlight = true;
        Obj("flashlightObject", default, camera, false);
        Add<settingHost>(Obj("settingHost"));
        // The crosshair starts inactive. crosshairEnabler stands 0.8 m ahead of the start, on the
        // way to the work spot.
        crosshair sight = Add<crosshair>(Obj("crosshair", active: false));
        sight.crosshairColor = new Color32(255, 255, 255, 110);
        Add<crosshairEnabler>(Trigger("crosshairEnabler", new Vector3(0, 1, 0.8f), Vector3.one * 0.4f));
        // A reach of 3 m, the same as interactionDistance, covers the 1.3 m to everything
        // clickable.
        Add<ButtonPress>(Obj("ButtonPress")).RayCastDistance = 3;
        Trigger("button", At(0, 20), Vector3.one * 0.06f).tag = "button";
        Add<linearHost>(Obj("linearHost")).color = new Color(0, 0, 0, 1);
        Obj("hintParent", active: false);
        // Height 1 is the player's own, so a respawn here puts the camera back at the work spot.
        Obj("pos_checkpointspawn", new Vector3(0, 1, workSpot.z));
        Add<hintShooter>(Trigger("trig_hint", new Vector3(0, 1, 1.8f), Vector3.one * 0.4f));
        musicHost music = Add<musicHost>(Obj("musicHost"));
        music.volMax_main = 0.8f;
        music.volMax_stage1 = 0.6f;
        music.volMax_stage2 = 0.5f;
        music.volMax_stage3 = 0.4f;
        music.fadeSpeed = 0.2f;
        Add<timer>(Obj("timer")).timeLeft = 300;

        // The workshop: tools, toolbox, vice, charger.
        inventoryManager inventory = Add<inventoryManager>(Obj("inventoryManager"));
        inventory.playerAllowedToPickUp = true;
        Obj("dropHint", active: false);
        // The tools form a row 25 degrees up on the left. The keys sit in the row above, at yaw
        // -40, -30 and -20 (i = 1..3 in -50 + 10i).
        Pickup("screwdriver", "screwdriver", At(-50, 25));
        Pickup("oil bottle", "oil bottle", At(-40, 25));
        Pickup("coolant bottle", "coolant bottle", At(-30, 25));
        for (int i = 1; i <= 3; i++)
        {
            Pickup("drillkey" + i, "drill key", At(-50 + 10 * i, 35));
        }
        // The new bit takes the left end of the upper row, and pos_drillbitoriginal marks that
        // same spot.
        GameObject newBit = Pickup("pickup_drillbit", "drill bit", At(-50, 35));
        Add<MeshRenderer>(Obj("drillbit mesh", default, newBit)).enabled = false;
        Obj("pos_drillbitoriginal", At(-50, 35));
        Add<toolboxScript>(Obj("toolboxScript"));
        // The toolbox parts stack at yaw -75, from 20 degrees down to 10 degrees up.
        Clickable("latch1", At(-75, -20));
        Clickable("latch2", At(-75, -5));
        Clickable("trig_lid", At(-75, 10));
        vice viceScript = Add<vice>(Obj("vice"));
        Clickable("knob", At(-25, -25));
        GameObject posVice = Obj("pos_drillInVice", At(-25, -10));
        // The intake sits 0.1 m further along z than the vice spot and is larger, 0.1 m a side.
        Clickable("trig_viceintake", posVice.transform.position + new Vector3(0, 0, 0.1f), size: 0.1f);
        Add<batteryCharger>(Obj("batteryCharger")).incrementDelay = 0.05f;
        // The parent starts inactive, so both charger screens under it start hidden.
        GameObject canvas = Obj("canvas_parent", active: false);
        Obj("canvas_insertbattery", default, canvas);
        Obj("text_percentage", default, Obj("canvas_percentage", default, canvas));
        Obj("light_black");
        Obj("light_green", active: false);
        Clickable("powerbutton", At(-55, -10));
        Obj("powerbutton_out", At(-55, -10));
        Obj("powerbutton_in", At(-55, -10) + new Vector3(0, 0, 0.02f));
        Clickable("trig_intake", At(-55, 5));
        Obj("batterypos_intake", At(-55, 5));

        // The drill, clamped in the vice with its battery in, and its parts.
        GameObject drill = Pickup("drill", "drill", posVice.transform.position);
        GameObject frame = Obj("drillFrame", default, drill);
        Pickup("battery", "battery", new Vector3(0.15f, -0.15f, 0), frame);
        Obj("batterypos_drill", new Vector3(0.15f, -0.15f, 0), frame);
        // The battery's intake starts inactive; the battery itself sits at the matching spot, 8 cm
        // back along z.
        Clickable("trig_drillIntake", new Vector3(0.15f, -0.15f, 0.08f), drill, active: false);
        Clickable("trig_screw1", new Vector3(-0.15f, 0.15f, 0), drill);
        Clickable("trig_latchhandle", new Vector3(0, 0.15f, 0), drill);
        Clickable("trig_screw2", new Vector3(0.15f, 0.15f, 0), drill);
        Clickable("trig_oilintake", new Vector3(-0.3f, 0, 0), drill);
        Clickable("oilCap", new Vector3(-0.15f, 0, 0), drill);
        Clickable("coolantCap", new Vector3(0.15f, 0, 0), drill);
        Clickable("trig_coolantintake", new Vector3(0.3f, 0, 0), drill);
        Clickable("trig_drillbitintake", new Vector3(-0.15f, -0.15f, 0), drill);
        Clickable("trig_keyintake", new Vector3(0, -0.15f, 0), drill);
        Clickable("object_keyInDrill", new Vector3(0, -0.15f, -0.04f), drill, true);
        GameObject bits = Obj("drillBitsParent", new Vector3(0, -0.3f, 0), drill);
        Obj("drillbit_broken", default, bits);
        Obj("drillbit_new", default, bits);
        Obj("casing_closed", new Vector3(0, -0.3f, 0), drill);
        Obj("casing_open", new Vector3(0, -0.3f, 0), drill, false);
        Obj("obj_oil", new Vector3(-0.15f, 0, 0), drill);
        Obj("obj_coolant", new Vector3(0.15f, 0, 0), drill);
        Add<MeshRenderer>(Obj("screwdriver1", new Vector3(-0.15f, 0.15f, 0), drill));
        Add<MeshRenderer>(Obj("screwdriver2", new Vector3(0.15f, 0.15f, 0), drill));
        drillMaintenance maintenance = Add<drillMaintenance>(Obj("drillMaintenance"));
        Add<drillProperties>(Obj("drillProperties"));
        Add<drillBreakHost>(Obj("drillBreakHost"));

        // The casing and the terminal.
        casingHost casing = Add<casingHost>(Obj("casingHost"));
        // The casing stands to the right, at 25 degrees of yaw and 12 up. Its position at build
        // time becomes the top of the looping clip.
        GameObject casingParent = Obj("casingParent", At(25, 12));
        Animator casingClip = Add<Animator>(casingParent);
        GameObject posCasing = Obj("pos_drillInCasing", default, casingParent);
        Clickable("trig_drillintake", default, casingParent, size: 0.1f);
        // trig_casing rides 0.4 m along z with the casing. The breakpoints sit at that same z
        // offset, below the top, so lowering the casing carries the trigger through them one by
        // one.
        Trigger("trig_casing", new Vector3(0, 0, 0.4f), new Vector3(0.04f, 0.02f, 0.04f), casingParent);
        computerHost computer = Add<computerHost>(Obj("computerHost"));
        computer.casingSpeed = 0.1f;
        Clickable("keyboard", At(0, -20));
        GameObject ui = Obj("ui_PARENT");
        foreach (string screen in new[] { "ui_pressAnyKey", "ui_block1", "ui_block2", "ui_block3", "ui_block4", "ui_failed", "ui_drilling", "ui_layerOneDrilled", "ui_layerTwoConfirmation", "ui_confirmationOutOfFive", "ui_confirmationValue" })
        {
            Obj(screen, default, ui);
        }
        // There are seven diagnostics rows, and report i is the child of row i, so the two arrays
        // line up by index.
        computer.diagnosticsArray = Enumerable.Range(0, 7).Select(i => Obj("diagnostics " + i, default, ui)).ToArray();
        computer.reports = computer.diagnosticsArray.Select((row, i) =>
        {
            GameObject report = Obj("report " + i, default, row);
            Add<TMP_Text>(report);
            Add<reportBranch>(report);
            return report;
        }).ToArray();
        Obj("ui_security", active: false);
        Obj("light_drill_normal");
        Obj("light_drill_red", active: false);

        // The breakpoints along the casing's path, by depth below the top.
        Vector3 top = casingParent.transform.position;
        GameObject layer1 = Obj("breakpoints_layer1");
        // The second layer's breakpoints start inactive; computerHost is handed this parent
        // further down.
        GameObject layer2 = Obj("breakpoints_layer2", active: false);
        // Depths run from 0.1 to 0.5 m for layer one and from 0.15 to 0.45 m for layer two. All
        // lie within the 1 m clip, so each is passed once per loop. At 0.1 m/s, layer1_activator
        // is met after about 1 s and layer1_finish after 5 s.
        Breakpoint(layer1, "layer1_activator", 0.1f, "nothing").isLayer1_activator = true;
        Breakpoint(layer1, "breakpoint battery", 0.2f, "battery charge");
        Breakpoint(layer1, "breakpoint drillbit", 0.3f, "drillbit");
        Breakpoint(layer1, "breakpoint fluids", 0.4f, "liquid levels");
        Breakpoint(layer1, "layer1_finish", 0.5f, null, false).isLayer1_finish = true;
        Breakpoint(layer2, "layer2_activator", 0.15f, "nothing").isLayer2_activator = true;
        Breakpoint(layer2, "breakpoint battery and drillbit", 0.25f, "battery and drillbit");
        Breakpoint(layer2, "breakpoint final", 0.35f, "everything").isFinalBreakpoint = true;
        Breakpoint(layer2, "layer2_finish", 0.45f, null, false).isLayer2_finish = true;

        // The decal shooter on the casing looks at a wall that covers the whole path.
        Add<decalShooter>(Obj("decalShooter")).delay = 0.1f;
        // A yaw of 90 degrees turns the shooter's forward from +z to +x, toward the wall 0.8 m
        // along x. The wall's centre is 0.5 m below the top, half the clip's depth, at the
        // shooter's z.
        Obj("shooter", new Vector3(0, 0, 0.5f), casingParent).transform.localRotation = Quaternion.Euler(0, 90, 0);
        Trigger("wall", new Vector3(top.x + 0.8f, top.y - 0.5f, top.z + 0.5f), new Vector3(0.1f, 2.4f, 0.6f));
        GameObject decal = Trigger("decal", default, new Vector3(0.02f, 0.018f, 0.05f));
        GameObject blackDecal = Obj("decal_black");
        // These two are taken out of the scene's objects, so they stay out of the frame loop and
        // the trigger checks. Fill is still given them, so fields with those names get them as
        // prefabs.
        EngineHost.objects.Remove(decal);
        EngineHost.objects.Remove(blackDecal);

        // Ambient scripts.
        Add<drillMovement>(Obj("drillMovement")).velocity = 0.5f;
        // These are the four corners of a 1 m square at z 6, with pos_home below the square under
        // its middle.
        Obj("pos_bottomleft", new Vector3(-3, 0, 6));
        Obj("pos_bottomright", new Vector3(-2, 0, 6));
        Obj("pos_topleft", new Vector3(-3, 1, 6));
        Obj("pos_topright", new Vector3(-2, 1, 6));
        Obj("pos_home", new Vector3(-2.5f, -1, 6));
        computerloop loop = Add<computerloop>(Obj("computerloop"));
        loop.delay = 0.2f;
        loop.array = Enumerable.Range(0, 12).Select(i => Obj("loop item " + i)).ToArray();
        GameObject flicker = Obj("flickerlight");
        Add<Light>(flicker);
        flickerlight flickering = Add<flickerlight>(flicker);
        flickering.delay = 0.1f;
        flickering.range1 = 0.6f;
        flickering.range2 = 1f;
        monologueshaker shaker = Add<monologueshaker>(Obj("monologue"));
        shaker.delay = 0.1f;
        shaker.posX_value1 = shaker.posZ_value1 = -0.05f;
        shaker.posX_value2 = shaker.posZ_value2 = 0.05f;
        GameObject fixer = Obj("fixer_drillbit");
        Add<MeshRenderer>(fixer);
        Add<fixer_drillbit>(fixer);

        // One object under two names, and the casing's animator.
        inventory.pos_drillincasing = posCasing;
        // These fields are named differently from their objects, so Fill, which matches by field
        // name, can't find them. Set here first, they are kept, because Fill skips fields that
        // aren't null.
        maintenance.drill_vicepos = posVice;
        viceScript.trig_drilpickup = drill;
        computer.layerTwoBreakPoints = layer2;
        computer.anim_casing = casingClip;
        // Fill runs after every object exists; the lines after it use fields that only Fill
        // supplies.
        Host.Fill(decal, blackDecal);
        computer.light_main_red.enabled = false;
        computer.pp_contrast.enabled = false;
        computer.speaker_terminal.Play();
        foreach (AudioSource stage in new[] { music.stage1, music.stage2, music.stage3 })
        {
            stage.volume = 0;
            stage.Play();
        }

        // Unity would play the casing's looping clip; the example lowers it at the clip's speed.
        Host.animate = () =>
        {
            Vector3 at = casingParent.transform.position;
            // The speed comes from the animator's speed parameter, which reads 0 until it is set,
            // so the casing holds still until then.
            at.y -= casingClip.GetFloat("speed") * Time.deltaTime;
            // The position wraps back by one clip length: from top - 0.99, a 0.02 step lands at
            // top - 1.01, which is below top - 1, and becomes top - 0.01.
            if (at.y < top.y - ClipDepth)
            {
                at.y += ClipDepth;
            }
            casingParent.transform.position = at;
        };
    }

    static breakpointScript Breakpoint(GameObject layer, string name, float depth, string key, bool active = true)
    {
        // casingParent is found by name, so breakpoints must be made after it. The layer objects
        // sit at the origin, so these positions are world positions.
        Vector3 top = GameObject.Find("casingParent").transform.position;
        GameObject o = Trigger(name, top + new Vector3(0, -depth, 0.4f), new Vector3(0.04f, 0.02f, 0.04f), layer, active);
        Add<MeshRenderer>(o);
        breakpointScript breakpoint = Add<breakpointScript>(o);
        breakpoint.setBreakpoint = key;
        return breakpoint;
    }
}
