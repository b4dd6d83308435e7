/*
 * Tests world generation by seed name. Generate sets shared static state (the seed text and
 * SaveStorage.World), runs the CaveBankManager constructor to fill the world, and returns the
 * world's bytes. Each test reads SaveStorage.World right after its own Generate call. The tests
 * check three things: the output is deterministic, a 30-cell frame stays solid, and a flood fill
 * from the portal reaches the marked objects.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Treasure_Hunt10;
using Xunit;

// The world generator in CaveBankManager, run as GameplayScreen.LoadContent runs it for a new world.
public sealed class WorldGeneratorTests
{
    /// <summary>
    /// Builds a fresh TileGrid so no earlier world carries over. It discards the manager, keeping
    /// only what its constructor wrote into SaveStorage.World, and returns the world's BinaryWrite
    /// output as bytes.
    /// </summary>
    private static byte[] Generate(string a_worldName)
    {
        GameTuning.SeedText = a_worldName;
        SaveStorage.World = new TileGrid();
        new CaveBankManager(null, new CellGrid(), new SpawnManager(null), null);
        using (MemoryStream stream = new MemoryStream())
        {
            SaveStorage.World.BinaryWrite(new BinaryWriter(stream));
            return stream.ToArray();
        }
    }

    [Fact]
    public void TheSameNameGivesTheSameWorldAndAnotherNameAnotherOne()
    {
        byte[] first = Generate("alpha");
        byte[] again = Generate("alpha");
        byte[] other = Generate("beta");

        // Assert.Equal compares byte arrays element by element, so any single differing cell fails
        // the test.
        Assert.Equal(first, again);
        Assert.NotEqual(first, other);
    }

    [Fact]
    public void NothingIsCarvedIntoTheWorldBorder()
    {
        Generate("gamma");
        TileGrid world = SaveStorage.World;
        int border = 30;

        for (int i = 0; i < world.width; i++)
        {
            for (int j = 0; j < world.height; j++)
            {
                // A cell is in the border if it lies within 30 of any edge; for a width of 200,
                // that means i < 30 or i >= 170.
                if (i < border || j < border || i >= world.width - border || j >= world.height - border)
                {
                    Assert.True(world.cells[i][j].GetTerrain() != BlockType.None, "open cell in the border at " + i + "," + j);
                }
            }
        }
    }

    [Fact]
    public void FromTheWorldPortalEveryPortalSpotAndPieceCanBeReached()
    {
        Generate("delta");
        TileGrid world = SaveStorage.World;
        // the hero leaves home through the home portal, which lets him out at the world portal
        Point start = CaveBankManager.WorldToCell(new Point((int)CaveBankManager.PortalPosition.X, (int)CaveBankManager.PortalPosition.Y));
        Assert.Equal(BlockType.None, world.cells[start.X][start.Y].GetTerrain());
        bool[,] reached = new bool[world.width, world.height];
        Queue<Point> queue = new Queue<Point>();
        reached[start.X, start.Y] = true;
        queue.Enqueue(start);
        // This breadth-first fill uses the four neighbours of each open cell. Neighbours are not
        // bounds-checked, so the solid border is what keeps the fill inside the arrays.
        while (queue.Count > 0)
        {
            Point p = queue.Dequeue();
            foreach (Point n in new[] { new Point(p.X + 1, p.Y), new Point(p.X - 1, p.Y), new Point(p.X, p.Y + 1), new Point(p.X, p.Y - 1) })
            {
                if (!reached[n.X, n.Y] && world.cells[n.X][n.Y].GetTerrain() == BlockType.None)
                {
                    reached[n.X, n.Y] = true;
                    queue.Enqueue(n);
                }
            }
        }

        int spots = 0;
        for (int i = 0; i < world.width; i++)
        {
            for (int j = 0; j < world.height; j++)
            {
                byte code = world.cells[i][j].GetObjectCode();
                // Cells with object code 1 or 18 through 26 must all be reachable.
                if (code == 1 || (code >= 18 && code <= 26))
                {
                    spots++;
                    Assert.True(reached[i, j], "cut off: object " + code + " at " + i + "," + j);
                }
            }
        }
        // Requiring at least 10 such cells keeps the test from passing on a world with no objects.
        Assert.True(spots >= 10);
    }
}
