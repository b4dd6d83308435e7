using System.IO;
using System.Linq;
using System.Reflection;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using TreasureHunt;
using Treasure_Hunt10;
using Xunit;

// The ending: the pilot zone of a built RoboDig lets the hero escape the mine; the end story
// unlocks the next difficulty, and "save and quit" saves and goes back to the main menu.
[Collection("Game")]
public sealed class EndingTests
{
    private readonly GameHarness m_game;

    public EndingTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    // A new game whose hero has the first piece's gear (the block cannons) and stands on the pilot zone.
    private void StartAtThePilotZone(string a_world, bool a_roboDigBuilt)
    {
        // The hero as HeroCustomizeScreen names it (the save writes the name).
        TreasureHero.CurrentSave = new MenuItemData(new HairStyle(new int[9], 0), "Hero");
        m_game.StartNewGame(a_world, EDifficulty.Normal);
        m_game.Frames(20);
        m_game.Hero.EquipStartingGear();
        if (a_roboDigBuilt)
        {
            // Every cell of the RoboDig's silhouette filled, as the block cannon fills them.
            Point origin = TileMap.ComputeOrigin();
            for (int x = origin.X; x < origin.X + TileMap.TileColumns; x++)
            {
                for (int y = origin.Y; y < origin.Y + TileMap.TileRows; y++)
                {
                    if (CaveBankManager.GetCellGrid()[x][y].GetRoboDigPart() < 10)
                    {
                        CaveBankManager.GetCellGrid()[x][y].SetTerrain(BlockType.BuildColorTurquoise);
                    }
                }
            }
            HomeLevel.CompletionState = PendingAction.None;
        }
        // Reads the pool's private array by reflection. Single() throws unless exactly one
        // PilotZone is pooled, and null rows are skipped.
        MemoryPoolStruct[][] pools = (MemoryPoolStruct[][])typeof(MemoryPool).GetField("m_objectArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_game.Level.GetResourcePool());
        PilotZone pilotZone = pools.Where(p => p != null).SelectMany(p => p).Select(s => s.CurrentPooled).OfType<PilotZone>().Single();
        m_game.Hero.Parent = null;
        m_game.Hero.LocalPosition = new Vector2(pilotZone.WorldPosition.X + 10, pilotZone.WorldPosition.Y - 20);
        m_game.Frames(10);
        // The garden's tip, shown when the hero enters the RoboDig's area.
        while (m_game.Top is HelpScreen)
        {
            m_game.Press(Keys.Escape);
        }
    }

    [Fact]
    public void TheBuiltRoboDigEndsTheGameUnlocksHardcoreSavesAndGoesBackToTheMainMenu()
    {
        try
        {
            StartAtThePilotZone("EndingWorld", true);

            // At the pilot zone, Q starts the ending. On the end story, the next Q chooses save
            // and quit.
            m_game.Press(Keys.Q);

            Assert.IsType<EndStoryScreen>(m_game.Top);
            // The harder difficulty is already in the saved progression while the end story is
            // showing, before save and quit.
            TreasureHuntData saved = (TreasureHuntData)new Serializer().XmlDeserialize(typeof(TreasureHuntData), "T", "THProgression.dat");
            Assert.Equal(EDifficulty.Hardcore, saved.EDifficulty);

            m_game.Press(Keys.Q);
            // At most 100 frames for the transitions, so a menu that never appears fails the
            // assert below instead of hanging.
            for (int i = 0; i < 100 && !(m_game.Top is MainMenuScreen); i++)
            {
                m_game.Frames(1);
            }

            Assert.IsType<MainMenuScreen>(m_game.Top);
            Assert.Null(m_game.Find<TreasureHunt.GameplayScreen>());
            // The world is saved to a directory whose name contains the world's name and that
            // holds THWorld.dat.
            Assert.Contains(Directory.GetDirectories(Serializer.RootPath), d => Path.GetFileName(d).Contains("EndingWorld") && File.Exists(Path.Combine(d, "THWorld.dat")));
        }
        finally
        {
            // The ending wrote Hardcore to the shared progression file, and later tests in the
            // collection expect Normal.
            SaveStorage.TreasureHuntData.EDifficulty = EDifficulty.Normal;
            SaveStorage.SaveProgression();
        }
    }

    [Fact]
    public void AnUnfinishedRoboDigKeepsTheMineExitShut()
    {
        // No cell is filled, so the RoboDig stays unbuilt.
        StartAtThePilotZone("UnfinishedWorld", false);

        m_game.Press(Keys.Q);
        m_game.Frames(5);

        // Q leaves the game running and the difficulty unchanged.
        Assert.IsType<TreasureHunt.GameplayScreen>(m_game.Top);
        Assert.Equal(EDifficulty.Normal, SaveStorage.TreasureHuntData.EDifficulty);
    }
}
