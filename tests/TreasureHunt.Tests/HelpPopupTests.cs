using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using Xunit;

// Help and tutorial popups: the help mate's first tip, the tips that wait for the hero to
// land, and the key that closed a popup not reaching the game.
[Collection("Game")]
public sealed class HelpPopupTests
{
    private readonly GameHarness m_game;

    public HelpPopupTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    private static T Pooled<T>(MemoryPool a_pool)
    {
        // A private field read by name. Null pools are skipped, and Single throws unless exactly
        // one pooled object is of type T.
        MemoryPoolStruct[][] pools = (MemoryPoolStruct[][])typeof(MemoryPool).GetField("m_objectArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_pool);
        return pools.Where(p => p != null).SelectMany(p => p).Select(s => s.CurrentPooled).OfType<T>().Single();
    }

    // The hero put down at a place of the home, as if walked there.
    private void PutHero(int a_x, int a_y)
    {
        m_game.Hero.Parent = null;
        m_game.Hero.LocalPosition = new Vector2(a_x, a_y);
    }

    // The keys of this frame and of the last one handed to a screen, with no frame run after it.
    private void Hand(GameScreen a_screen, Keys[] a_last, Keys[] a_current)
    {
        // Unlike Press, this runs no frame afterwards, and the last state is given. That lets a
        // test hand over a key release (down last frame, up now) or two screens the same frame's
        // keys.
        InputState input = m_game.Screens.CreateInputState();
        for (int i = 0; i < InputState.MaxInputs; i++)
        {
            input.LastKeyboardStates[i] = new KeyboardState(a_last);
            input.CurrentKeyboardStates[i] = new KeyboardState(a_current);
        }
        a_screen.HandleInput(input);
    }

    [Fact]
    public void TheHelpMateShowsTheFirstTipAndTheKeyThatClosesItIsSwallowed()
    {
        TreasureHunt.GameplayScreen game = m_game.StartNewGame("HelpWorld", TreasureHunt.EDifficulty.Normal);
        m_game.Frames(20);
        HelpMate2 mate = Pooled<HelpMate2>(m_game.Level.GetResourcePool());
        // 10 px right of the mate and 10 px above the hero's ground, so he drops onto the floor by
        // the mate.
        PutHero(mate.WorldPosition.X + 10, m_game.Hero.WorldPosition.Y - 10);
        m_game.Frames(10);

        m_game.Press(Keys.Q);

        HelpScreen help = Assert.IsType<HelpScreen>(m_game.Top);
        Assert.Equal(TreasureHunt.EHelpMode.Tuto_0_Jump, help.GetMode());
        Assert.Equal(TreasureHunt.EHelpMode.Tuto_1_PreShop, m_game.Hero.HelpMode());
        m_game.Press(Keys.Q);
        Assert.Equal(1, help.GetPageIndex());

        // Q closes the help, and the same press is then handed to the game screen. No new help may
        // open from it.
        Hand(help, new Keys[0], new[] { Keys.Q });
        Assert.True(help.IsExiting);
        Hand(game, new Keys[0], new[] { Keys.Q });
        m_game.Frames(10);
        Assert.IsType<TreasureHunt.GameplayScreen>(m_game.Top);

        // Q is released first, so the next Press is a new press and opens the help again.
        Hand(game, new[] { Keys.Q }, new Keys[0]);
        m_game.Press(Keys.Q);
        Assert.IsType<HelpScreen>(m_game.Top);
    }

    [Fact]
    public void ATipWaitsForTheLandingAndOnceClosedForGoodIsNotShownAgain()
    {
        m_game.StartNewGame("LandingWorld", TreasureHunt.EDifficulty.Normal);
        m_game.Frames(20);
        Point ground = m_game.Hero.WorldPosition;
        // A static field: it stays set for later tests until the game consumes it.
        TreasureHunt.GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.Gem;
        m_game.Frames(5);
        Assert.Null(m_game.Find<HelpScreen>());

        // The hero is put 100 px above the ground. Each frame until the help shows, he must still
        // be above it, so the help waits for the landing.
        PutHero(ground.X, ground.Y - 100);
        for (int i = 0; i < 60 && m_game.Find<HelpScreen>() == null; i++)
        {
            Assert.True(m_game.Hero.WorldPosition.Y < ground.Y);
            m_game.Frames(1);
        }

        HelpScreen help = Assert.IsType<HelpScreen>(m_game.Top);
        Assert.Equal(TreasureHunt.EHelpMode.Gem, help.GetMode());
        Assert.Equal(ground.Y, m_game.Hero.WorldPosition.Y);

        // A tip can't be closed in its first moments; then its one entry closes it for good.
        m_game.Press(Keys.Q);
        Assert.False(help.IsExiting);
        // 50 frames, about 1.7 s at 30 fps, past the time the tip cannot be closed.
        m_game.Frames(50);
        m_game.Press(Keys.Q);
        Assert.True(help.IsExiting);
        Assert.Equal(TutorialStatus.Never, m_game.Hero.TutorialStates()[(int)TreasureHunt.EHelpMode.Gem]);

        // The same request again. Once closed for good, it shows nothing.
        TreasureHunt.GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.Gem;
        PutHero(ground.X, ground.Y - 100);
        m_game.Frames(30);
        Assert.Null(m_game.Find<HelpScreen>());
    }
}
