/*
 * Tests monster spawning, contact damage, kills, death and Ironman game over by driving the shared
 * game harness one frame at a time. Each test calls StartGame, which sets the options and the save
 * entry before starting a new world, so every test begins from the same state. PutHero places the
 * hero by writing his position directly, once ShowHero has waited for him to be visible. Enemies
 * come either from cell codes found in the world or from SpawnAt, which goes through the level's
 * spawn registry. Dispose restores the tutorial option that StartGame clears, so the next test in
 * the collection does not inherit it.
 */
using System;
using System.IO;
using System.Linq;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using Treasure_Hunt10;
using Xunit;

/// <summary>
/// Tests in the "Game" collection run one after another on one GameHarness, which matters because
/// they all change static state such as SaveStorage and KeyBindings.
/// </summary>
[Collection("Game")]
public sealed class MonsterTests : IDisposable
{
    /// <summary>
    /// These cell codes are the ones the tests read as empty; FindQuietFloor requires them in every
    /// cell around the floor it picks.
    /// </summary>
    private const int NoMonster = 16;

    private const int NoTrap = 58;

    private const int NoObject = 54;

    /// <summary>
    /// The same value is compared against both the gem kind and the metal kind of a cell.
    /// </summary>
    private const int NoOre = 10;

    /// <summary>
    /// The harness is shared by the whole collection, so its game keeps running between tests.
    /// </summary>
    private readonly GameHarness m_game;

    public MonsterTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    // The tutorial at start is a profile option: back to a new profile's value.
    public void Dispose()
    {
        SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart = true;
    }

    /// <summary>
    /// The world grid is indexed column first, cells[x][y].
    /// </summary>
    private static TileCell Cell(Point a_cell)
    {
        return SaveStorage.World.cells[a_cell.X][a_cell.Y];
    }

