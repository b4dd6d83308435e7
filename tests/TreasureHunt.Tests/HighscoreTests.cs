/*
 * Plays two games to their ending on one difficulty with different death counts. It then walks the
 * menus from the main menu to that difficulty's score list and collects every text of its control
 * tree in order. Lower deaths must be listed first. Each name must have its death count two texts
 * before it, and four texts before it a number that is smaller for the earlier entry. The next
 * difficulty must show a fixed message, and three Escape presses must return to the main menu.
 */
using System.Collections.Generic;
using System.Reflection;
using Base;
using Controls;
using Microsoft.Xna.Framework.Input;
using Treasure_Hunt10;
using Xunit;

[Collection("Game")]
public sealed class HighscoreTests
{
    private readonly GameHarness m_game;

    public HighscoreTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    [Fact]
    public void ScoresSubmittedAtTheEndingAreListedForTheirDifficulty()
    {
        SubmitEndingScore("Alpha", TreasureHunt.EDifficulty.Hardcore, 3);
        SubmitEndingScore("Beta", TreasureHunt.EDifficulty.Hardcore, 1);
        m_game.ResetToMainMenu();

        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        Assert.IsType<WorldSelectScreen>(m_game.Top);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        Assert.IsType<DifficultyMenuScreen>(m_game.Top);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);

        List<string> texts = Texts(Assert.IsType<DifficultyBackgroundScreen>(m_game.Top).RootControl);
        int beta = texts.IndexOf("Beta");
        int alpha = texts.IndexOf("Alpha");
        // Beta (1 death) must come before Alpha (3 deaths); the joined texts become the failure
        // message.
        Assert.True(beta >= 0 && alpha > beta, string.Join("|", texts));
        Assert.Equal("1", texts[beta - 2]);
        Assert.Equal("3", texts[alpha - 2]);
        Assert.True(int.Parse(texts[beta - 4]) < int.Parse(texts[alpha - 4]));

        m_game.Press(Keys.Escape);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        // After Escape and one Down, the next difficulty's list must contain this exact text.
        Assert.Contains("没有可用的分数。", Texts(Assert.IsType<DifficultyBackgroundScreen>(m_game.Top).RootControl));

        m_game.Press(Keys.Escape);
        m_game.Press(Keys.Escape);
        m_game.Press(Keys.Escape);
        Assert.IsType<MainMenuScreen>(m_game.Top);
    }

    /// <summary>
    /// Starts a game, sets the death count, pushes an EndStoryScreen straight onto the screen stack
    /// and runs two frames; the test counts on this to record the score for the world and
    /// difficulty.
    /// </summary>
    private void SubmitEndingScore(string a_world, TreasureHunt.EDifficulty a_difficulty, int a_deaths)
    {
        m_game.StartNewGame(a_world, a_difficulty);
        TreasureHero hero = m_game.Hero;
        hero.SetDeathCount(a_deaths);
        m_game.Screens.AddScreen(new EndStoryScreen(new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2), hero), null);
        m_game.Frames(2);
    }

    /// <summary>
    /// Depth first: a node's own text comes before its children's texts, in the order of the
    /// private m_children list read by reflection. The offsets of -2 and -4 in the test depend on
    /// this order.
    /// </summary>
    private static List<string> Texts(Control a_control)
    {
        List<string> texts = new List<string>();
        TextControl text = a_control as TextControl;
        if (text != null)
        {
            texts.Add(text.Text);
        }
        foreach (Control child in (List<Control>)typeof(Control).GetField("m_children", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_control))
        {
            texts.AddRange(Texts(child));
        }
        return texts;
    }
}
