/*
 * Sets the hero's game status straight to WIN or LOSE and steps frames so that the gameplay
 * screen's end-of-run handling takes over. It then follows the screens to the main menu.
 * HighscoreCount gives the number of stored highscores before and after a run, and RunUntil waits
 * for a screen type to reach the top. Guide.LicensePurchased is a shared static, so the
 * bought-game test resets it in finally.
 */
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Base;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using Xunit;

// The end of a run as GameplayScreen.Update has it: a WIN asks the trial prompt, a LOSE
// stores the highscore and shows the results, then the "next" screen leads to the main menu.
[Collection("Game")]
public sealed class RunEndTests
{
    private readonly GameHarness m_game;

    public RunEndTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    private static int HighscoreCount()
    {
        string path = Path.Combine(Serializer.RootPath, "Highscores.xml");
        // A missing file counts as zero, and counting the tag's occurrences avoids deserialising
        // the file.
        return File.Exists(path) ? Regex.Matches(File.ReadAllText(path), "<Highscore>").Count : 0;
    }

    private void RunUntil<T>() where T : GameScreen
    {
        for (int i = 0; i < 100 && !(m_game.Top is T); i++)
        {
            m_game.Frames(1);
        }
        // After 100 frames without the screen, this fails and reports the type that is actually on
        // top.
        Assert.IsType<T>(m_game.Top);
    }

    [Fact]
    public void AWinInTheTrialEndsTheRunWithTheResultsThenTheMainMenu()
    {
        m_game.StartNewGame("WinWorld", TreasureHunt.EDifficulty.Normal);
        int scores = HighscoreCount();
        m_game.Hero.GameStatus = EGameStatus.WIN;
        m_game.Frames(2);
        TrialPromptScreen prompt = Assert.IsType<TrialPromptScreen>(m_game.Top);
        // The trial prompt offers two entries; in the bought game it offers only one.
        Assert.Equal(2, GameHarness.Entries(prompt).Count);

        m_game.Press(Keys.Down);
        // Down then Enter picks the second entry, which ends the run.
        m_game.Press(Keys.Enter);

        RunUntil<HeroSelectScreen>();
        Assert.NotNull(m_game.Find<EndResultScreen>());
        Assert.Null(m_game.Find<TreasureHunt.GameplayScreen>());
        // An ended win stores exactly one new highscore.
        Assert.Equal(scores + 1, HighscoreCount());

        m_game.Press(Keys.Enter);
        RunUntil<MainMenuScreen>();
        Assert.NotNull(m_game.Find<MainMenuScreen2>());
    }

    [Fact]
    public void AWinInTheBoughtGameGoesOnPlaying()
    {
        try
        {
            Guide.LicensePurchased = true;
            m_game.StartNewGame("BoughtWorld", TreasureHunt.EDifficulty.Normal);
            m_game.Hero.GameStatus = EGameStatus.WIN;
            m_game.Frames(2);
            TrialPromptScreen prompt = Assert.IsType<TrialPromptScreen>(m_game.Top);
            Assert.Single(GameHarness.Entries(prompt));
            long played = Time.GetTotalPlayedTime();

            // The single entry continues the same run: the status returns to PLAYING and the
            // played-time clock runs again.
            m_game.Press(Keys.Enter);
            m_game.Frames(10);

            Assert.IsType<TreasureHunt.GameplayScreen>(m_game.Top);
            Assert.Equal(EGameStatus.PLAYING, m_game.Hero.GameStatus);
            Assert.True(Time.GetTotalPlayedTime() > played);
        }
        finally
        {
            Guide.LicensePurchased = false;
        }
    }

    [Fact]
    public void ALossGoesStraightToTheResultsAndBackLeadsToTheMainMenu()
    {
        m_game.StartNewGame("LoseWorld", TreasureHunt.EDifficulty.Hardcore);
        // A loss shows no prompt; the results follow on their own.
        m_game.Hero.GameStatus = EGameStatus.LOSE;

        RunUntil<HeroSelectScreen>();
        Assert.NotNull(m_game.Find<EndResultScreen>());

        // Escape on the hero selection leads to the main menu just as Enter does in the win case.
        m_game.Press(Keys.Escape);
        RunUntil<MainMenuScreen>();
    }
}
