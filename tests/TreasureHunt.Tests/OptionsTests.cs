/*
 * Changes options and key bindings through the options and controls screens, then restarts the
 * harness to check what is kept. The constructor and Dispose both delete the progression file and
 * restart, so each test begins, and ends, as if the game had never been run. Restart sets the
 * player volume to full first, so a muted volume after a restart can only come from the saved
 * options. Option labels are read by entry index: 0 for music, 2 for display mode and 3 for the
 * tutorial.
 */
using System;
using System.IO;
using System.Reflection;
using Base;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Treasure_Hunt10;
using TreasureHunt;
using Xunit;

// Main menu -> options: each change made with keys, saved in T/THProgression.dat and there again when the game
// starts anew (the start reads the file as TreasureHuntGame does: OnGetFullscreen, then ApplyOptions).
[Collection("Game")]
public sealed class OptionsTests : IDisposable
{
    /// <summary>
    /// This note is added to the display-mode label after a change and is gone from it after the
    /// next start.
    /// </summary>
    private const string RestartNote = "（必须重启游戏）";

    private readonly GameHarness m_game;

    public OptionsTests(GameHarness a_game)
    {
        m_game = a_game;
        StartWithoutSavedOptions();
    }

    public void Dispose()
    {
        StartWithoutSavedOptions();
    }

    // The very first start: no progression file yet.
    private void StartWithoutSavedOptions()
    {
        // File.Delete does nothing when the file is missing, so this also works when no file has
        // been saved yet, as long as the T folder exists.
        File.Delete(Path.Combine(Serializer.RootPath, "T", "THProgression.dat"));
        Restart();
    }

    // A new process starts at full volume, then applies the saved options.
    private void Restart()
    {
        MediaPlayer.Volume = 1f;
        m_game.Restart();
    }

    private OptionsMenuScreen OpenOptions()
    {
        m_game.ResetToMainMenu();
        // Options is the third entry of the main menu.
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        return Assert.IsType<OptionsMenuScreen>(m_game.Top);
    }

    private KeyboardControlsScreen OpenControls()
    {
        OpenOptions();
        // The second entry of the options menu opens the controls screen.
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        return Assert.IsType<KeyboardControlsScreen>(m_game.Top);
    }

    private static string Text(OptionsMenuScreen a_options, int a_entry)
    {
        // The cast throws InvalidCastException if the entry is not a MenuEntryText.
        return ((MenuEntryText)GameHarness.Entries(a_options)[a_entry]).Text;
    }

    [Fact]
    public void MusicEntryMutesAtOnceAndStaysOffAfterARestart()
    {
        OptionsMenuScreen options = OpenOptions();
        Assert.EndsWith("On", Text(options, 0));

        // Enter on entry 0 switches the music off and sets the volume to 0 at once.
        m_game.Press(Keys.Enter);

        Assert.Equal(0f, MediaPlayer.Volume);
        Assert.EndsWith("Off", Text(options, 0));
        Restart();
        Assert.Equal(VolumeStates.Off, SaveStorage.TreasureHuntData.Options.Volume);
        Assert.Equal(0f, MediaPlayer.Volume);
        Assert.EndsWith("Off", Text(OpenOptions(), 0));
    }

    [Fact]
    public void DisplayModeEntryAsksForARestartAndTheNextStartUsesIt()
    {
        OptionsMenuScreen options = OpenOptions();
        Assert.DoesNotContain(RestartNote, Text(options, 2));

        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);

        Assert.Contains(RestartNote, Text(options, 2));
        // The private OnGetFullscreen is called through reflection, as the start does, and must
        // now return true.
        MethodInfo onGetFullscreen = typeof(TreasureHuntGame).GetMethod("OnGetFullscreen", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.True((bool)onGetFullscreen.Invoke(m_game.Game, null));
        string label = Text(OpenOptions(), 2);
        Assert.Contains(ScreenMode.FullScreen.ToString(), label);
        // A freshly opened options screen shows FullScreen without the note.
        Assert.DoesNotContain(RestartNote, label);
    }

    [Fact]
    public void TutorialEntryTurnsTheTutorialAtStartOffForGood()
    {
        Assert.True(SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart);
        OpenOptions();
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);

        Assert.False(SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart);
        Restart();
        Assert.False(SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart);
        Assert.EndsWith("Off", Text(OpenOptions(), 3));
    }

    [Fact]
    public void ControlsScreenBindsAKeyAndEscapeSavesIt()
    {
        OpenControls();
        m_game.Press(Keys.C);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        m_game.Press(Keys.J);

        // After C, four Downs, Enter and J, the jump binding is J.
        Assert.Equal(Keys.J, KeyBindings.Keys[(int)TextureKey.JUMP]);
        // Two Escapes return to the options menu, and the binding must survive a restart.
        m_game.Press(Keys.Escape);
        m_game.Press(Keys.Escape);
        Assert.IsType<OptionsMenuScreen>(m_game.Top);
        Restart();
        Assert.Equal(Keys.J, KeyBindings.Keys[(int)TextureKey.JUMP]);
        // The jump icon path changes to match the new key.
        Assert.EndsWith("key_J", GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.JUMP));
    }

    [Fact]
    public void ControlsScreenRefusesArrowsAndTakenKeysAndRResets()
    {
        OpenControls();
        m_game.Press(Keys.C);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);

        // Up is refused as an arrow and W as a key already taken; J is accepted.
        m_game.Press(Keys.Up);
        Assert.Equal(Keys.Space, KeyBindings.Keys[(int)TextureKey.JUMP]);
        m_game.Press(Keys.W);
        Assert.Equal(Keys.Space, KeyBindings.Keys[(int)TextureKey.JUMP]);
        m_game.Press(Keys.J);
        Assert.Equal(Keys.J, KeyBindings.Keys[(int)TextureKey.JUMP]);

        m_game.Press(Keys.Escape);
        // After one Escape, R resets the jump binding to Space, and the controls screen stays
        // open.
        m_game.Press(Keys.R);
        Assert.Equal(Keys.Space, KeyBindings.Keys[(int)TextureKey.JUMP]);
        Assert.IsType<KeyboardControlsScreen>(m_game.Top);
    }
}
