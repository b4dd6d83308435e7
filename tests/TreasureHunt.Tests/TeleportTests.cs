/*
 * Exercises the teleport map screen, the home and world portal pair, and the map image export on
 * worlds made from the seed "alpha". CellOf turns a world position into a grid cell through
 * CaveBankManager.WorldToCell, and IsQuiet checks a box of cells around one cell. The portal test
 * uses both to choose a target, steers the map view to it and then follows the hero through the
 * portals. Positions are compared as cells, not pixels, because the hero and the portals come to
 * rest somewhere inside a cell.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Treasure_Hunt10;
using TreasureHunt;
using Xunit;
using Color = Microsoft.Xna.Framework.Color;
using Point = Microsoft.Xna.Framework.Point;

[Collection("Game")]
public sealed class TeleportTests
{
    private readonly GameHarness m_game;

    public TeleportTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    private static Point CellOf(Vector2 a_position)
    {
        // The float coordinates are cut to whole numbers before the cell lookup.
        return CaveBankManager.WorldToCell(new Point((int)a_position.X, (int)a_position.Y));
    }

    // no monster or trap starts within a screen of the cell
    private static bool IsQuiet(Point a_cell)
    {
        // The box spans 12 columns and 8 rows on each side, 25 by 17 cells, so the cell must lie
        // at least that far inside the grid.
        for (int i = a_cell.X - 12; i <= a_cell.X + 12; i++)
        {
            for (int j = a_cell.Y - 8; j <= a_cell.Y + 8; j++)
            {
                // A single cell whose monster code is not 16, or whose trap code is not 58, makes
                // the spot not quiet.
                if (SaveStorage.World.cells[i][j].GetMonsterCode() != 16 || SaveStorage.World.cells[i][j].GetTrapCode() != 58)
                {
                    return false;
                }
            }
        }
        return true;
    }

    [Fact]
    public void TheMapKeyShowsWhatWasExploredAndEscapeGoesBack()
    {
        m_game.StartNewGame("alpha", EDifficulty.Normal);
        m_game.Frames(30);
        TreasureHero hero = m_game.Hero;

        // Binding 6 opens the map from gameplay.
        m_game.Press(KeyBindings.Keys[6]);

        TeleportMapScreen map = Assert.IsType<TeleportMapScreen>(m_game.Top);
        // The map's private texture is read through reflection; pixel y * width + x is taken as
        // cell (x, y), one pixel per cell.
        Texture2D texture = (Texture2D)typeof(TeleportMapScreen).GetField("mapTexture", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);
        Color[] pixels = new Color[texture.Width * texture.Height];
        texture.GetData(pixels);
        Color unexplored = new Color(14, 15, 17);
        Point seen = hero.Tile();
        // The world portal's cell has not been explored at the start, so its pixel keeps the
        // unexplored colour.
        Point unseen = CellOf(hero.CurrentLevel().GetPortal().GetLinkedPortal().LocalPosition);
        Assert.NotEqual(unexplored, pixels[seen.Y * texture.Width + seen.X]);
        Assert.Equal(unexplored, pixels[unseen.Y * texture.Width + unseen.X]);

        m_game.Press();
        m_game.Press(Keys.Escape);
        Assert.IsType<GameplayScreen>(m_game.Top);
    }

    [Fact]
    public void AtTheHomePortalTheWorldPortalIsMovedToAChosenSpotAndTheHeroGoesThroughAndBack()
    {
        // The tutorial is turned off for this start only and turned back on at once, because the
        // option is shared profile state.
        SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart = false;
        m_game.StartNewGame("alpha", EDifficulty.Normal);
        SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart = true;
        TreasureHero hero = m_game.Hero;
        TeleportPortal home = hero.CurrentLevel().GetPortal();
        TeleportPortal world = home.GetLinkedPortal();
        // back home as the world portal brings him: in front of the home portal, which shows its menu
        hero.MoveIntoPortal(home, false, false);
        m_game.Frames(60);

        // At the home portal, binding 5 opens the map to place the world portal.
        m_game.Press(KeyBindings.Keys[5]);
        TeleportMapScreen map = Assert.IsType<TeleportMapScreen>(m_game.Top);
        Point from = CellOf(world.LocalPosition);
        Point target = Point.Zero;
        // Keeps the candidate nearest to the portal's current cell among cells with object code 1,
        // a marker and a quiet box; Point.Zero stands for no candidate yet.
        for (int i = 0; i < SaveStorage.World.width; i++)
        {
            for (int j = 0; j < SaveStorage.World.height; j++)
            {
                Point spot = new Point(i, j);
                if (SaveStorage.World.cells[i][j].GetObjectCode() == 1 && CaveBankManager.HasMarker(i, j) && spot != from && IsQuiet(spot)
                    && (target == Point.Zero || Vector2.Distance(spot.ToVector2(), from.ToVector2()) < Vector2.Distance(target.ToVector2(), from.ToVector2())))
                {
                    target = spot;
                }
            }
        }
        Assert.NotEqual(Point.Zero, target);
        // Each step holds at most one key per axis for one frame, chosen by the sign of the
        // remaining offset beyond half a cell; for example an offset of (1.7, -0.2) holds only
        // Keys[3].
        for (int f = 0; f < 2000 && Vector2.Distance(map.GetViewCenter(), target.ToVector2()) > 1f; f++)
        {
            Vector2 delta = target.ToVector2() - map.GetViewCenter();
            m_game.Hold(1, delta.X < -0.5f ? KeyBindings.Keys[2] : (delta.X > 0.5f ? KeyBindings.Keys[3] : Keys.None),
                delta.Y < -0.5f ? KeyBindings.Keys[0] : (delta.Y > 0.5f ? KeyBindings.Keys[1] : Keys.None));
        }
        // Pressing binding 5 again confirms the spot, and the world portal moves to the target
        // cell.
        m_game.Press(KeyBindings.Keys[5]);

        Assert.IsType<GameplayScreen>(m_game.Top);
        Assert.Equal(target, CellOf(world.LocalPosition));
        // The hero stays hidden during the transfer, so the loop waits up to 300 frames for him to
        // reappear.
        for (int f = 0; f < 300 && !hero.Visible; f++)
        {
            m_game.Frames(1);
        }
        Assert.True(hero.Visible);
        Assert.Equal(target, CaveBankManager.WorldToCell(hero.WorldPosition));

        // Binding 5 at the world portal sends the hero home, while the world portal stays at the
        // chosen cell.
        m_game.Press(KeyBindings.Keys[5]);
        for (int f = 0; f < 300 && !hero.Visible; f++)
        {
            m_game.Frames(1);
        }
        Assert.Equal(CellOf(home.LocalPosition), CaveBankManager.WorldToCell(hero.WorldPosition));
        Assert.Equal(target, CellOf(world.LocalPosition));
    }

    [Fact]
    public void SaveMapImageWritesTheLoadedWorldsBlocksInTheirColours()
    {
        m_game.StartNewGame("alpha", EDifficulty.Normal);
        // The relative file name is resolved next to the game assembly, so the image is read back
        // from there.
        string path = Path.Combine(Path.GetDirectoryName(typeof(MapImageExporter).Assembly.Location), "test-map.png");

        Assert.True(MapImageExporter.SaveMapImage("test-map.png"));

        using (Bitmap image = new Bitmap(path))
        {
            Assert.Equal(SaveStorage.World.width, image.Width);
            Assert.Equal(SaveStorage.World.height, image.Height);
            int open = 0;
            int dungeon = 0;
            int earth = 0;
            // Only every seventh column and row is sampled; blocks outside the three checked kinds
            // are not looked at.
            for (int i = 0; i < image.Width; i += 7)
            {
                for (int j = 0; j < image.Height; j += 7)
                {
                    BlockType block = SaveStorage.World.cells[i][j].GetTerrain();
                    System.Drawing.Color pixel = image.GetPixel(i, j);
                    if (block == BlockType.None)
                    {
                        Assert.Equal(System.Drawing.Color.Black.ToArgb(), pixel.ToArgb());
                        open++;
                    }
                    else if (block >= BlockType.Dungeon_Default_1 && block <= BlockType.Dungeon_Default_5)
                    {
                        Assert.Equal(System.Drawing.Color.MediumOrchid.ToArgb(), pixel.ToArgb());
                        dungeon++;
                    }
                    else if (block >= BlockType.Earth_Default_1 && block <= BlockType.Earth_Default_5)
                    {
                        Assert.Equal(System.Drawing.Color.LawnGreen.ToArgb(), pixel.ToArgb());
                        earth++;
                    }
                }
            }
            // Each of the three kinds must turn up among the samples, otherwise its colour check
            // would not have run.
            Assert.True(open > 0 && dungeon > 0 && earth > 0);
        }
        File.Delete(path);
    }
}
