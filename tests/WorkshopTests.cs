// Jobs 13 to 18: the workshop in main, and the rules they rest on.
using UnityEngine;
using TMPro;
using Xunit;

public class WorkshopTests
{
    /// <summary>
    /// Shortcuts that reread the held item and drill state after each step.
    /// </summary>
    static inventoryManager Inventory => Game.One<inventoryManager>();
    static drillMaintenance Drill => Game.One<drillMaintenance>();

    /// <summary>
    /// A new game with the opening freeze already passed, the starting point for every workshop
    /// test.
    /// </summary>
    static void Workshop()
    {
        Game.NewGame();
        Game.WalkIn();
    }

    [Fact]
    public void Job13_PickUpHoldsAndQPutsBack()
    {
        Workshop();
        Vector3 home = Game.At("screwdriver");
        // Picking up parents the screwdriver to holdPosition, plays the pickup sound and shows the
        // drop hint.
        Game.Click("screwdriver");
        Assert.Equal("screwdriver", Inventory.heldObject);
        Assert.Equal(Game.Obj("holdPosition").transform, Game.Obj("screwdriver").transform.parent);
        Assert.True(Game.Printed("sound: speaker_standalone pickUpSound"));
        Assert.True(Game.Obj("dropHint").activeSelf);
        // Q pressed at once is ignored. After 1.1 s it puts the screwdriver back at its starting
        // position and clears the held name to the empty string. The drop hint is gone 3 s later.
        Game.Run("key q");
        Assert.Equal("screwdriver", Inventory.heldObject);
        Game.Run("wait 1.1", "key q");
        Assert.Equal("", Inventory.heldObject);
        Assert.Equal(home, Game.At("screwdriver"));
        Game.Run("wait 3");
        Assert.False(Game.Obj("dropHint").activeSelf);

        Vector3 key2 = Game.At("drillkey2");
        Game.Run("wait 1");
        Game.Click("drillkey2");
        Assert.NotEqual(key2, Game.At("drillkey2"));
        // Putting drillkey2 back restores its spot and leaves it with no parent.
        Game.Run("wait 1.1", "key q");
        Assert.Equal(key2, Game.At("drillkey2"));
        Assert.Null(Game.Obj("drillkey2").transform.parent);
    }

    [Fact]
    public void Job13_DrillDropsOnlyWhileTheViceIsOpen()
    {
        Workshop();
        // The steps open the vice, take the drill and close the vice, so Q keeps the drill in
        // hand. Reopening the vice lets Q set it at pos_drillInVice. Each 1.1 s wait clears the
        // knob or pickup lockout.
        Game.Run("look knob", "click", "wait 1.1", "look drill", "click", "wait 1.1", "look knob", "click", "wait 1.1", "key q");
        Assert.Equal("drill", Inventory.heldObject);
        Game.Run("look knob", "click", "wait 1.1", "key q");
        Assert.Equal("", Inventory.heldObject);
        Assert.Equal(Game.At("pos_drillInVice"), Game.At("drill"));
    }

    [Fact]
    public void Job14_ToolboxOpensAfterBothLatches()
    {
        Workshop();
        // Before both latches are undone, trig_lid cannot be looked at and reports an error. Once
        // both are undone and 0.1 s passes, a click on it opens the toolbox.
        Game.Run("look trig_lid");
        Assert.True(Game.Printed("error: nothing to look at: trig_lid"));
        Game.Click("latch1");
        Game.Click("latch2");
        Assert.True(Game.Printed("sound: speaker_latch1"));
        Assert.True(Game.Printed("sound: speaker_latch2"));
        Game.Run("wait 0.1");
        Game.Click("trig_lid");
        Assert.Equal(true, Game.One<toolboxScript>().anim.parameters["toolbox opening"]);
        Assert.True(Game.Printed("sound: speaker_lid"));
    }

    [Fact]
    public void Job15_ViceKnobTogglesWithItsLockout()
    {
        Workshop();
        vice viceScript = Game.One<vice>();
        // The drill's collider is off while the vice is shut and on 0.1 s after it opens. An
        // immediate second click is ignored; one after a second closes the vice, plays squeak2 and
        // disables the collider again.
        MeshCollider pickup = Game.Get<MeshCollider>("drill");
        Assert.False(pickup.enabled);
        Game.Click("knob");
        Assert.True(viceScript.open);
        Assert.Equal(true, viceScript.anim.parameters["open"]);
        Assert.True(Game.Printed("sound: speaker_vice sound_squeak1"));
        Game.Run("wait 0.1");
        Assert.True(pickup.enabled);
        Game.Run("click");
        Assert.True(viceScript.open);
        Game.Run("wait 1", "click", "wait 0.1");
        Assert.False(viceScript.open);
        Assert.True(Game.Printed("sound: speaker_vice sound_squeak2"));
        Assert.False(pickup.enabled);
    }

