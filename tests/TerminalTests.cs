// Jobs 19 to 29: the terminal, drilling, layers, alert, timer, checkpoint and ambient scripts in main.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TerminalTests
{
    /// <summary>
    /// Shortcut used throughout to reread the terminal's state after each step.
    /// </summary>
    static computerHost Computer => Game.One<computerHost>();

    /// <summary>
    /// Brings a new game to the point where the drill sits in the casing, the starting state for
    /// the terminal tests.
    /// </summary>
    static void InCasing()
    {
        Game.NewGame();
        Game.WalkIn();
        Game.Run(Game.ToCasing);
    }

    [Fact]
    public void Job19_NoDrillShowsTheBlocksThenFails()
    {
        Game.NewGame();
        Game.WalkIn();
        Game.Click("keyboard");
        Game.Run("wait 1.05");
        Assert.True(Game.Obj("ui_block1").activeSelf);
        Assert.False(Game.Obj("ui_block2").activeSelf);
        Game.Run("wait 0.3");
        Assert.True(Game.Obj("ui_block4").activeSelf);
        Assert.False(Game.Obj("ui_failed").activeSelf);
        Game.Run("wait 2.1");
        Assert.True(Game.Obj("ui_failed").activeSelf);
        Assert.False(Game.Obj("ui_block1").activeSelf);
        Game.Run("click");
        Assert.True(Game.Obj("ui_pressAnyKey").activeSelf);
        Assert.Equal("home screen", Computer.activeWindow);
    }

    [Fact]
    public void Job20_DiagnosticsPassAndKeepTheCasingLocked()
    {
        InCasing();
        Game.Click("keyboard");
        Game.Run("wait 1.05");
        Assert.True(Game.One<casingHost>().casingLocked);
        Assert.True(Game.Printed("sound: speaker_casing sound_latchlock"));
        Assert.True(Game.Obj("diagnostics 0").activeSelf);
        Assert.False(Game.Obj("diagnostics 1").activeSelf);
        Game.Run("wait 0.3");
        Assert.True(Game.Obj("diagnostics 1").activeSelf);
        Game.Run("wait 2");
        Assert.All(Computer.reports, report => Assert.Equal("OK", report.GetComponent<TMP_Text>().text));
        Assert.Equal("ALL SYSTEMS OPERATIONAL", Computer.ui_d11.text);
        Assert.Equal("press any key to start drilling", Computer.activeWindow);
        Assert.True(Game.One<casingHost>().casingLocked);
    }

    [Fact]
    public void Job20_FailedDiagnosticsUnlockTheCasing()
    {
        InCasing();
        // With coolant emptied, only the coolant line, reports[2], reads "!!" while reports[1]
        // still reads "OK". The failed check then unlocks the casing again and plays the unlock
        // sound.
        Game.Run("set drillMaintenance.coolantLevel 0");
        Game.Run(Game.Diagnose);
        Assert.Equal("!!", Computer.reports[2].GetComponent<TMP_Text>().text);
        Assert.Equal("OK", Computer.reports[1].GetComponent<TMP_Text>().text);
        Assert.Equal("DRILLING UNABLE TO START", Computer.ui_d11.text);
        Assert.Equal("press any key", Computer.activeWindow);
        Assert.False(Game.One<casingHost>().casingLocked);
        Assert.True(Game.Printed("sound: speaker_casing sound_latchunlock"));
    }

    [Fact]
    public void Job21_DrillingRunsToABreakpointThatDamagesTheDrill()
    {
        InCasing();
        Game.Run(Game.Diagnose);
        float top = Game.At("casingParent").y;
        Game.Click("keyboard");
        // The casing holds its height through 3.3 s after the click and has begun to descend by
        // 3.8 s.
        Game.Run("wait 3.3");
        Assert.Equal(top, Game.At("casingParent").y);
        Game.Run("wait 0.5");
        Assert.True(Game.At("casingParent").y < top);
        // After a further 4.5 s the first run stops with the drill-stop sound and the terminal is
        // ready to drill again. The second run hits the breakpoint: animation speed 0, battery 0,
        // reports[4] showing "!!" and the casing unlocked.
        Game.Run("wait 1", "wait 3.5");
        Assert.True(Game.Printed("sound: speaker_drillstop"));
        Assert.Equal("press any key to start drilling", Computer.activeWindow);
        Game.Run(Game.DrillOn);
        Game.Run("wait 1", "wait 3.5");
        Assert.Equal(0, Computer.anim_casing.GetFloat("speed"));
        Assert.Equal(0, Game.One<batteryCharger>().batteryValue);
        Assert.Equal("!!", Computer.reports[4].GetComponent<TMP_Text>().text);
        Assert.False(Game.One<casingHost>().casingLocked);
    }

    /// <summary>
    /// Each row names a breakpoint key and which parts it must break. "battery charge" drains the
    /// battery to 0. "drillbit" shows the broken bit with no new bit inserted. "liquid levels"
    /// empties both oil and coolant. Combined keys break their union, and "nothing" breaks none.
    /// </summary>
    [Theory]
    [InlineData("nothing", false, false, false)]
    [InlineData("battery charge", true, false, false)]
    [InlineData("drillbit", false, true, false)]
    [InlineData("liquid levels", false, false, true)]
    [InlineData("battery and drillbit", true, true, false)]
    [InlineData("everything", true, true, true)]
    public void Job21_EachBreakpointKeyBreaksItsParts(string key, bool battery, bool bit, bool fluids)
    {
        InCasing();
        Game.Run("set layer1_activator.setBreakpoint " + key);
        Game.Run(Game.Diagnose);
        Game.Run(Game.DrillOn);
        Game.Run("wait 1");
        drillMaintenance drill = Game.One<drillMaintenance>();
        Assert.Equal(battery, Game.One<batteryCharger>().batteryValue == 0);
        Assert.Equal(bit, drill.drillbit_broken.activeSelf && !drill.newDrillBitInserted);
        Assert.Equal(fluids, drill.oilLevel == 0 && drill.coolantLevel == 0);
        Game.Run("wait 3.5");
        // Only the "nothing" key lets the terminal return to the start-drilling window 4.5 s after
        // the breakpoint wait.
        Assert.Equal(key == "nothing", Computer.activeWindow == "press any key to start drilling");
    }

    [Fact]
    public void Job22_MarksInLayerOneAreBlackenedInLayerTwo()
    {
        Game.LayerOne();
        // Layer one must leave more than 20 marks, each sitting 0.05 units in front of the wall's
        // x, checked to three decimals.
        GameObject[] marks = EngineHost.objects.Where(o => o.name == "decal_spawned").ToArray();
        Assert.True(marks.Length > 20);
        float wall = Game.At("wall").x - 0.05f;
        Assert.All(marks, mark => Assert.Equal(wall, mark.transform.position.x, 3));
        Assert.False(Game.Printed("replacing"));
        // "replacing" is printed only once layer two drills. By then black decal clones exist and
        // the first original mark has been removed.
        Game.StartLayerTwo();
        Game.Run("wait 9.5");
        Game.Run(Game.DrillOn);
        Game.Run("wait 5.5");
        Assert.True(Game.Printed("replacing"));
        Assert.Contains(EngineHost.objects, o => o.name == "decal_black(Clone)");
        Assert.DoesNotContain(marks[0], EngineHost.objects);
    }

    [Fact]
    public void Job23_LayerTwoStartSetsOffTheSecurityAlert()
    {
        Game.LayerOne();
        // 0.6 s after layer one the completion screen and the layer-two breakpoints are visible.
        Game.Run("wait 0.6");
        Assert.True(Game.Obj("ui_layerOneDrilled").activeSelf);
        Assert.True(Game.Obj("breakpoints_layer2").activeSelf);
        Game.Click("powerbutton");
        Game.Click("keyboard");
        Game.Run("wait 0.1");
        Assert.Equal("confirmation", Computer.activeWindow);
        // The confirmation counter rises by one per click, from 1 to 5. Math.Min caps the expected
        // value, so the sixth click must leave it at 5.
        for (int i = 1; i <= 6; i++)
        {
            Game.Run("click", "wait 0.1");
            Assert.Equal(System.Math.Min(i, 5).ToString(), Computer.confirmationText.text);
        }
        // After the final click and 4.6 s, the player is frozen, the view is black, music is
        // stopped, the charger is off and the timer has not started.
        Game.Run("wait 4.5", "click", "wait 4.6");
        Assert.False(Game.Get<CharacterController>("player").enabled);
        Assert.Equal(1, Game.Get<RawImage>("viewblocker").color.a);
        Assert.False(Game.One<musicHost>().main.isPlaying);
        Assert.False(Game.One<batteryCharger>().machineOn);
        Assert.False(Game.One<timer>().on);
        // 2 s later the timer runs and the red lights and contrast post-processing replace the
        // normal ones, while the player is still frozen.
        Game.Run("wait 2");
        Assert.True(Game.One<timer>().on);
        Assert.True(Computer.pp_contrast.enabled && !Computer.pp_normal.enabled);
        Assert.True(Computer.light_main_red.enabled && !Computer.light_main_normal.enabled);
        Assert.True(Computer.light_drill_red.activeSelf);
        Assert.False(Game.Get<CharacterController>("player").enabled);
        // After 3 s more the player can move, the alarm and light buzz play and the view is clear.
        // stage1 music starts at volume 0, is partway up 5.5 s later, and settles near 0.6 with
        // stage3 near 0.4 after 5 s more.
        Game.Run("wait 3");
        Assert.True(Game.Get<CharacterController>("player").enabled);
        Assert.True(Computer.speaker_alarm.isPlaying && Computer.speaker_lightbuzz.isPlaying);
        Assert.True(Game.Obj("ui_security").activeSelf);
        Assert.Equal(0, Game.Get<RawImage>("viewblocker").color.a);
        Assert.True(Game.One<optionsHost>().playerCanChangeSettings);
        Assert.Equal(0, Game.One<musicHost>().stage1.volume);
        Game.Run("wait 5.5");
        Assert.InRange(Game.One<musicHost>().stage1.volume, 0.01f, 0.6f);
        Game.Run("wait 5");
        musicHost music = Game.One<musicHost>();
        Assert.InRange(music.stage1.volume, 0.6f, 0.61f);
        Assert.InRange(music.stage3.volume, 0.4f, 0.41f);
    }

    [Fact]
    public void Job24_TimerCountsWholeMinutesThenLoadsDeath()
    {
        Game.NewGame();
        // The waits put the checks at 1, 26, 63.5 and 64.5 s after the timer starts from 125. The
        // display reads "2" at the first mark, and "1" with the singular "MINUTE" at the second.
        // The scene is still main at 63.5 s and is death by 64.5 s, with "time is up" printed.
        Game.Run("set timer.timeLeft 125", "set timer.on true", "wait 1");
        Assert.Equal("2", Game.Get<TMP_Text>("valueText").text);
        Assert.NotEqual("MINUTE", Game.Get<TMP_Text>("minutesText").text);
        Game.Run("wait 25");
        Assert.Equal("1", Game.Get<TMP_Text>("valueText").text);
        Assert.Equal("MINUTE", Game.Get<TMP_Text>("minutesText").text);
        Game.Run("wait 37.5");
        Assert.Equal("main", Game.Scene);
        Game.Run("wait 1");
        Assert.True(Game.Printed("time is up"));
        Assert.Equal("death", Game.Scene);
    }

    [Fact]
    public void Job24_Job25_FinalBreakpointStopsTheTimerAndLayerTwoLeadsOutside()
    {
        // Layer two takes three drill-on cycles to reach the final breakpoint. The timer keeps
        // running until the keyboard is clicked. The scene remains main for 3.5 s, then switches
        // to outside by 5 s.
        Game.LayerOne();
        Game.StartLayerTwo();
        Game.Run("wait 9.5");
        Game.Run(Game.DrillOn);
        Game.Run("wait 5.5", "wait 3.5");
        Game.Run(Game.DrillOn);
        Game.Run("wait 1", "wait 3.5");
        Game.Run(Game.DrillOn);
        Game.Run("wait 1", "wait 3.5");
        Assert.True(Computer.finalBreakpointReached);
        Assert.True(Game.One<timer>().on);
        Game.Click("keyboard");
        Assert.False(Game.One<timer>().on);
        Game.Run("wait 3.5");
        Assert.Equal("main", Game.Scene);
        Game.Run("wait 1.5");
        Assert.True(Game.Printed("layer two finished!!!"));
        Assert.Equal("outside", Game.Scene);
    }

    [Fact]
    public void Job26_CheckpointStartsAtLayerTwoWithTheAlert()
    {
        // Space on the death screen restarts from the checkpoint. The toolbox is already opening
        // without the lid sound, the layer-one hint and breakpoints are off, and the player stands
        // at pos_checkpointspawn. Control returns at 1 s while the view is still black. The timer
        // starts by 3 s, and the alarm sounds with a clear view by 5 s.
        Game.Start("death");
        Game.Run("key space", "wait 0.1");
        Assert.Equal(true, Game.Get<Animator>("anim").parameters["toolbox opening"]);
        Assert.False(Game.Printed("sound: speaker_lid"));
        Assert.False(Computer.speaker_terminal.isPlaying);
        Assert.False(Game.Obj("trig_hint").activeSelf);
        Assert.False(Game.Obj("breakpoints_layer1").activeSelf);
        Assert.True(Game.Obj("breakpoints_layer2").activeSelf);
        Assert.Equal(Game.At("pos_checkpointspawn"), Game.At("player"));
        Assert.False(Game.Get<CharacterController>("player").enabled);
        Game.Run("wait 1");
        Assert.True(Game.Get<CharacterController>("player").enabled);
        Assert.Equal(1, Game.Get<RawImage>("viewblocker").color.a);
        Game.Run("wait 2");
        Assert.True(Game.One<timer>().on);
        Assert.True(Game.Get<CharacterController>("player").enabled);
        Game.Run("wait 2");
        Assert.True(Computer.speaker_alarm.isPlaying);
        Assert.Equal(0, Game.Get<RawImage>("viewblocker").color.a);
        Assert.True(Game.One<optionsHost>().playerCanChangeSettings);
    }

    [Fact]
    public void Job27_AmbientScriptsRun()
    {
        Game.Start("main");
        Game.Run("wait 0.05");
        // The flicker light's intensity stays within 0.6 to 1 but must differ between samples 0.2
        // s apart.
        Light light = Game.Get<Light>("flickerlight");
        float first = light.intensity;
        Assert.InRange(first, 0.6f, 1f);
        Game.Run("wait 0.2");
        Assert.NotEqual(first, light.intensity);
        Assert.InRange(light.intensity, 0.6f, 1f);

        // At 0.85 s exactly six items are lit, with items[5] the last one on and items[6] still
        // off. By 4.35 s all are off, and by 6.35 s only items[0] is lit again.
        GameObject[] items = Game.One<computerloop>().array;
        Game.Run("wait 0.8");
        Assert.Equal(6, items.Count(i => i.activeSelf));
        Assert.True(items[5].activeSelf && !items[6].activeSelf);
        Game.Run("wait 3.5");
        Assert.DoesNotContain(items, i => i.activeSelf);
        Game.Run("wait 2");
        Assert.Equal(new[] { items[0] }, items.Where(i => i.activeSelf));

        // The monologue jitters, changing position within 0.2 s while keeping x and y inside
        // ±0.05.
        Vector3 shaken = Game.Obj("monologue").transform.localPosition;
        Game.Run("wait 0.2");
        Vector3 now = Game.Obj("monologue").transform.localPosition;
        Assert.NotEqual(shaken, now);
        Assert.InRange(now.x, -0.05f, 0.05f);
        Assert.InRange(now.y, -0.05f, 0.05f);

        // Enabling fixer_drillbit must leave its mesh renderer hidden 0.05 s later.
        Game.Run("set fixer_drillbit.enabled true", "wait 0.05");
        Assert.False(Game.Get<MeshRenderer>("fixer_drillbit").enabled);
    }

    [Fact]
    public void Job28_DrillHeadSnapsToFlagsAndGoesDown()
    {
        Game.Start("main");
        Game.Run("wait 0.05");
        // The drill head starts at pos_bottomleft and snaps to pos_topright when that flag is set.
        Assert.Equal(Game.At("pos_bottomleft"), Game.At("drillhead"));
        Game.Run("set drillMovement.active_topright true", "wait 0.05");
        Assert.Equal(Game.At("pos_topright"), Game.At("drillhead"));
        // With goingToStart set, the head is 0.5 units below pos_topright after 1 s. After 5 s in
        // all it sits at pos_home's height, checked to three decimals.
        Game.Run("set drillMovement.active_topright false", "set drillMovement.goingToStart true", "wait 1");
        Assert.Equal(Game.At("pos_topright").y - 0.5f, Game.At("drillhead").y, 3);
        Game.Run("wait 4");
        Assert.Equal(Game.At("pos_home").y, Game.At("drillhead").y, 3);
    }

    [Fact]
    public void Job29_ButtonPressKnowsWhenAButtonIsInReach()
    {
        Game.NewGame();
        Game.WalkIn();
        ButtonPress press = Game.One<ButtonPress>();
        // CanPressButton is private, so the test reads it by reflection. It must be true while
        // looking at the button and false at the keyboard.
        FieldInfo canPress = typeof(ButtonPress).GetField("CanPressButton", BindingFlags.Instance | BindingFlags.NonPublic);
        Game.Run("look button");
        Assert.True((bool)canPress.GetValue(press));
        Game.Run("look keyboard");
        Assert.False((bool)canPress.GetValue(press));
    }
}
