// Jobs 1 to 5: menu, menu 2, blinking text, intro, death.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Job01_MenuStartsTheGameAfterItsFadeIn()
    {
        Game.Start("menu");
        // At 2.9 seconds the menu's fade-in is still running, so this key must not start the game.
        Game.Run("wait 2.9", "key space");
        Assert.False(Game.Printed("sound: speaker_startgame"));
        Game.Run("wait 0.2");
        // PlayerPrefs reads 0 for a key never set, so these values show the menu has written its
        // defaults by 3.1 seconds.
        Assert.Equal(200, PlayerPrefs.GetFloat("mouse speed"));
        Assert.Equal(1, PlayerPrefs.GetFloat("volume"));
        Assert.Equal(90, PlayerPrefs.GetFloat("fov"));
        Game.Run("key space");
        Assert.True(Game.Printed("sound: speaker_startgame"));
        Assert.False(Game.Get<AudioSource>("speaker_music").isPlaying);
        // The intro must load between 3.9 and 4.1 seconds after the key: the scene is still menu
        // after 3.9 and intro after 0.2 more.
        Game.Run("wait 3.9");
        Assert.Equal("menu", Game.Scene);
        Game.Run("wait 0.2");
        Assert.Equal("intro", Game.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("from checkpoint"));
        Assert.Equal(1, PlayerPrefs.GetInt("show drop hint"));
    }

    [Fact]
    public void Job02_MenuTwoQuitsAfterThreeSeconds()
    {
        Game.Start("menu 2");
        // The key is ignored at 2.9 seconds and makes the game quit at 3.1.
        Game.Run("wait 2.9", "key space");
        Assert.False(EngineHost.quit);
        Game.Run("wait 0.2", "key space");
        Assert.True(EngineHost.quit);
    }

    [Fact]
    public void Job03_TextBlinksEveryDelay()
    {
        Game.Start("menu");
        GameObject text = Game.Obj("textToBlink");
        // The text is sampled at 0.1, 0.6 and 1.1 seconds, half a second apart, and must be
        // hidden, shown and hidden again.
        Game.Run("wait 0.1");
        Assert.False(text.activeSelf);
        Game.Run("wait 0.5");
        Assert.True(text.activeSelf);
        Game.Run("wait 0.5");
        Assert.False(text.activeSelf);
    }

    [Fact]
    public void Job04_IntroStepsThroughItsEntriesThenLoadsMain()
    {
        Game.Start("intro");
        introMonologue intro = Game.One<introMonologue>();
        // The first entry must appear between 2.9 and 3.1 seconds, and its sound must play at a
        // pitch between range1 and range2.
        Game.Run("wait 2.9");
        Assert.False(intro.entries[0].activeSelf);
        Game.Run("wait 0.2");
        Assert.True(intro.entries[0].activeSelf);
        Assert.True(Game.Printed("sound: speaker_entry sound_entry"));
        Assert.InRange(intro.speaker_entry.pitch, intro.range1, intro.range2);
        // Each key moves on by one entry, so after twelve keys entry 12 must be the only one
        // showing.
        Game.Run(Enumerable.Repeat("key space", 12).ToArray());
        Assert.Equal(new[] { intro.entries[12] }, intro.entries.Where(e => e.activeSelf));
        // The thirteenth key plays the closing sound and stops the ambience, and main loads
        // between 2.9 and 3.1 seconds later.
        Game.Run("key space");
        Assert.True(Game.Printed("sound: speaker_entry sound_entry1"));
        Assert.False(intro.speaker_ambience.isPlaying);
        Game.Run("wait 2.9");
        Assert.Equal("intro", Game.Scene);
        Game.Run("wait 0.2");
        Assert.Equal("main", Game.Scene);
    }

    [Fact]
    public void Job05_DeathReturnsToMainFromTheCheckpoint()
    {
        Game.Start("death");
        Game.Run("key space");
        Assert.Equal(1, PlayerPrefs.GetInt("from checkpoint"));
        Assert.Equal("main", Game.Scene);
        Game.Run("wait 0.1");
        // Assert.Equal goes through Vector3.Equals and its approximate ==, so the two positions
        // pass when they are within 1e-5 of each other.
        Assert.Equal(Game.At("pos_checkpointspawn"), Game.At("player"));
    }
}
