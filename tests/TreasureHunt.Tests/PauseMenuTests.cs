/*
 * Drives the shared game harness through the pause menu with key presses and frame steps, then
 * checks the top screen, the media player state, the played-time clock and the saved options. Each
 * test starts a game with its own seed and opens the menu with Escape or a hand-built input state.
 * Entries are walked with Down, Up and Enter, so their order is part of what is checked. Up from
 * the first entry lands on quit, and a reopened menu starts again at the first entry.
 */
using System.Reflection;
using Base;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using TreasureHunt;
using Treasure_Hunt10;
using Xunit;

// The pause menu of the game screen: Escape or a lost pad opens it over the game; its
// entries are resume, music, hints, controls list and quit.
[Collection("Game")]
public sealed class PauseMenuTests
{
    private readonly GameHarness m_game;

    /// <summary>
    /// xUnit hands every class of the "Game" collection the same harness and runs those classes one
    /// at a time, so options, music and saves left by one test are what the next one sees.
    /// </summary>
    public PauseMenuTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    [Fact]
    public void EscapeStopsTimeAndMusicUntilResumeIsChosen()
    {
        m_game.StartNewGame("PauseWorld", TreasureHunt.EDifficulty.Normal);
        // The game starts its (short placeholder) tracks one after the other.
        for (int i = 0; i < 100 && MediaPlayer.State != MediaState.Playing; i++)
        {
            m_game.Frames(1);
        }
        // If no track starts within 100 frames, the failure shows here and not as a wrong pause
        // state later.
        Assert.Equal(MediaState.Playing, MediaPlayer.State);

        m_game.Press(Keys.Escape);

        Assert.IsType<PauseMenuScreen>(m_game.Top);
        Assert.Equal(MediaState.Paused, MediaPlayer.State);
        long played = Time.GetTotalPlayedTime();
        m_game.Frames(10);
        // Ten frames run while paused, so an unchanged total shows the clock is stopped, not just
        // slow.
        Assert.Equal(played, Time.GetTotalPlayedTime());

        m_game.Press(Keys.Enter);

        Assert.IsType<TreasureHunt.GameplayScreen>(m_game.Top);
        // Resuming must lift the pause; this check accepts a stopped player as well as a playing
        // one.
        Assert.NotEqual(MediaState.Paused, MediaPlayer.State);
        m_game.Frames(5);
        Assert.True(Time.GetTotalPlayedTime() > played);
    }

    [Fact]
    public void APadPulledOutPausesTheGame()
    {
        m_game.StartNewGame("PadWorld", TreasureHunt.EDifficulty.Normal);
        InputState input = m_game.Screens.CreateInputState();
        // Only the was-connected flag of pad 0 is set, so the input reads as a pad present on the
        // last frame and absent now.
        input.GamePadWasConnected[0] = true;

        // The input goes straight to the top screen's HandleInput, so no frame runs between it and
        // the check.
        m_game.Top.HandleInput(input);

        Assert.IsType<PauseMenuScreen>(m_game.Top);
    }

    [Fact]
    public void MusicHintsAndControlsEntries()
    {
        m_game.StartNewGame("EntriesWorld", TreasureHunt.EDifficulty.Normal);
        m_game.Press(Keys.Escape);
        PauseMenuScreen pause = Assert.IsType<PauseMenuScreen>(m_game.Top);

        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        Assert.Equal(VolumeStates.Off, MusicMenuEntry.GetVolumeState());
        // The toggle is written into the profile options as well as the entry's own state.
        Assert.Equal(VolumeStates.Off, SaveStorage.TreasureHuntData.Options.Volume);
        // The cursor stays on the music entry, so a second Enter switches the volume back on.
        m_game.Press(Keys.Enter);
        Assert.Equal(VolumeStates.On, MusicMenuEntry.GetVolumeState());

        // Hints off: the tips become "never", and a tip the game asks for is not shown.
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        // Entry index 2 is the hints entry; its label is the fixed prefix followed by the
        // not-displayed text.
        Assert.Equal("提示" + HintToggleEntry.NotDisplayedText, ((MenuEntryText)GameHarness.Entries(pause)[2]).Text);
        Assert.Equal(TutorialStatus.Never, m_game.Hero.TutorialStates()[(int)TreasureHunt.EHelpMode.Garden]);
        m_game.Press(Keys.Escape);
        // Setting this static field is how the gameplay screen is asked for the garden tip; three
        // frames give it time to push a HelpScreen if it would.
        TreasureHunt.GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.Garden;
        m_game.Frames(3);
        Assert.Null(m_game.Find<HelpScreen>());

        // Hints on again: the same tip shows.
        m_game.Press(Keys.Escape);
        // The reopened menu starts at the first entry, so two Downs are needed to reach hints
        // again.
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        Assert.Equal(TutorialStatus.On, m_game.Hero.TutorialStates()[(int)TreasureHunt.EHelpMode.Garden]);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        // The fourth entry opens the controls list over the pause menu, and Escape closes only
        // that list.
        Assert.IsType<KeyboardControlsScreen>(m_game.Top);
        m_game.Press(Keys.Escape);
        Assert.IsType<PauseMenuScreen>(m_game.Top);
        m_game.Press(Keys.Escape);
        TreasureHunt.GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.Garden;
        m_game.Frames(3);
        Assert.Equal(TreasureHunt.EHelpMode.Garden, Assert.IsType<HelpScreen>(m_game.Top).GetMode());
    }

    [Fact]
    public void QuitAsksFirstThenGoesBackToTheMainMenu()
    {
        m_game.StartNewGame("QuitWorld", TreasureHunt.EDifficulty.Normal);
        m_game.Press(Keys.Escape);
        // Up from the first entry wraps to the last one, quit.
        m_game.Press(Keys.Up);
        m_game.Press(Keys.Enter);
        Assert.IsType<MessageMenuScreen>(m_game.Top);

        // Escape refuses the question and leaves the pause menu in place, with the cursor still on
        // quit.
        m_game.Press(Keys.Escape);
        Assert.IsType<PauseMenuScreen>(m_game.Top);

        m_game.Press(Keys.Enter);
        // The first Enter asks again, and the second accepts the question's preselected answer.
        m_game.Press(Keys.Enter);
        for (int i = 0; i < 100 && !(m_game.Top is MainMenuScreen); i++)
        {
            m_game.Frames(1);
        }

        Assert.IsType<MainMenuScreen>(m_game.Top);
        // Find searches the whole screen stack, so the second main menu screen sits under the
        // first one.
        Assert.NotNull(m_game.Find<MainMenuScreen2>());
        Assert.Null(m_game.Find<TreasureHunt.GameplayScreen>());
    }
}
