/*
 * Puts the hero's tools through the shared harness: guns fired by a LeftControl press or a
 * hand-built input state, reloads, slot keys and the mouse wheel, the block cannon at the RoboDig
 * site near home, and gem pickups. Each test starts a tutorial-free game and finds a suitable spot
 * with FindCell. PlaceHero puts the hero there, and the test then checks the gun, the bag and the
 * world cells. xUnit makes a new instance for every test and disposes it afterwards, so Dispose
 * resets the option after each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using Treasure_Hunt10;
using Xunit;

// Fire, reload, switch weapons, dig and build with the block cannon, pick up what lies around.
[Collection("Game")]
public sealed class WeaponTests : IDisposable
{
    private readonly GameHarness m_game;

    public WeaponTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    // The tutorial at start is a profile option: back to a new profile's value.
    public void Dispose()
    {
        SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart = true;
    }

    private TreasureHero StartGame()
    {
        return m_game.StartWithoutTutorial("Weapons");
    }

    // The hero stands in a cell (feet on its floor), as if he had walked there.
    private void PlaceHero(Point a_cell)
    {
        TreasureHero hero = m_game.Hero;
        hero.Parent = null;
        // The same roomWidth scales both axes; cell (30, 12) becomes (30 * roomWidth + 10, 12 *
        // roomWidth + 2).
        hero.LocalPosition = new Vector2(a_cell.X * CaveBankManager.roomWidth + 10, a_cell.Y * CaveBankManager.roomWidth + 2);
    }

    private static bool Open(int a_x, int a_y)
    {
        return SaveStorage.World.cells[a_x][a_y].GetTerrain() == BlockType.None;
    }

    // The first cell, searched row by row around a_center, that passes a_test.
    private static Point FindCell(Point a_center, int a_radius, Func<int, int, bool> a_test)
    {
        // The box holds (2r + 1) squared cells, and there is no bounds check, so a_test must cope
        // with any index it is given.
        for (int y = a_center.Y - a_radius; y <= a_center.Y + a_radius; y++)
        {
            for (int x = a_center.X - a_radius; x <= a_center.X + a_radius; x++)
            {
                if (a_test(x, y))
                {
                    return new Point(x, y);
                }
            }
        }
        throw new InvalidOperationException("no such cell");
    }

    [Fact]
    public void FireKeyShootsABulletThatFliesAndHitsAMonster()
    {
        TreasureHero hero = StartGame();
        // Looks for five cells in a row, each open with an open cell above, a solid cell below and
        // a stratum of at least 2, giving the shot a clear, flat path.
        Point start = FindCell(CaveBankManager.WorldToCell(hero.WorldPosition), 40, (x, y) =>
        {
            for (int i = 0; i < 5; i++)
            {
                if (!Open(x + i, y) || !Open(x + i, y - 1) || Open(x + i, y + 1) || SaveStorage.World.cells[x + i][y].GetStratum() < 2)
                {
                    return false;
                }
            }
            return true;
        });
        PlaceHero(start);
        // After HandleEntry(1f, 0f, 0f) the later checks expect the shot to travel toward larger
        // X.
        hero.HandleEntry(1f, 0f, 0f);
        m_game.Settle();
        // The monster is placed four cells along the same row, inside the corridor.
        Point monsterCell = new Point(start.X + 4, start.Y);
        Point monsterPosition = CaveBankManager.CellToWorld(monsterCell);
        SpawnManager monsters = ((CaveBankManager)m_game.Level.CurrentBankManager).GetLevelRegistry();
        monsters.Spawn((int)HeroKind.MonsterVariantOne, monsterCell, CellGrid.ToCellIndex(monsterPosition), 1, new Vector2(monsterPosition.X, monsterPosition.Y + 2));
        // The health of every active enemy is noted, because Spawn's result is not kept; the final
        // check passes if any of them lost health or was disabled.
        Dictionary<EnergyCollider, double> health = monsters.GetActiveEnemies().ToDictionary(m => m, m => m.GetHealth());
        IBuildable gun = hero.GetActiveGun().GetFirearm();
        int rounds = gun.GetStack();

        InputState input = m_game.Screens.CreateInputState();
        // LeftControl held in the current keyboard state is enough to fire, without going through
        // the harness's key press.
        input.CurrentKeyboardStates[0] = new KeyboardState(Keys.LeftControl);
        m_game.Top.HandleInput(input);
        m_game.Frames(1);

        Assert.Equal(rounds - 1, gun.GetStack());
        Bullet2 bullet = Assert.Single(m_game.Level.GetActorGroup().GetBullets());
        // One frame after firing, the single bullet is already more than 20 units ahead of the
        // hero.
        Assert.True(bullet.WorldPosition.X > hero.WorldPosition.X + 20);
        m_game.Frames(15);
        // Within 15 frames the bullet is gone, spent on the monster or the wall.
        Assert.Empty(m_game.Level.GetActorGroup().GetBullets());
        Assert.Contains(health.Keys, m => m.GetHealth() < health[m] || m.IsDisabled());
    }

    [Fact]
    public void EmptyClipReloadsAndReloadKeyRefillsAPartClip()
    {
        TreasureHero hero = StartGame();
        Firearm gun = hero.GetActiveGun();
        int clip = gun.GetFirearm().GetSlot();
        int clips = gun.GetFirearm().GetTier();
        // Firing a whole clip must not start a reload early.
        for (int i = 0; i < clip; i++)
        {
            Assert.False(gun.IsReloading());
            m_game.Press(Keys.LeftControl);
        }
        Assert.Equal(0, gun.GetFirearm().GetStack());
        for (int i = 0; i < 20 && !gun.IsReloading(); i++)
        {
            m_game.Frames(1);
        }
        Assert.True(gun.IsReloading());
        // A shot fired during the reload leaves the stack at zero.
        m_game.Press(Keys.LeftControl);
        Assert.Equal(0, gun.GetFirearm().GetStack());
        for (int i = 0; i < 100 && gun.IsReloading(); i++)
        {
            m_game.Frames(1);
        }
        Assert.Equal(clip, gun.GetFirearm().GetStack());
        // The tier drops by one unless it equals GameTuning.RandomSeed, in which case it stays
        // unchanged.
        Assert.Equal(clips == GameTuning.RandomSeed ? clips : clips - 1, gun.GetFirearm().GetTier());

        m_game.Press(Keys.LeftControl);
        // R starts a reload at once on a clip that is only partly spent; the stack stays at clip -
        // 1 until the reload ends.
        m_game.Press(Keys.R);
        Assert.True(gun.IsReloading());
        Assert.Equal(clip - 1, gun.GetFirearm().GetStack());
        for (int i = 0; i < 100 && gun.IsReloading(); i++)
        {
            m_game.Frames(1);
        }
        Assert.Equal(clip, gun.GetFirearm().GetStack());
    }

    [Fact]
    public void SlotKeysAndWheelSwitchTheGun()
    {
        TreasureHero hero = StartGame();
        Firearm pistol = hero.GetActiveGun();
        Firearm shotgun = new Firearm(new ShotgunWeapon2(new WeaponStats(1, 50), new WeaponStats(1, 50), new WeaponStats(1, 50), new WeaponStats(1, 50), new WeaponStats(2, 50), GameTuning.SeedOffset, GameTuning.SpawnPointCount));
        hero.Bag().AddStateBlock(shotgun);
        // The new gun goes into both the bag and the hero's slots; without AssignToHero the slot
        // key would find nothing.
        ItemHelpers.AssignToHero(null, shotgun.GetFirearm(), hero);

        m_game.Press(Keys.D2);
        Assert.Equal(ItemKind.Shotgun, hero.ActiveGunSlot());
        Assert.Same(shotgun.GetFirearm(), hero.GetActiveGun().GetFirearm());
        int pistolRounds = pistol.GetFirearm().GetStack();
        int shotgunRounds = shotgun.GetFirearm().GetStack();
        m_game.Press(Keys.LeftControl);
        Assert.Equal(shotgunRounds - 1, shotgun.GetFirearm().GetStack());
        // Only the active gun spends a round.
        Assert.Equal(pistolRounds, pistol.GetFirearm().GetStack());

        m_game.Press(Keys.D3);
        // With nothing in slot 3, D3 leaves the shotgun active.
        Assert.Equal(ItemKind.Shotgun, hero.ActiveGunSlot());
        m_game.Press(Keys.D1);
        Assert.Same(pistol, hero.GetActiveGun());

        InputState input = m_game.Screens.CreateInputState();
        // Only the wheel value differs from the state CreateInputState gives, so the screen sees a
        // single wheel move, and that move selects the shotgun.
        input.CurrentMouseState = new MouseState(0, 0, -GameTuning.MenuWidth, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
        m_game.Top.HandleInput(input);
        Assert.Equal(ItemKind.Shotgun, hero.ActiveGunSlot());
    }

    [Fact]
    public void BlockCannonEmptiesAndFillsACellOfTheRoboDigAtHome()
    {
        TreasureHero hero = StartGame();
        hero.EquipStartingGear();
        Point origin = TileMap.ComputeOrigin();
        Point center = new Point(origin.X + TileMap.TileColumns / 2, origin.Y + TileMap.TileRows / 2);
        TileCell[][] cells = SaveStorage.World.cells;
        // Wants a solid block outside the RoboDig parts, solid to its right, with three open cells
        // to its left; the third of these is open above and solid below, so the hero stands three
        // cells from the block.
        Point block = FindCell(center, 16, (x, y) => cells[x][y].GetRoboDigPart() == 0 && !Open(x, y) && !Open(x + 1, y)
            && Open(x - 1, y) && Open(x - 2, y) && Open(x - 3, y) && Open(x - 3, y - 1) && !Open(x - 3, y + 1) && CaveBankManager.IsCellInRange(new Point(x, y)));
        PlaceHero(new Point(block.X - 3, block.Y));
        hero.HandleEntry(1f, 0f, 0f);
        m_game.Settle();
        Assert.Equal(AimMode.UsingTurbo, hero.Mode());
        // IsCompleted is called before each read of GetFilledTileCount, and its result is not used
        // there.
        HomeLevel.IsCompleted();
        int filled = HomeLevel.GetFilledTileCount();

        m_game.Press(Keys.D2);
        Assert.Equal(ItemKind.DiggerRemover, hero.GetActiveItem().GetShotKind());
        m_game.Press(Keys.LeftControl);
        m_game.Frames(10);
        // The remover empties the cell, which drops the filled count by one and leaves the site
        // incomplete.
        Assert.Equal(BlockType.None, cells[block.X][block.Y].GetTerrain());
        Assert.False(HomeLevel.IsCompleted());
        Assert.Equal(filled - 1, HomeLevel.GetFilledTileCount());

        m_game.Press(Keys.D1);
        Assert.Equal(ItemKind.FirstBlock, hero.GetActiveItem().GetShotKind());
        m_game.Press(Keys.LeftControl);
        m_game.Frames(20);
        // The first block kind fills the same cell with BuildDigger01, and the count returns to
        // its starting value.
        Assert.Equal(BlockType.BuildDigger01, cells[block.X][block.Y].GetTerrain());
        HomeLevel.IsCompleted();
        Assert.Equal(filled, HomeLevel.GetFilledTileCount());
    }

    [Fact]
    public void TouchingAGemStoneScattersGemsThatTheHeroPicksUp()
    {
        TreasureHero hero = StartGame();
        List<Collidable> near = new List<Collidable>();
        // The search box is 3000 by 3000 units centred on the hero; First fails if no visible gem
        // stone lies in it.
        m_game.Level.GlobalClusterSet.GetCollidables(new Rectangle(hero.WorldPosition.X - 1500, hero.WorldPosition.Y - 1500, 3000, 3000), near);
        GemStone stone = near.OfType<GemStone>().First(g => g.Visible);

        // Calling the contact trigger directly stands in for walking into the stone.
        stone.CurrentContactTrigger.OnContact(hero);
        m_game.Frames(10);

        Assert.False(stone.Visible);
        List<Projectile> gems = m_game.Level.GetEffectManager().GetCasings().ToList();
        Assert.InRange(gems.Count, 2, 5);
        foreach (Projectile gem in gems)
        {
            gem.CurrentContactTrigger.OnContact(hero);
        }
        m_game.Frames(2);
        // Bag category 4 counts gems, so it must equal the number of gems touched.
        Assert.Equal(gems.Count, hero.Bag().GetCategoryCounts()[4]);
        Assert.Empty(m_game.Level.GetEffectManager().GetCasings());
    }

    [Fact]
    public void AGemThatFallsOnTheHeroGoesIntoTheBagUnlessTheBagIsFull()
    {
        TreasureHero hero = StartGame();
        // Hidden until the camera has reached him, the hero meets no other actor.
        for (int i = 0; i < 300 && !hero.Visible; i++)
        {
            m_game.Frames(1);
        }
        CasingSpawner drops = m_game.Level.GetEffectManager();
        // The gem starts 40 units above the hero with zero velocity and falls onto him.
        Vector2 above = new Vector2(hero.WorldPosition.X, hero.WorldPosition.Y - 40);
        drops.Spawn(new EnergyGem(new WeaponStats(3, 50)), above, Vector2.Zero);
        m_game.Frames(15);
        Assert.Equal(1, hero.Bag().GetCategoryCounts()[4]);
        Assert.Empty(drops.GetCasings());

        // The bag is topped up with weak gems until IsFull, so the next gem has no room.
        while (!hero.Bag().IsFull())
        {
            hero.Bag().AddCommandSlot(new EnergyGem(new WeaponStats(1, 10)));
        }
        int gems = hero.Bag().GetCategoryCounts()[4];
        drops.Spawn(new EnergyGem(new WeaponStats(3, 50)), above, Vector2.Zero);
        m_game.Frames(15);
        Assert.Equal(gems, hero.Bag().GetCategoryCounts()[4]);
        // A gem that finds the bag full stays in the world as a casing.
        Assert.Single(drops.GetCasings());
    }
}
