using Base;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public sealed class StartTests
{
    private readonly GameHarness m_game;

    public StartTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    [Fact]
    public void EscapeOnTheMainMenuAsksBeforeQuitting()
    {
        m_game.ResetToMainMenu();
        Assert.IsType<MainMenuScreen>(m_game.Top);
        Assert.NotNull(m_game.Find<MainMenuScreen2>());

        m_game.Press(Keys.Escape);

        Assert.IsType<MessageMenuScreen>(m_game.Top);
    }
}

