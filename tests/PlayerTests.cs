// Jobs 6 to 12: the player in main.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// The waits add up to marks of 0.5, 1.1, 3.1 and 4.1 seconds into the new game. At 0.5 s the
    /// player is still frozen, the view is fully blocked and the door sound has not played. The
    /// door sound comes by 1.1 s while the player stays frozen. At 3.1 s control and the main music
    /// start. By 4.1 s the blocker has begun to fade below 0.9 alpha.
    /// </summary>
    [Fact]
    public void Job06_FreshStartFreezesTheBlockedViewThenReleasesIt()
    {
        Game.NewGame();
        Game.Run("wait 0.5");
        Assert.False(Game.Get<CharacterController>("player").enabled);
        Assert.Equal(1, Game.Get<RawImage>("viewblocker").color.a);
        Assert.False(Game.Printed("sound: speaker_door"));
        Game.Run("wait 0.6");
        Assert.True(Game.Printed("sound: speaker_door"));
        Assert.False(Game.Get<CharacterController>("player").enabled);
        Game.Run("wait 2");
        Assert.True(Game.Get<CharacterController>("player").enabled);
        Assert.True(Game.One<musicHost>().main.isPlaying);
        Game.Run("wait 1");
        Assert.InRange(Game.Get<RawImage>("viewblocker").color.a, 0, 0.9f);
    }

    [Fact]
    public void Job07_LookTurnsAndWalkMovesOnlyAFreePlayer()
    {
        Game.NewGame();
        // The player's position and the camera are captured once and reread after each step, so
        // each assertion sees the live transforms.
        Transform player = Game.Obj("player").transform, camera = Game.Obj("Main Camera").transform;
        // Before the 3 s freeze ends, looking and walking must leave the player at (0, 1, 0)
        // facing forward, with no footstep sound.
        Game.Run("look keyboard", "walk 0.5");
        Assert.Equal(new Vector3(0, 1, 0), player.position);
        Assert.Equal(Vector3.forward, camera.forward);
        Assert.False(Game.Printed("sound: speaker_footstep"));

        Game.Run("wait 3", "look latch1");
        // The camera must point at latch1's position to within 0.001 units.
        Assert.True(Vector3.Distance(camera.forward, (Game.At("latch1") - camera.position).normalized) < 0.001f);
        Vector3 start = player.position, facing = player.forward;
        Game.Run("walk 0.5");
        // The walk 0.5 step is expected to move the player exactly one unit along the facing
        // captured before the walk.
        Assert.True(Vector3.Distance(start + facing * 1f, player.position) < 0.001f);
        Assert.True(Game.Get<AudioSource>("speaker_footstep").isPlaying);
        // The footstep source plays while walking and must be silent 0.1 s after the walk ends.
        Game.Run("wait 0.1");
        Assert.False(Game.Get<AudioSource>("speaker_footstep").isPlaying);
    }

    [Fact]
    public void Job08_SettingsPauseApplyAndSaveOnlyWhereAllowed()
    {
        Game.NewGame();
        GameObject panel = Game.Obj("settingsParent");
        globalVariables gl = Game.One<globalVariables>();
        // Escape at the 3 s mark leaves the panel shut. The walk and space steps then raise and
        // dismiss the drop hint from Job12, after which settings can be opened; sensitivity is
        // still at its starting 200.
        Game.Run("wait 3", "key escape");
        Assert.False(panel.activeSelf);
        Game.Run("walk 1", "key space");
        Assert.Equal(200, Game.One<MouseLook>().mouseSensitivity);

        // Opening the panel pauses time and audio, frees the cursor and sets interaction distance
        // to 0. The slider values apply after a 0.1 s wait.
        Game.Run("key escape");
        Assert.True(panel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(0, gl.interactionDistance);
        Game.Run("set slider_mouse.value 150", "set slider_fov.value 70", "set slider_volume.value 0.5", "wait 0.1");
        Assert.Equal(150, Game.One<MouseLook>().mouseSensitivity);
        Assert.Equal(70, Game.Get<Camera>("Main Camera").fieldOfView);
        Assert.Equal(0.5f, AudioListener.volume);

        // Closing the panel undoes each pause, restores interaction distance 3 and stores the
        // three slider values under the "mouse speed", "fov" and "volume" keys.
        Game.Run("key escape");
        Assert.False(panel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(3, gl.interactionDistance);
        Assert.Equal(150, PlayerPrefs.GetFloat("mouse speed"));
        Assert.Equal(70, PlayerPrefs.GetFloat("fov"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("volume"));
    }

    [Fact]
    public void Job09_ScrollWheelChangesSensitivityByFive()
    {
        Game.NewGame();
        Game.WalkIn();
        // From the starting 200, one notch up gives 205. After 0.1 s one notch down gives 195, so
        // each notch is worth 5.
        Game.Run("scroll 1");
        Assert.Equal(205, Game.One<MouseLook>().mouseSensitivity);
        Game.Run("wait 0.1", "scroll -1");
        Assert.Equal(195, Game.One<MouseLook>().mouseSensitivity);
    }

    [Fact]
    public void Job10_FlashlightTogglesWithItsLockout()
    {
        Game.NewGame();
        GameObject light = Game.Obj("flashlightObject");
        Game.Run("key f");
        Assert.True(light.activeSelf);
        Assert.True(Game.Printed("sound: speaker_flashlight sound_flashlightOn"));
        // A second F at 0.5 s is ignored, while one at 1.1 s switches the light off, so the
        // lockout ends somewhere between those two marks.
        Game.Run("wait 0.5", "key f");
        Assert.True(light.activeSelf);
        Game.Run("wait 0.6", "key f");
        Assert.False(light.activeSelf);
        Assert.True(Game.Printed("sound: speaker_flashlight sound_flashlightOff"));
    }

    [Fact]
    public void Job11_CrosshairShowsOnceAndBrightensOverInteractables()
    {
        Game.NewGame();
        Assert.False(Game.Obj("crosshair").activeSelf);
        Game.WalkIn();
        Assert.True(Game.Obj("crosshair").activeSelf);
        Assert.False(Game.Obj("crosshairEnabler").activeSelf);
        crosshair sight = Game.One<crosshair>();
        // Over the keyboard the crosshair colour alpha is 255 and the panel alpha is 1; over the
        // button it drops to 110.
        Game.Run("look keyboard", "wait 0.1");
        Assert.Equal(255, sight.crosshairColor.a);
        Assert.Equal(1, sight.crosshairPanel.color.a);
        Game.Run("look button", "wait 0.1");
        Assert.Equal(110, sight.crosshairColor.a);
    }

    [Fact]
    public void Job12_DropHintStopsTimeUntilSpaceAndShowsOnce()
    {
        Game.NewGame();
        // Walking right after the 3 s freeze raises the drop hint. Time then stops and settings
        // are locked until space is pressed. Afterwards the "show drop hint" pref is 0 and
        // trig_hint is inactive, so the hint does not appear again.
        Game.Run("wait 3", "walk 1");
        Assert.True(Game.Obj("hintParent").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Game.One<optionsHost>().playerCanChangeSettings);
        Game.Run("key space");
        Assert.False(Game.Obj("hintParent").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.One<optionsHost>().playerCanChangeSettings);
        Assert.Equal(0, PlayerPrefs.GetInt("show drop hint"));
        Assert.False(Game.Obj("trig_hint").activeSelf);
    }
}
