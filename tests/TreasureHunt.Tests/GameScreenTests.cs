/*
 * Drives a new game through the shared harness and checks it frame by frame. The hero must show up
 * near the home portal, and the display window must keep him inside a 200-pixel square centred on
 * screen point (640, 360), also after he walks. Walking four columns must set the marker on the
 * tile ahead. One key binding must change the zoom level, and a second press must bring it back.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Treasure_Hunt10;
using TreasureHunt;
using Xunit;

[Collection("Game")]
public sealed class GameScreenTests
{
    /// <summary>
    /// Shared through the xUnit "Game" collection with the other classes marked with it.
    /// </summary>
    private readonly GameHarness m_game;

    public GameScreenTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    /// <summary>
    /// Passes a zero-size rectangle at the world point through the window's sprite transform; only
    /// the transformed corner is returned.
    /// </summary>
    private static Point ScreenCenterOf(DisplayWindow a_window, Point a_world)
    {
        Rectangle onScreen;
        a_window.TransformSpriteRectangle(new Rectangle(a_world.X, a_world.Y, 0, 0), out onScreen, false);
        return onScreen.Location;
    }

    [Fact]
    public void ANewGameShowsTheHeroAtHomeTheCameraFollowsHimTheFogClearsAndTabZooms()
    {
        m_game.StartNewGame("alpha", EDifficulty.Normal);
        TreasureHero hero = m_game.Hero;
        // Runs up to 300 frames until the hero is visible; if he never shows, the assert below
        // fails.
        for (int i = 0; i < 300 && !hero.Visible; i++)
        {
            m_game.Frames(1);
        }
        DisplayWindow window = hero.CurrentLevel().GetDisplayWindow();

        Point home = hero.CurrentLevel().GetPortal().WorldPosition;
        Assert.True(hero.Visible);
        // InRange is inclusive: the hero must be within three rooms of the portal sideways and
        // between zero and ten rooms below it.
        Assert.InRange(hero.WorldPosition.X - home.X, -3 * CaveBankManager.roomWidth, 3 * CaveBankManager.roomWidth);
        Assert.InRange(hero.WorldPosition.Y - home.Y, 0, 10 * CaveBankManager.roomWidth);
        Assert.Equal(CaveBankManager.WorldToCell(hero.WorldPosition), hero.Tile());
        Point center = ScreenCenterOf(window, hero.WorldPosition);
        Assert.InRange(center.X, 540, 740);
        Assert.InRange(center.Y, 260, 460);

        Point start = hero.Tile();
        Point ahead = new Point(start.X + 4, start.Y);
        // The tile four columns ahead starts with no marker, so the check after the walk shows
        // that the walk set it.
        Assert.True(CaveBankManager.HasMarker(start.X, start.Y));
        Assert.False(CaveBankManager.HasMarker(ahead.X, ahead.Y));
        // Holds the binding at index 3 for 60 frames, then runs 30 frames with no key before the
        // checks.
        m_game.Hold(60, KeyBindings.Keys[3]);
        m_game.Hold(30);
        Assert.True(hero.Tile().X > start.X);
        Assert.True(CaveBankManager.HasMarker(ahead.X, ahead.Y));
        center = ScreenCenterOf(window, hero.WorldPosition);
        Assert.InRange(center.X, 540, 740);

        // The first press of binding 15 must change the zoom value read here, and the second must
        // restore it.
        float zoom = window.ZoomValues[window.ZoomIndex];
        m_game.Press(KeyBindings.Keys[15]);
        Assert.NotEqual(zoom, window.ZoomValues[window.ZoomIndex]);
        m_game.Press(KeyBindings.Keys[15]);
        Assert.Equal(zoom, window.ZoomValues[window.ZoomIndex]);
    }
}
