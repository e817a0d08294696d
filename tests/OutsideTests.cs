// Jobs 30 and 31: the outside scene, its ending and the credits.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OutsideTests
{
    /// <summary>
    /// The player counts as frozen while its CharacterController is disabled, because Move does
    /// nothing then.
    /// </summary>
    static bool Frozen => !Game.Get<CharacterController>("player").enabled;

    [Fact]
    public void Job30_OutsideHoldsThePlayerForTheIntro()
    {
        Game.Start("outside");
        // The intro must hold the player at 4.5 seconds and release it, with the wind and the
        // settings, by 4.7.
        Game.Run("wait 4.5");
        Assert.True(Frozen);
        Assert.True(Game.Printed("sound: speaker_intro"));
        Assert.False(Game.One<optionsHost>().playerCanChangeSettings);
        Game.Run("wait 0.2");
        Assert.False(Frozen);
        Assert.True(Game.Get<AudioSource>("speaker_wind").isPlaying);
        Assert.True(Game.One<optionsHost>().playerCanChangeSettings);
        // One second after the release, the viewblocker's alpha must have faded to 0.9 or less.
        Game.Run("wait 1");
        Assert.InRange(Game.Get<RawImage>("viewblocker").color.a, 0, 0.9f);
    }

    [Fact]
    public void Job31_NoteStartsTheChaseAndTheCredits()
    {
        Game.Start("outside");
        Game.Run("wait 4.7", "look note", "click");
        Assert.True(Game.Obj("ui_note").activeSelf);
        Assert.False(Game.Obj("ui_crosshair").activeSelf);
        Assert.True(Game.Printed("sound: speaker_standalone sound_page"));
        Assert.True(Frozen);
        // Space is ignored 0.9 seconds after the note opens and accepted at 1.1, when the reveal
        // starts the chase.
        Game.Run("wait 0.9", "key space");
        Assert.False(Game.Printed("sound: speaker_reveal"));
        Game.Run("wait 0.2", "key space");
        Assert.True(Game.Printed("sound: speaker_reveal"));
        Assert.False(Game.Get<AudioSource>("speaker_wind").isPlaying);
        Assert.False(Frozen);
        Assert.True(Game.One<monsterController>().chasingplayer);

        Game.Run("wait 19.5");
        // Each line is "distance: " (ten characters) followed by a number, parsed with the
        // invariant culture so a dot is read as the decimal mark; the last value must be more than
        // 20 below the first, so a first reading of 50 needs a last one under 30.
        float[] distances = Game.log.Where(l => l.StartsWith("distance: ")).Select(l => float.Parse(l.Substring(10), CultureInfo.InvariantCulture)).ToArray();
        Assert.True(distances[^1] < distances[0] - 20);
        Assert.False(Frozen);
        // The credits freeze the player between 19.5 and 19.7 seconds after the reveal key.
        Game.Run("wait 0.2");
        Assert.True(Frozen);
        Assert.True(Game.Obj("ui_credits").activeSelf);
        Assert.True(Game.Obj("ui_title").activeSelf);
        Game.Run("wait 5.4");
        Assert.False(Game.Obj("ui_title").activeSelf);
        Assert.False(Game.Get<AudioSource>("speaker_credits").isPlaying);
        Game.Run("wait 1");
        Assert.True(Game.Get<AudioSource>("speaker_credits").isPlaying);
        Assert.True(Game.Obj("ui_subcredits").activeSelf);
        Game.Run("wait 39.9");
        Assert.Equal("outside", Game.Scene);
        Game.Run("wait 0.2");
        Assert.Equal("menu 2", Game.Scene);
    }

    [Fact]
    public void Job31_EscapeSkipsOnlyRunningCredits()
    {
        Game.Start("outside");
        // Escape is pressed 5 seconds into the chase, then at 25, while the credits music is still
        // silent (Job31 finds it silent at 25.1), then at 31, after it has started; only the last
        // press leaves the scene.
        Game.Run("wait 4.7", "look note", "click", "wait 1.1", "key space", "wait 5", "key escape");
        Assert.Equal("outside", Game.Scene);
        Game.Run("wait 20", "key escape");
        Assert.Equal("outside", Game.Scene);
        Game.Run("wait 6", "key escape");
        Assert.Equal("menu 2", Game.Scene);
    }
}