    /// <summary>
    /// There is no bounds check; callers keep a margin of 20 cells from the grid edges.
    /// </summary>
    private static bool IsFree(int a_x, int a_y)
    {
        return SaveStorage.World.cells[a_x][a_y].GetTerrain() == BlockType.None;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the current level is not run by a CaveBankManager.
    /// </summary>
    private static SpawnManager Spawns(TreasureHero a_hero)
    {
        return ((CaveBankManager)a_hero.CurrentLevel().CurrentBankManager).GetLevelRegistry();
    }

    /// <summary>
    /// The options, the static help mode and a fresh save entry are all set before StartNewGame, so
    /// the new game starts with them; the look is nine zeros named Hero in every test.
    /// </summary>
    private TreasureHero StartGame(string a_world, TreasureHunt.EDifficulty a_difficulty)
    {
        SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart = false;
        TreasureHunt.GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.Count;
        TreasureHero.CurrentSave = new MenuItemData(new HairStyle(new int[9], 0), "Hero");
        m_game.StartNewGame(a_world, a_difficulty);
        m_game.DismissHelp();
        return m_game.Hero;
    }

    // The first-stratum cell nearest home where the hero stands on a floor with a_length free floor cells on his
    // right, two free cells over them, and no monster, trap, object or ore around.
    private static Point FindQuietFloor(int a_length)
    {
        // Candidates are ranked by Manhattan distance from the entrance, and only cells whose
        // stratum is 2 are considered.
        Point entrance = CaveBankManager.GetEntrancePoint();
        Point best = Point.Zero;
        int bestDistance = int.MaxValue;
        // The 20-cell margin keeps every neighbour read below inside the grid while a_length + 6
        // stays under 20.
        for (int x = 20; x < CaveBankManager.GetGridWidth() - 20; x++)
        {
            for (int y = 20; y < CaveBankManager.GetGridHeight() - 20; y++)
            {
                int distance = Math.Abs(x - entrance.X) + Math.Abs(y - entrance.Y);
                // A cell no nearer than the current best is skipped, so on ties the first cell in
                // scan order wins: lower x first, then lower y.
                if (distance >= bestDistance || SaveStorage.World.cells[x][y].GetStratum() != 2)
                {
                    continue;
                }
                bool fits = true;
                for (int k = 0; k < a_length && fits; k++)
                {
                    // For each of the a_length columns, the cell and the two above it must be free
                    // and the cell below must be solid; for a_length 5 this checks columns x to
                    // x+4.
                    fits = IsFree(x + k, y) && IsFree(x + k, y - 1) && IsFree(x + k, y - 2) && !IsFree(x + k, y + 1);
                }
                // The area around the floor is then scanned, from x-6 to x+a_length+6 and from y-3
                // to y+3; for a_length 5 that is 18 columns by 7 rows.
                for (int i = -6; i <= a_length + 6 && fits; i++)
                {
                    for (int j = -3; j <= 3 && fits; j++)
                    {
                        TileCell cell = SaveStorage.World.cells[x + i][y + j];
                        fits = cell.GetMonsterCode() == NoMonster && cell.GetTrapCode() == NoTrap && cell.GetObjectCode() == NoObject
                            && cell.GetGemKind() == NoOre && cell.GetMetalKind() == NoOre;
                    }
                }
                if (fits)
                {
                    best = new Point(x, y);
                    bestDistance = distance;
                }
            }
        }
        // Point.Zero serves as "not found"; a real result can never be (0,0) because x and y both
        // start at 20.
        Assert.NotEqual(Point.Zero, best);
        return best;
    }

    // The hero is hidden after a portal (the start too) until the camera has reached him.
    private void ShowHero()
    {
        // Polls for at most 300 frames, one frame per step.
        for (int i = 0; i < 300 && !m_game.Hero.Visible; i++)
        {
            m_game.Hold(1);
        }
        Assert.True(m_game.Hero.Visible);
    }

    private void PutHero(TreasureHero a_hero, Point a_cell)
    {
        ShowHero();
        a_hero.Parent = null;
        // The position is the cell's top-left corner in pixels plus (12, 4). If roomWidth were 16,
        // cell (30, 40) would give (492, 644).
        a_hero.LocalPosition = new Vector2(a_cell.X * CaveBankManager.roomWidth + 12, a_cell.Y * CaveBankManager.roomWidth + 4);
    }

    private static EnergyCollider SpawnAt(TreasureHero a_hero, int a_code, Point a_cell)
    {
        // The cell is converted to a world position and then to a CellGrid index, which gives the
        // bank that holds the cell.
        Point bank = CellGrid.ToCellIndex(CaveBankManager.CellToWorld(a_cell));
        return Spawns(a_hero).SpawnAtCell(a_code, a_cell, bank, 2);
    }

    [Fact]
    public void BeholdersAppearFromTheirCellCodeNearTheHeroMoveAndGoAwayBehindHim()
    {
        TreasureHero hero = StartGame("monsters", TreasureHunt.EDifficulty.Normal);
        Point entrance = CaveBankManager.GetEntrancePoint();
        Point code = Point.Zero;
        // Takes the cell nearest the entrance whose monster code lies between 18 and 42, at
        // stratum 2 or more; the strict < keeps the first one found on ties.
        for (int x = 20; x < CaveBankManager.GetGridWidth() - 20; x++)
        {
            for (int y = 20; y < CaveBankManager.GetGridHeight() - 20; y++)
            {
                int light = SaveStorage.World.cells[x][y].GetMonsterCode();
                if (light >= 18 && light <= 42 && SaveStorage.World.cells[x][y].GetStratum() >= 2
                    && (code == Point.Zero || Math.Abs(x - entrance.X) + Math.Abs(y - entrance.Y) < Math.Abs(code.X - entrance.X) + Math.Abs(code.Y - entrance.Y)))
                {
                    code = new Point(x, y);
                }
            }
        }
        // The original code is kept so the test can check that it is put back after the beholders
        // go away.
        byte light0 = Cell(code).GetMonsterCode();
        Assert.Empty(Spawns(hero).GetActiveEnemies().Where(m => m.GetGridPosition() == code));

        // Placing the hero four cells to the left should be near enough for two frames to spawn
        // whatever the cell holds.
        PutHero(hero, new Point(code.X - 4, code.Y));
        m_game.Hold(2);
        hero.ResetSpeed();
        EnergyCollider[] beholders = Spawns(hero).GetActiveEnemies().Where(m => m.GetGridPosition() == code).ToArray();
        Assert.NotEmpty(beholders);
        Assert.All(beholders, m => Assert.IsType<BeholderEnemy>(m));
        // Spawning clears the cell's code to NoMonster, so the same cell cannot spawn again while
        // its beholders are alive.
        Assert.Equal(NoMonster, Cell(code).GetMonsterCode());
        Point[] before = beholders.Select(m => m.WorldPosition).ToArray();
        hero.SetEnergy(hero.MaxEnergy());
        m_game.Hold(10);
        // Array.IndexOf pairs each beholder with its own earlier position; at least one of them
        // must have moved.
        Assert.Contains(beholders, m => m.WorldPosition != before[Array.IndexOf(beholders, m)]);

        hero.SetEnergy(hero.MaxEnergy());
        hero.EnterPortal(true);
        m_game.Hold(10);
        // After the portal, nothing active is left at the cell, nothing remains in the level's
        // layer list, and the cell's original code is back.
        Assert.Empty(Spawns(hero).GetActiveEnemies().Where(m => m.GetGridPosition() == code));
        Assert.DoesNotContain(hero.CurrentLevel().LayerObjectsList, d => beholders.Contains(d));
        Assert.Equal(light0, Cell(code).GetMonsterCode());
    }

    [Fact]
    public void AMonsterTouchingTheHeroTakesEnergyEveryFrameOfContactLessWithAnArmourHat()
    {
        TreasureHero hero = StartGame("monsters", TreasureHunt.EDifficulty.Normal);
        Point floor = FindQuietFloor(5);
        PutHero(hero, floor);
        m_game.Hold(10);
        // Ten frames at full energy show that nothing near the floor hurts him, so any later loss
        // comes from the beholder.
        Assert.Equal(hero.MaxEnergy(), hero.Energy());

        EnergyCollider beholder = SpawnAt(hero, (int)HeroKind.BeholderVertical, floor);
        ((BouncingPositionUpdater)beholder.PositionUpdater).Speed = Vector2.Zero;
        beholder.LocalPosition = new Vector2(hero.WorldPosition.X, hero.WorldPosition.Y);
        m_game.Hold(1);
        double damage = beholder.GetContactDamage();
        Assert.True(damage > 0f);
        double energy = hero.Energy();
        m_game.Hold(1);
        // Each frame of contact takes exactly GetContactDamage, compared to 3 decimal places.
        Assert.Equal(energy - damage, hero.Energy(), 3);

        HairStyle style = TreasureHero.CurrentSave.GetStyle();
        // Setting look value 5 to 16 and applying the style gives the hero the armour hat.
        style.Values[5] = 16;
        TreasureHero.CurrentSave.ApplyStyle(style);
        energy = hero.Energy();
        m_game.Hold(1);
        // With the hat, each frame takes 0.9 of the damage, so a damage of 10 would cost 9.
        Assert.Equal(energy - damage * 0.9, hero.Energy(), 3);
    }

    [Fact]
    public void AHeroStillHiddenAfterAPortalIsNotTouchedByAMonsterBesideHim()
    {
        TreasureHero hero = StartGame("monsters", TreasureHunt.EDifficulty.Normal);
        ShowHero();
        hero.MoveIntoPortal(hero.CurrentLevel().GetPortal().GetLinkedPortal(), false, false);
        CaveBankManager banks = (CaveBankManager)hero.CurrentLevel().CurrentBankManager;
        // Waits at most 100 frames for the hero's position to fall inside the bank manager's
        // updated region, so the spawn below happens where the level is updated.
        for (int i = 0; i < 100 && !banks.GetUpdatedRegion().Contains(hero.WorldPosition); i++)
        {
            m_game.Hold(1);
        }
        Assert.False(hero.Visible);
        EnergyCollider beholder = SpawnAt(hero, (int)HeroKind.BeholderVertical, CaveBankManager.WorldToCell(hero.WorldPosition));
        ((BouncingPositionUpdater)beholder.PositionUpdater).Speed = Vector2.Zero;
        // The beholder is put back onto the hero every frame, so they stay in contact the whole
        // time.
        for (int i = 0; i < 10; i++)
        {
            beholder.LocalPosition = new Vector2(hero.WorldPosition.X, hero.WorldPosition.Y);
            m_game.Hold(1);
        }
        Assert.False(hero.Visible);
        // For as long as he is hidden, contact costs him nothing.
        Assert.Equal(hero.MaxEnergy(), hero.Energy());

        for (int i = 0; i < 300 && !hero.Visible; i++)
        {
            beholder.LocalPosition = new Vector2(hero.WorldPosition.X, hero.WorldPosition.Y);
            m_game.Hold(1);
        }
        Assert.True(hero.Visible);
        beholder.LocalPosition = new Vector2(hero.WorldPosition.X, hero.WorldPosition.Y);
        // Two frames after he becomes visible, the same contact does cost energy.
        m_game.Hold(2);
        Assert.True(hero.Energy() < hero.MaxEnergy());
    }

    [Fact]
    public void BulletsKillATurretWhichDropsCashAndCountsTheKill()
    {
        TreasureHero hero = StartGame("monsters", TreasureHunt.EDifficulty.Normal);
        Point floor = FindQuietFloor(5);
        PutHero(hero, floor);
        m_game.Hold(10);
        m_game.Hold(1, KeyBindings.Keys[3]);
        // The turret goes three cells right of the floor cell, inside the span FindQuietFloor
        // checked.
        EnergyCollider turret = SpawnAt(hero, (int)HeroKind.TurretRight, new Point(floor.X + 3, floor.Y));
        int kills = hero.KillCount();
        for (int i = 0; i < 600 && Spawns(hero).GetActiveEnemies().Contains(turret); i++)
        {
            // Hit, the turret turns and shoots back: the hero is kept alive, the kill is the point here.
            hero.SetEnergy(hero.MaxEnergy());
            // Binding 9 is held every frame, except every fortieth frame (i = 39, 79, …), when
            // binding 10 is held instead.
            m_game.Hold(1, KeyBindings.Keys[i % 40 == 39 ? 10 : 9]);
        }

        Assert.DoesNotContain(turret, Spawns(hero).GetActiveEnemies());
        Assert.DoesNotContain(turret, hero.CurrentLevel().LayerObjectsList);
        // The kill count goes up by exactly one.
        Assert.Equal(kills + 1, hero.KillCount());
        Assert.Contains(hero.CurrentLevel().GetEffectManager().GetCasings(), c => c is CashPickup);
    }

    [Fact]
    public void TheHerosDeathSpillsHisBagAndBringsHimBackAtThePortalWithAQuarterOfHisCoinsLost()
    {
        TreasureHero hero = StartGame("monsters", TreasureHunt.EDifficulty.Normal);
        ShowHero();
        // Thirty frames let the hero settle, so start is his resting position.
        m_game.Hold(30);
        Point start = hero.WorldPosition;
        Point floor = FindQuietFloor(1);
        PutHero(hero, floor);
        m_game.Hold(10);
        hero.SetCoins(1000);
        Assert.True(hero.Bag().AddCommand(GemType.Garnet, 0));
        Assert.True(hero.Bag().AddCommand(GemType.Onyx, 1));
        // Ground gems already present are counted first, so only the two dropped on death are
        // measured.
        int casings = hero.CurrentLevel().GetEffectManager().GetCasings().Count(c => c is GroundGem);

        hero.SetEnergy(-1);
        // The bag count at index 4 is zero at once, before any frame has run.
        Assert.Equal(0, hero.Bag().GetCategoryCounts()[4]);
        m_game.Hold(1);
        // One frame later there are two more ground gems, one for each item that was in the bag.
        Assert.Equal(casings + 2, hero.CurrentLevel().GetEffectManager().GetCasings().Count(c => c is GroundGem));
        Assert.False(hero.Visible);
        Assert.True(hero.CurrentDieFx.Visible);

        for (int i = 0; i < 300 && !hero.Visible; i++)
        {
            m_game.Hold(1);
        }
        Assert.True(hero.Visible);
        Assert.False(hero.CurrentDieFx.Visible);
        // 1000 coins minus a quarter leaves 750.
        Assert.Equal(750, hero.Coins());
        // He comes back with a tenth of his maximum energy, allowing one more for rounding; a
        // maximum of 100 allows 10 or 11.
        Assert.InRange(hero.Energy(), hero.MaxEnergy() / 10, hero.MaxEnergy() / 10 + 1);
        // At the portal, still until the camera is back, then on the floor where he started.
        m_game.DismissHelp();
        for (int i = 0; i < 300 && !((GravityPositionUpdater)hero.PositionUpdater).IsActive; i++)
        {
            m_game.Hold(1);
        }
        m_game.Hold(30);
        Assert.Equal(start.X, hero.WorldPosition.X);
        // X must match exactly, while Y may differ by up to 8 pixels.
        Assert.InRange(hero.WorldPosition.Y, start.Y - 8, start.Y + 8);
    }

    [Fact]
    public void InIronmanTheHerosDeathOpensTheGameOverScreenAndDeletesTheSave()
    {
        TreasureHero hero = StartGame("ironman", TreasureHunt.EDifficulty.Ironman);
        SaveGameTrigger.SaveGame(PlayerIndex.One, null, hero);
        // The save folder is named by the save's key, directly under the serializer root.
        string save = Path.Combine(Serializer.RootPath, SaveStorage.CurrentSave.Key);
        Assert.True(Directory.Exists(save));

        hero.SetEnergy(-1);
        // Waits at most 300 frames for the game-over screen to reach the top.
        for (int i = 0; i < 300 && !(m_game.Top is GameOverScreen); i++)
        {
            m_game.Hold(1);
        }

        Assert.IsType<GameOverScreen>(m_game.Top);
        Assert.False(Directory.Exists(save));
        Assert.False(hero.Visible);
    }
}