    [Fact]
    public void Job16_DrillGoesIntoTheCasingAndBackIntoTheVice()
    {
        Workshop();
        casingHost casing = Game.One<casingHost>();
        // In the casing the drill is parented to casingParent and its intake trigger is hidden.
        // While the casing is locked a click does not pick the drill up.
        Game.Run(Game.ToCasing);
        Assert.True(casing.drillInCasing);
        Assert.Equal(Game.Obj("casingParent").transform, Game.Obj("drill").transform.parent);
        Assert.False(Game.Obj("trig_drillintake").activeSelf);

        Game.Run("set casingHost.casingLocked true", "wait 0.1", "look drill", "click");
        Assert.Equal("", Inventory.heldObject);
        Game.Run("set casingHost.casingLocked false", "wait 0.1");
        Game.Run(Game.ToVice);
        Assert.False(casing.drillInCasing);
        Assert.Equal(Game.At("pos_drillInVice"), Game.At("drill"));
        Assert.True(Drill.drillInVice);
    }

    [Fact]
    public void Job17_ChargerChargesTheBatteryAndItGoesBackIntoTheDrill()
    {
        Workshop();
        batteryCharger charger = Game.One<batteryCharger>();
        // From a 50 battery, powering on lights the green lamp and starts the hum. With no battery
        // inserted the insert prompt shows by 0.6 s. A click then is ignored and one at 1.1 s
        // switches the charger off.
        Game.Run("set batteryCharger.batteryValue 50");
        Game.Click("powerbutton");
        Assert.True(charger.machineOn);
        Assert.True(Game.Obj("light_green").activeSelf);
        Assert.True(Game.Printed("sound: speaker_charger_hum"));
        Game.Run("wait 0.6");
        Assert.True(Game.Obj("canvas_insertbattery").activeInHierarchy);
        Game.Run("click");
        Assert.True(charger.machineOn);
        Game.Run("wait 0.5", "click");
        Assert.False(charger.machineOn);

        Game.Click("battery");
        Game.Run("wait 1.1");
        Game.Click("trig_intake");
        Assert.Equal(Game.At("batterypos_intake"), Game.At("battery"));
        // With the battery in the intake, 1 s of charging shows a value between 51 and 99, printed
        // as the number followed by "%". 6 s more reaches 100.
        Game.Run("look powerbutton", "click", "wait 1");
        Assert.True(Game.Obj("canvas_percentage").activeInHierarchy);
        Assert.InRange(charger.batteryValue, 51, 99);
        Assert.Equal(charger.batteryValue + "%", Game.Get<TMP_Text>("text_percentage").text);
        Game.Run("wait 6");
        Assert.Equal(100, charger.batteryValue);

        // Taking the battery out switches the charger off. Placing it in the drill's intake
        // parents it to drillFrame at batterypos_drill.
        Game.Click("battery");
        Assert.False(charger.machineOn);
        Assert.True(Game.Printed("sound: speaker_intake sound_removebattery"));
        Game.Run("wait 1.1");
        Game.Click("trig_drillIntake");
        Assert.Equal(Game.Obj("drillFrame").transform, Game.Obj("battery").transform.parent);
        Assert.Equal(Game.At("batterypos_drill"), Game.At("battery"));
        Assert.True(Game.One<drillProperties>().battery_inserted);
    }

    [Fact]
    public void Job17_BatteryStaysInADrillWhoseViceIsOpen()
    {
        Workshop();
        // With the vice open, clicking the battery leaves the hands empty.
        Game.Click("knob");
        Game.Run("wait 1.1");
        Game.Click("battery");
        Assert.Equal("", Inventory.heldObject);
    }

    /// <summary>The screwdriver's round: both screws turned, 2 s each.</summary>
    static readonly string[] Screws = { "look screwdriver", "click", "wait 1.1", "look trig_screw1", "click", "wait 2.1", "look trig_screw2", "click", "wait 2.1", "key q", "wait 1.1" };

