/*
 * Tests the home level's objects, the bag and energy through the shared harness. Each test starts
 * the "Home" world without the tutorial and places the hero by detaching him from his parent and
 * setting his local position. It then presses keys so that menus act as a player would use them.
 * Helpers find visible objects near the hero, open the menu an object offers, and move a list's
 * selection to a wanted row. The asserts read coins, bag and container category counts, energy and
 * equipped items.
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

// Home objects and their actions, the bag, the shop, the safe box, energy.
[Collection("Game")]
public sealed class HomeObjectTests : IDisposable
{
    private readonly GameHarness m_game;

    public HomeObjectTests(GameHarness a_game)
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
        return m_game.StartWithoutTutorial("Home");
    }

    /// <summary>
    /// Collects the collidables in a 3000-by-3000 square centred on the hero and returns the first
    /// visible one of type T that passes the optional filter; First throws if none does, which
    /// fails the test.
    /// </summary>
    private T Near<T>(Func<T, bool> a_which = null) where T : Collidable
    {
        List<Collidable> near = new List<Collidable>();
        Point hero = m_game.Hero.WorldPosition;
        m_game.Level.GlobalClusterSet.GetCollidables(new Rectangle(hero.X - 1500, hero.Y - 1500, 3000, 3000), near);
        return near.OfType<T>().First(c => c.Visible && (a_which == null || a_which(c)));
    }

    // The hero walks up to an object: he stands on its floor, in front of it.
    private void Touch(Collidable a_object)
    {
        TreasureHero hero = m_game.Hero;
        Rectangle place = a_object.CollisionRectangle;
        hero.Parent = null;
        // Centres the hero on the object and puts his bottom 2 pixels above the object's bottom.
        // For example, a rectangle at x 100–164, y 200–264 with a 32×48 hero gives (132−16,
        // 264−48−2) = (116, 214).
        hero.LocalPosition = new Vector2(place.Center.X - hero.CollisionTex.Width / 2, place.Bottom - hero.CollisionTex.Height - 2);
        m_game.Settle();
    }

    /// <summary>
    /// Touches the object and presses Q; the object must open an InventoryScreen in the given mode
    /// or the test fails here.
    /// </summary>
    private InventoryScreen OpenAt(Collidable a_object, MenuKind a_mode)
    {
        Touch(a_object);
        m_game.Press(Keys.Q);
        InventoryScreen screen = Assert.IsType<InventoryScreen>(m_game.Top);
        Assert.Equal(a_mode, screen.GetScreenMode());
        return screen;
    }

    // Moves the selection of the focused list down (at the end: up) to the row of a_item.
    private void Select(SaveListControl a_list, Func<IPlaceable, bool> a_item)
    {
        int index = -1;
        // The last index starts at -2, so the first index read can never equal it and trigger a
        // turn.
        int last = -2;
        Keys key = KeyBindings.Keys[1];
        for (int i = 0; i < 40 && !a_item(a_list.GetSelectedItem(ref index)); i++)
        {
            // A press that leaves the index unchanged means the end of the list was reached, so
            // the rest of the presses use the other binding. For example, in a list that stops at
            // row 3, with the selection at 2 and the target at 0: 2, 3, 3 (turn), 2, 1, 0.
            if (index == last)
            {
                key = KeyBindings.Keys[0];
            }
            last = index;
            m_game.Press(key);
        }
        // Fails the test if the row was not reached within 40 presses.
        Assert.True(a_item(a_list.GetSelectedItem(ref index)));
    }

    /// <summary>
    /// Each call builds a new Firearm, so tests can compare it by reference with what the bag and
    /// the hero hold.
    /// </summary>
    private static Firearm Shotgun()
    {
        return new Firearm(new ShotgunWeapon2(new WeaponStats(1, 50), new WeaponStats(1, 50), new WeaponStats(1, 50), new WeaponStats(1, 50), new WeaponStats(2, 50), GameTuning.SeedOffset, GameTuning.SpawnPointCount));
    }

    [Fact]
    public void TouchingAHomeObjectOffersItsActionThatTheActionKeyRuns()
    {
        StartGame();
        // Escape closes each menu before the next object is touched, so the next Q press reaches
        // the gameplay screen.
        OpenAt(Near<ShopActor>(), MenuKind.Shop);
        m_game.Press(Keys.Escape);
        OpenAt(Near<SafeBox>(), MenuKind.Storage);
        m_game.Press(Keys.Escape);
        Touch(Near<HelpMate2>());
        m_game.Press(Keys.Q);
        Assert.IsType<HelpScreen>(m_game.Top);
    }

    [Fact]
    public void BagKeyListsTheBagWhereAGunIsEquipped()
    {
        TreasureHero hero = StartGame();
        Firearm shotgun = Shotgun();
        hero.Bag().AddStateBlock(shotgun);

        // Binding 7 opens the bag in Inventory mode; binding 5 on the selected shotgun must equip
        // it, checked by reference and by its mode.
        m_game.Press(KeyBindings.Keys[7]);
        InventoryScreen bag = Assert.IsType<InventoryScreen>(m_game.Top);
        Assert.Equal(MenuKind.Inventory, bag.GetScreenMode());
        Select(bag.GetBagControl(), item => item == shotgun.GetFirearm());
        Assert.False(hero.HasGun(ItemKind.Shotgun));
        m_game.Press(KeyBindings.Keys[5]);

        Assert.Same(shotgun.GetFirearm(), hero.GetGun(ItemKind.Shotgun).GetFirearm());
        Assert.Equal(HeroMode.Equipped, shotgun.GetFirearm().GetMode());
        m_game.Press(Keys.Escape);
        Assert.IsType<TreasureHunt.GameplayScreen>(m_game.Top);
    }

    [Fact]
    public void ShopSellsABackpackAndBuysAMineralAtTheirPricesAndRefusesWhatCoinsCannotPay()
    {
        TreasureHero hero = StartGame();
        MetalItem metal = new MetalItem(new WeaponStats(3, 50));
        hero.Bag().AddQueuedCommand(metal);
        hero.SetCoins(2000);
        InventoryScreen shop = OpenAt(Near<ShopActor>(), MenuKind.Shop);

        // Left moves to the shop's stock, which is read through GetSecondaryControl.
        m_game.Press(Keys.Left);
        Select(shop.GetSecondaryControl(), item => item is BeltItem);
        m_game.Press(Keys.Q);
        // The belt must not be bought: coins stay at 2000 and the hero's difficulty stays at 1.
        Assert.Equal(2000, hero.Coins());
        Assert.Equal(1, hero.Difficulty());

        Select(shop.GetSecondaryControl(), item => item is BackpackItem);
        int index = -1;
        BackpackItem backpack = (BackpackItem)shop.GetSecondaryControl().GetSelectedItem(ref index);
        Assert.True(backpack.GetCost() <= 2000);
        m_game.Press(Keys.Q);
        // Buying the backpack takes exactly its cost from the coins and sets the bag capacity to
        // the backpack's item count.
        Assert.Equal(2000 - backpack.GetCost(), hero.Coins());
        Assert.Equal(backpack.GetItemCount(), hero.Bag().GetCapacity());

        // The shop screen is read again from the top of the stack before Right switches to the bag
        // list.
        shop = Assert.IsType<InventoryScreen>(m_game.Top);
        m_game.Press(Keys.Right);
        Select(shop.GetBagControl(), item => item is MetalItem);
        int coins = hero.Coins();
        m_game.Press(Keys.Q);
        // Selling the metal pays its level in coins and adds the same amount to the metal sales.
        Assert.Equal(coins + metal.GetLevel(), hero.Coins());
        Assert.Equal(metal.GetLevel(), hero.MetalSales());
        Assert.Equal(0, hero.Bag().GetCategoryCounts()[(int)SlotKind.Metal]);
    }

    [Fact]
    public void SafeBoxKeepsAnItemAndGivesItBack()
    {
        TreasureHero hero = StartGame();
        MetalItem metal = new MetalItem(new WeaponStats(4, 30));
        hero.Bag().AddQueuedCommand(metal);
        SlotContainer safe = m_game.Level.GetSafeContents();
        InventoryScreen screen = OpenAt(Near<SafeBox>(), MenuKind.Storage);

        // Q on the metal moves it from the bag to the safe. Left then switches to the safe's list,
        // and Q moves it back. The metal counts of both containers show each move.
        Select(screen.GetBagControl(), item => item is MetalItem);
        m_game.Press(Keys.Q);
        Assert.Equal(0, hero.Bag().GetCategoryCounts()[(int)SlotKind.Metal]);
        Assert.Equal(1, safe.GetCategoryCounts()[(int)SlotKind.Metal]);

        m_game.Press(Keys.Left);
        Select(screen.GetSecondaryControl(), item => item is MetalItem);
        m_game.Press(Keys.Q);
        Assert.Equal(0, safe.GetCategoryCounts()[(int)SlotKind.Metal]);
        Assert.Equal(1, hero.Bag().GetCategoryCounts()[(int)SlotKind.Metal]);
    }

    [Fact]
    public void EnergyComesBackAtHomeFromAGemAndUnderTheShower()
    {
        TreasureHero hero = StartGame();
        hero.SetEnergy(10);
        // At home, five frames must be enough for energy to rise above 10.
        m_game.Frames(5);
        Assert.True(hero.Energy() > 10);

        EnergyGem gem = new EnergyGem(new WeaponStats(1, 20));
        hero.Bag().AddCommandSlot(gem);
        hero.SetEnergy(10);
        m_game.Press(KeyBindings.Keys[7]);
        InventoryScreen bag = Assert.IsType<InventoryScreen>(m_game.Top);
        Select(bag.GetBagControl(), item => item is EnergyGem);
        // Energy is read just before the gem is used. The check is ≥ min(max, before + restore),
        // so extra regeneration in that frame does not fail it.
        double energy = hero.Energy();
        m_game.Press(Keys.Q);
        Assert.Equal(0, hero.Bag().GetCategoryCounts()[(int)SlotKind.EnergyGem]);
        Assert.True(hero.Energy() >= Math.Min(hero.MaxEnergy(), energy + gem.GetHealthRestore()));
        m_game.Press(Keys.Escape);

        EnergyShower shower = new EnergyShower(m_game.Level.CurrentContentManager, m_game.Level.GlobalClusterSet, hero);
        hero.SetEnergy(10);
        shower.CurrentContactTrigger.OnContact(hero);
        // Contact with the shower adds MaxEnergy × ShakeDecay / (difficulty + 1) to 10, compared
        // to three decimals; at difficulty 1 the divisor is 2.
        Assert.Equal(10 + hero.MaxEnergy() * GameTuning.ShakeDecay / (hero.Difficulty() + 1), hero.Energy(), 3);
    }

    [Fact]
    public void BagDropsAGunAndMetalAndPutsOnAHat()
    {
        TreasureHero hero = StartGame();
        Firearm shotgun = Shotgun();
        hero.Bag().AddStateBlock(shotgun);
        hero.Bag().AddQueuedCommand(new MetalItem(new WeaponStats(2, 40)));
        hero.Bag().AddSensor(new HairStyle(new[] { 0, 0, 0, 0, 0, HairStyle.HatStartIndex + 3, 0, 0, 0 }, 0));
        m_game.Press(KeyBindings.Keys[7]);
        InventoryScreen bag = Assert.IsType<InventoryScreen>(m_game.Top);

        Select(bag.GetBagControl(), item => item == shotgun.GetFirearm());
        // Binding 8 drops the selected item. After dropping the shotgun, one firearm is left in
        // the bag and the garden bag gains one live entry.
        m_game.Press(KeyBindings.Keys[8]);
        Assert.Equal(1, hero.Bag().GetCategoryCounts()[(int)SlotKind.Firearm]);
        Assert.Equal(1, hero.GardenBag().GetLiveCount());

        Select(bag.GetBagControl(), item => item is MetalItem);
        m_game.Press(KeyBindings.Keys[8]);
        Assert.Equal(0, hero.Bag().GetCategoryCounts()[(int)SlotKind.Metal]);

        // The InventoryItem row here is the hair style added above. Binding 5 puts on the hat, so
        // slot 5 of the saved style becomes HatStartIndex + 3, and the Inventory count is 1
        // afterwards.
        Select(bag.GetBagControl(), item => item is InventoryItem);
        m_game.Press(KeyBindings.Keys[5]);
        Assert.Equal(HairStyle.HatStartIndex + 3, TreasureHero.CurrentSave.GetStyle().Values[5]);
        Assert.Equal(1, hero.Bag().GetCategoryCounts()[(int)SlotKind.Inventory]);

        m_game.Press(Keys.Escape);
        m_game.Frames(20);
        // After closing the bag and running 20 frames, no live entry is left in the garden bag.
        Assert.Equal(0, hero.GardenBag().GetLiveCount());
    }

    [Fact]
    public void ThePillAsksFirstThenTheHeroDiesInTheMine()
    {
        TreasureHero hero = StartGame();
        Point here = CaveBankManager.WorldToCell(hero.WorldPosition);
        Point mine = Point.Zero;
        // Scans the hero's column from 10 to 39 cells below him for the first empty cell of
        // stratum 2 or more; if none is found, mine stays Point.Zero.
        for (int y = here.Y + 10; y < here.Y + 40 && mine == Point.Zero; y++)
        {
            TileCell cell = SaveStorage.World.cells[here.X][y];
            if (cell.GetStratum() >= 2 && cell.GetTerrain() == BlockType.None)
            {
                mine = new Point(here.X, y);
            }
        }
        hero.Parent = null;
        // Puts the hero 10 pixels right of and 2 pixels below the top-left corner of the found
        // cell.
        hero.LocalPosition = new Vector2(mine.X * CaveBankManager.roomWidth + 10, mine.Y * CaveBankManager.roomWidth + 2);
        m_game.Settle();

        m_game.Press(KeyBindings.Keys[7]);
        InventoryScreen bag = Assert.IsType<InventoryScreen>(m_game.Top);
        Select(bag.GetBagControl(), item => item is SuicidePill);
        m_game.Press(KeyBindings.Keys[5]);
        // Using the pill first opens a confirmation screen and costs no energy; Enter confirms,
        // Escape leaves the bag, and two frames later one death is counted.
        Assert.IsType<MessageMenuScreen>(m_game.Top);
        Assert.True(hero.Energy() > 0);
        m_game.Press(Keys.Enter);
        m_game.Press(Keys.Escape);
        m_game.Frames(2);
        Assert.Equal(1, hero.DeathCount());
    }

    [Fact]
    public void ABlockCannonGoesOnTheSlotChosenOnTheSlotScreen()
    {
        TreasureHero hero = StartGame();
        hero.EquipStartingGear();
        Point origin = TileMap.ComputeOrigin();
        hero.Parent = null;
        // Places the hero at the tile from TileMap.ComputeOrigin, where his mode must be
        // UsingTurbo.
        hero.LocalPosition = new Vector2(origin.X * CaveBankManager.roomWidth, origin.Y * CaveBankManager.roomWidth);
        m_game.Settle();
        Assert.Equal(AimMode.UsingTurbo, hero.Mode());
        Firearm cannon = ItemMenus.CreateGemItem(ItemKind.FirstBlock + 1);
        hero.Bag().AddQueuedState(cannon);

        m_game.Press(KeyBindings.Keys[7]);
        InventoryScreen bag = Assert.IsType<InventoryScreen>(m_game.Top);
        Select(bag.GetBagControl(), item => item == cannon.GetFirearm());
        m_game.Press(KeyBindings.Keys[5]);
        // Binding 5 on a block cannon opens the slot screen. Binding 13 picks a slot, after which
        // the same bag screen is back on top and the cannon sits in SlotDown with that fire mode.
        Assert.IsType<WeaponSlotSelectScreen>(m_game.Top);
        m_game.Press(KeyBindings.Keys[13]);

        Assert.Same(bag, m_game.Top);
        Assert.Same(cannon.GetFirearm(), hero.GetItem(FireMode.SlotDown).GetFirearm());
        Assert.Equal(FireMode.SlotDown, cannon.GetFireMode());
    }

    [Fact]
    public void ShopChargesThreeTimesWhatItPaysForAGunAndRefusesWhenTheBagIsFull()
    {
        TreasureHero hero = StartGame();
        hero.SetMaxTile(2);
        InventoryScreen shop = OpenAt(Near<ShopActor>(), MenuKind.Shop);
        m_game.Press(Keys.Left);
        Select(shop.GetSecondaryControl(), item => item is IBuildable);
        int index = -1;
        IBuildable gun = (IBuildable)shop.GetSecondaryControl().GetSelectedItem(ref index);
        int price = ((IPlaceable)gun).GetCost();
        // The shop price is three times the level: a level-40 gun costs 120, and selling it back
        // pays 120 / 3 = 40.
        Assert.Equal(3 * ((IPlaceable)gun).GetLevel(), price);

        SlotContainer stock = m_game.Level.GetShopStock();
        int guns = stock.GetCategoryCounts()[(int)SlotKind.Firearm];
        // With the bag full, a purchase with exactly enough coins must change neither the coins
        // nor the shop's firearm count.
        while (!hero.Bag().IsFull())
        {
            hero.Bag().AddQueuedCommand(new MetalItem(new WeaponStats(1, 10)));
        }
        hero.SetCoins(price);
        m_game.Press(Keys.Q);
        Assert.Equal(price, hero.Coins());
        Assert.Equal(guns, stock.GetCategoryCounts()[(int)SlotKind.Firearm]);

        // Removing one queued command frees a place. With price − 1 coins the purchase is refused;
        // with exactly the price it succeeds, leaving 0 coins and one gun less in stock.
        hero.Bag().RemoveQueuedCommandByIndex(hero.Bag().GetAllocatedCount() - 2);
        hero.SetCoins(price - 1);
        m_game.Press(Keys.Q);
        Assert.Equal(price - 1, hero.Coins());
        hero.SetCoins(price);
        m_game.Press(Keys.Q);
        Assert.Equal(0, hero.Coins());
        Assert.Equal(guns - 1, stock.GetCategoryCounts()[(int)SlotKind.Firearm]);

        m_game.Press(Keys.Right);
        Select(shop.GetBagControl(), item => item == gun);
        m_game.Press(Keys.Q);
        // Because the price is 3 × level, price / 3 divides exactly. That amount is paid and
        // recorded as weapon sales.
        Assert.Equal(price / 3, hero.Coins());
        Assert.Equal(price / 3, hero.WeaponSales());
    }

    [Fact]
    public void ABeltRaisesTheEnergyAndAGunIsNotSoldDuringTheTutorial()
    {
        TreasureHero hero = StartGame();
        // Exactly the level-2 price: the belt raises the difficulty to 2 and MaxEnergy to
        // GetBaseReward(2), and it leaves 0 coins.
        hero.SetCoins(GameTuning.GetLevelPrice(2));
        InventoryScreen shop = OpenAt(Near<ShopActor>(), MenuKind.Shop);
        m_game.Press(Keys.Left);
        Select(shop.GetSecondaryControl(), item => item is BeltItem);
        m_game.Press(Keys.Q);
        Assert.Equal(2, hero.Difficulty());
        Assert.Equal(GameTuning.GetBaseReward(2), hero.MaxEnergy());
        Assert.Equal(0, hero.Coins());

        // In help mode Tuto_7_PostInventory the shop refuses the shotgun: coins stay at 0 and the
        // bag still holds two firearms.
        hero.SetHelpMode(TreasureHunt.EHelpMode.Tuto_7_PostInventory);
        Firearm shotgun = Shotgun();
        hero.Bag().AddStateBlock(shotgun);
        m_game.Press(Keys.Right);
        Select(shop.GetBagControl(), item => item == shotgun.GetFirearm());
        m_game.Press(Keys.Q);
        Assert.Equal(0, hero.Coins());
        Assert.Equal(2, hero.Bag().GetCategoryCounts()[(int)SlotKind.Firearm]);
    }

    [Fact]
    public void NothingComesBackFromTheSafeIntoAFullBag()
    {
        TreasureHero hero = StartGame();
        m_game.Level.GetSafeContents().AddCommandSlot(new EnergyGem(new WeaponStats(2, 60)));
        while (!hero.Bag().IsFull())
        {
            hero.Bag().AddQueuedCommand(new MetalItem(new WeaponStats(1, 10)));
        }
        // With the bag full, Q on the safe's gem must leave it in the safe and out of the bag.
        InventoryScreen screen = OpenAt(Near<SafeBox>(), MenuKind.Storage);
        m_game.Press(Keys.Left);
        Select(screen.GetSecondaryControl(), item => item is EnergyGem);
        m_game.Press(Keys.Q);
        Assert.Equal(1, m_game.Level.GetSafeContents().GetCategoryCounts()[(int)SlotKind.EnergyGem]);
        Assert.Equal(0, hero.Bag().GetCategoryCounts()[(int)SlotKind.EnergyGem]);
    }

    [Fact]
    public void TheFirstRoboDigPieceGivesTheCannonsAndAChestSpillsItsRewards()
    {
        TreasureHero hero = StartGame();
        // The active slot must be 2 at the start. Three frames on the piece's cell must give the
        // first pieceOrder cannon on SlotUp and the DiggerRemover on SlotRight. They must also put
        // two queued firearms in the bag and move the active slot to 3.
        Point piece = HomeLevel.GetSlotPoints()[HomeLevel.GetActiveSlot()];
        Assert.Equal(2, HomeLevel.GetActiveSlot());
        Assert.Null(hero.GetItem(FireMode.SlotUp));
        hero.Parent = null;
        hero.LocalPosition = new Vector2(piece.X * CaveBankManager.roomWidth, piece.Y * CaveBankManager.roomWidth);
        m_game.Frames(3);
        Assert.Equal(ItemKind.FirstBlock + TreasurePiece.pieceOrder[0], hero.GetItem(FireMode.SlotUp).GetShotKind());
        Assert.Equal(ItemKind.DiggerRemover, hero.GetItem(FireMode.SlotRight).GetShotKind());
        Assert.Equal(2, hero.Bag().GetCategoryCounts()[(int)SlotKind.QueuedFirearm]);
        Assert.Equal(3, HomeLevel.GetActiveSlot());
        m_game.Settle();

        // SlotContainer.Draw spills all but the block cannons, which stay in the chest (its contents are random).
        ChestActor chest = Near<ChestActor>(c => !c.GetIsOpen() && c.GetEntityPool().GetAllocatedCount() > c.GetEntityPool().GetCategoryCounts()[(int)SlotKind.QueuedFirearm]);
        // Counts the chest's cannons before contact; after opening, the pool must hold only those,
        // and two frames later the effect manager must have casings.
        int cannons = chest.GetEntityPool().GetCategoryCounts()[(int)SlotKind.QueuedFirearm];
        chest.CurrentContactTrigger.OnContact(hero);
        Assert.True(chest.GetIsOpen());
        Assert.Equal(cannons, chest.GetEntityPool().GetAllocatedCount());
        m_game.Frames(2);
        Assert.NotEmpty(m_game.Level.GetEffectManager().GetCasings());

        // The mine takes closed chests of each kind from pools 74-78, opened ones from 79-83.
        GameObjectPools pools = m_game.Level.GetResourcePool();
        for (int kind = 0; kind < 5; kind++)
        {
            // Each chest taken with GetLockObject is passed back to UnlockObject after its check.
            ChestActor closed = (ChestActor)pools.GetLockObject(74 + kind);
            Assert.False(closed.GetIsOpen());
            pools.UnlockObject(closed);
        }
    }

    // The garden (stratum 1, where the hero takes up the block cannons) is shut to the mine: before the first
    // RoboDig piece, which lies in the mine, the hero leaves home through the world portal, and no open way leads
    // him from there into the garden or home (entering the garden without cannons threw in TreasureHero.ToggleMode).
    [Fact]
    public void ThroughTheWorldPortalTheHeroComesIntoTheMineWithNoWayIntoTheGarden()
    {
        // Turns the tutorial option on and uses a fresh save with nine zero style values, so the
        // hero starts on tile index 0.
        SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart = true;
        TreasureHero.CurrentSave = new MenuItemData(new HairStyle(new int[9], 0), "Hero");
        m_game.StartNewGame("Garden", TreasureHunt.EDifficulty.Normal);
        m_game.Settle();
        TreasureHero hero = m_game.Hero;
        Assert.Equal(0, hero.TileIndex());
        TeleportPortal portal = hero.CurrentLevel().GetPortal().GetLinkedPortal();
        // After entering the home portal's linked portal and 30 frames, the hero must be on tile
        // index 2 or more with no active item.
        hero.MoveIntoPortal(portal, false, false);
        m_game.Hold(30);
        Assert.True(hero.TileIndex() >= 2);
        Assert.Null(hero.GetActiveItem());

        // Breadth-first walk from the portal's cell over empty cells, using four neighbours each;
        // every reached cell must be stratum 2 or more.
        TileCell[][] cells = SaveStorage.World.cells;
        bool[,] reached = new bool[SaveStorage.World.width, SaveStorage.World.height];
        Queue<Point> open = new Queue<Point>();
        Point start = CaveBankManager.WorldToCell(portal.WorldPosition);
        open.Enqueue(start);
        reached[start.X, start.Y] = true;
        while (open.Count > 0)
        {
            Point p = open.Dequeue();
            Assert.True(cells[p.X][p.Y].GetStratum() >= 2, "open way into stratum " + cells[p.X][p.Y].GetStratum() + " at " + p);
            foreach (Point n in new[] { new Point(p.X + 1, p.Y), new Point(p.X - 1, p.Y), new Point(p.X, p.Y + 1), new Point(p.X, p.Y - 1) })
            {
                if (!reached[n.X, n.Y] && cells[n.X][n.Y].GetTerrain() == BlockType.None)
                {
                    reached[n.X, n.Y] = true;
                    open.Enqueue(n);
                }
            }
        }
    }
}