    [Fact]
    public void Job18_DrillIsServicedFromEndToEnd()
    {
        Workshop();
        // Both fluids are drained first so the bottles can refill them. Taking out both screws
        // unlocks the latch, which must be open before the caps.
        Game.Run("set drillMaintenance.oilLevel 0", "set drillMaintenance.coolantLevel 0");
        Game.Run(Screws);
        Assert.True(Drill.latchUnlocked);
        Game.Click("trig_latchhandle");
        Game.Run("wait 1.1");
        Assert.True(Drill.latchOpen);
        Game.Click("oilCap");
        Game.Click("coolantCap");
        Assert.True(Drill.oilCap_open && Drill.coolantCap_open);
        Game.Run("look oil bottle", "click", "wait 1.1", "look trig_oilintake", "click", "key q", "wait 1.1");
        Game.Run("look coolant bottle", "click", "wait 1.1", "look trig_coolantintake", "click", "key q", "wait 1.1");
        Assert.Equal(1, Drill.oilLevel);
        Assert.Equal(1, Drill.coolantLevel);

        // The key opens the casing, dropping the old bit with its sound and leaving the bit
        // unsecured. A new bit can then go in, and clicking the key closes the casing.
        Game.Run("look drillkey1", "click", "wait 1.1", "look trig_keyintake", "click", "wait 1.1");
        Assert.True(Drill.casingOpen);
        Assert.False(Game.One<drillProperties>().drillbit_secured);
        Assert.False(Drill.drillBitInside);
        Assert.True(Game.Printed("sound: speaker_drillbitdrop"));
        Game.Run("look pickup_drillbit", "click", "wait 1.1", "look trig_drillbitintake", "click");
        Assert.True(Drill.drillBitInside && Drill.newDrillBitInserted);
        Assert.True(Drill.drillbit_new.activeSelf);
        Game.Click("object_keyInDrill");
        Assert.False(Drill.casingOpen);
        Game.Run("wait 0.1");
        Assert.True(Drill.casing_closed.activeSelf);

        // Caps, latch and screws are then restored. Every check must hold, including
        // battery_charged and battery_inserted, which no step here changes, so the fresh game's
        // battery must already meet them.
        Game.Run("wait 1", "look oilCap", "click", "look coolantCap", "click", "look trig_latchhandle", "click", "wait 1.1");
        Game.Run(Screws);
        drillProperties checks = Game.One<drillProperties>();
        Assert.True(checks.bolts_secure && checks.oil_full && checks.coolant_full && checks.battery_charged && checks.battery_inserted && checks.drillbit_functioning && checks.drillbit_secured);
    }

    [Fact]
    public void Job18_FluidsRefillOnlyFromEmpty()
    {
        Workshop();
        Game.Run(Screws);
        // Pouring into a full tank plays no fluid sound. After draining, two pours must give
        // exactly one fluid sound and a level of 1, so the second pour onto the refilled tank does
        // nothing.
        Game.Run("look trig_latchhandle", "click", "wait 1.1", "look oil bottle", "click", "wait 1.1", "look trig_oilintake", "click");
        Assert.False(Game.Printed("sound: speaker_cap1_other sound_fluid1"));
        Game.Run("set drillMaintenance.oilLevel 0", "wait 0.1", "click", "wait 0.1", "click");
        Assert.Single(Game.log.FindAll(line => line == "sound: speaker_cap1_other sound_fluid1"));
        Assert.Equal(1, Drill.oilLevel);
    }

    [Fact]
    public void Job18_LatchMovesOnlyWithBothScrewsOutAndNoCapOpen()
    {
        Workshop();
        // With one screw out the latch stays shut; with both out it opens. Once the oil cap is
        // open, the latch neither closes nor plays its closing sound.
        Game.Run("look screwdriver", "click", "wait 1.1", "look trig_screw1", "click", "wait 2.1");
        Game.Click("trig_latchhandle");
        Game.Run("wait 1.1");
        Assert.False(Drill.latchOpen);
        Game.Run("look trig_screw2", "click", "wait 2.1");
        Game.Click("trig_latchhandle");
        Game.Run("wait 1.1");
        Assert.True(Drill.latchOpen);
        Game.Click("oilCap");
        Game.Click("trig_latchhandle");
        Game.Run("wait 1.1");
        Assert.True(Drill.latchOpen);
        Assert.False(Game.Printed("sound: speaker_latch sound_latchclose"));
    }
}
