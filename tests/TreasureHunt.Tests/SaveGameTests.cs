/*
 * Covers saving at three levels: a whole game saved at the in-level save computer and continued
 * from the save list, byte round trips of single saved objects, and the serializer's handling of
 * missing or damaged files. Save folders sit under Serializer.RootPath and are named T, then the
 * seed, a 14-digit timestamp and a letter, N for a Normal game. The folder named exactly "T" holds
 * the profile, and DeleteSaves leaves it alone. Bytes writes any IBinaryWritable to memory so that
 * files on disk and live objects can be compared byte for byte.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using Treasure_Hunt10;
using Xunit;

[Collection("Game")]
public sealed class SaveGameTests
{
    private readonly GameHarness m_game;

    public SaveGameTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    private static byte[] Bytes(IBinaryWritable a_object)
    {
        MemoryStream stream = new MemoryStream();
        a_object.BinaryWrite(new BinaryWriter(stream));
        return stream.ToArray();
    }

    private static void DeleteSaves()
    {
        // Only the profile folder "T" is skipped, so the progression and options survive between
        // tests.
        foreach (string folder in SaveStorage.GetSaveRootDirectories().Where(f => f != "T"))
        {
            new Serializer().TestDeleteDir(folder);
        }
    }

    [Fact]
    public void AGameSavedAtTheComputerIsContinuedFromTheSaveList()
    {
        DeleteSaves();
        // The look and name set before the start are what the save records; after loading they are
        // checked against a different CurrentSave set in between.
        TreasureHero.CurrentSave = new MenuItemData(new HairStyle(new[] { 2, 3, 1, 0, 2, 4, 1, 0, 2 }, 0), "Bob");
        m_game.StartNewGame("keep", TreasureHunt.EDifficulty.Normal);
        TreasureHero hero = m_game.Hero;
        // Coins, bag contents, a moved mine portal and a changed terrain cell give every kind of
        // saved data a value that a freshly generated game would not have.
        hero.SetCoins(1234);
        hero.Bag().AddCommand(GemType.Ruby, 3);
        hero.Bag().AddQueuedCommandKind(MetalType.Gold, 2);
        byte[] bag = hero.Bag().GetCategoryCounts().ToArray();
        // Moving the linked portal by (640, 320) gives the world file a position that differs from
        // the generated one.
        Vector2 minePortal = hero.CurrentLevel().GetPortal().GetLinkedPortal().LocalPosition + new Vector2(640f, 320f);
        hero.CurrentLevel().GetPortal().GetLinkedPortal().LocalPosition = minePortal;
        // Whatever the cell holds, it is flipped between None and block type 1, so the loaded
        // value must differ from what the seed generates.
        BlockType dug = SaveStorage.World.cells[5][5].GetTerrain() == BlockType.None ? (BlockType)1 : BlockType.None;
        SaveStorage.World.cells[5][5].SetTerrain(dug);

        m_game.Frames(30);
        // Reflection reads MemoryPool's private slot arrays; null arrays are skipped, and Single
        // fails unless exactly one pooled object is a SaveComputer.
        MemoryPoolStruct[][] pools = (MemoryPoolStruct[][])typeof(MemoryPool).GetField("m_objectArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hero.CurrentLevel().GetResourcePool());
        SaveComputer computer = pools.Where(p => p != null).SelectMany(p => p).Select(p => p.CurrentPooled).OfType<SaveComputer>().Single();
        // The hero put down at the save computer as if walked there; its menu's action key saves.
        ((Movable)hero).Parent = null;
        ((Movable)hero).LocalPosition = new Vector2(computer.WorldPosition.X + 10, computer.WorldPosition.Y - 40);
        // Five frames let the computer notice the hero before the action key is pressed.
        m_game.Frames(5);
        // The clock is paused so the played time read next is the one the save writes.
        Time.Pause();
        long played = hero.GetPlayedTime();
        m_game.Press(Keys.Enter);

        Assert.Contains("\"keep\"", SaveComputer.ActiveHelpText);
        string folder = Assert.Single(SaveStorage.GetSaveRootDirectories().Where(f => f != "T"));
        // The folder name is the seed "keep", a 14-digit timestamp and the difficulty letter N.
        Assert.Matches("^Tkeep[0-9]{14}N$", folder);
        Assert.True(new Serializer().FileExists(folder, "THWorld.dat"));
        Assert.True(new Serializer().FileExists(folder, "THLevel.dat"));
        // Renaming to a fixed older timestamp means a later save must produce a different name,
        // which the last assertion relies on.
        Directory.Move(Path.Combine(Serializer.RootPath, folder), Path.Combine(Serializer.RootPath, "Tkeep20200101000000N"));
        folder = "Tkeep20200101000000N";
        // A different look and name replace CurrentSave, so matching Bob's values after the load
        // proves they came from the save.
        TreasureHero.CurrentSave = new MenuItemData(new HairStyle(new int[9], 1), "Other");

        m_game.ResetToMainMenu();
        m_game.Press(Keys.Enter);
        SaveSelectScreen select = Assert.IsType<SaveSelectScreen>(m_game.Top);
        // Three rows come before the saves, so a single save sits at row index 3.
        Assert.Equal(4, select.GetMenuControl().GetEntryList().GetCount());
        Assert.Equal("keep", select.GetMenuControl().GetEntryList().GetItem(3).GetLabel());
        // Three presses of binding 1 move the cursor from the first row to the save row.
        m_game.Press(KeyBindings.Keys[1]);
        m_game.Press(KeyBindings.Keys[1]);
        m_game.Press(KeyBindings.Keys[1]);
        m_game.Press(Keys.Enter);
        // Loading a saved world may take up to 300 frames.
        for (int i = 0; i < 300 && !(m_game.Top is TreasureHunt.GameplayScreen); i++)
        {
            m_game.Frames(1);
        }

        Assert.IsType<TreasureHunt.GameplayScreen>(m_game.Top);
        hero = m_game.Hero;
        Assert.Equal(folder, SaveStorage.CurrentSave.Key);
        Assert.Equal("keep", SaveStorage.CurrentSave.Seed);
        Assert.Equal(1234, hero.Coins());
        Assert.Equal(bag, hero.Bag().GetCategoryCounts());
        Assert.Equal(minePortal, hero.CurrentLevel().GetPortal().GetLinkedPortal().LocalPosition);
        Assert.Equal(dug, SaveStorage.World.cells[5][5].GetTerrain());
        Assert.Equal("Bob", TreasureHero.CurrentSave.GetName());
        Assert.Equal(new[] { 2, 3, 1, 0, 2, 4, 1, 0, 2 }, TreasureHero.CurrentSave.GetStyle().Values);
        // The clock ran during the load, so the restored time may be up to one minute past the
        // saved value.
        Assert.InRange(hero.GetPlayedTime(), played, played + TimeSpan.TicksPerMinute);
        Time.Pause();
        // The clock is paused and set back to the saved value, so any played time written by
        // BinaryWrite matches the file.
        Time.Set(played);
        Assert.Equal(File.ReadAllBytes(Path.Combine(Serializer.RootPath, folder, "THLevel.dat")), Bytes(hero.CurrentLevel()));
        Assert.Equal(File.ReadAllBytes(Path.Combine(Serializer.RootPath, folder, "THWorld.dat")), Bytes(SaveStorage.World));

        SaveGameTrigger.SaveGame(PlayerIndex.One, null, hero);

        // Saving again replaces the old folder with one bearing a new timestamp; Single shows that
        // only one save folder remains.
        Assert.Matches("^Tkeep20[2-9][0-9]{11}N$", Assert.Single(SaveStorage.GetSaveRootDirectories().Where(f => f != "T")));
        Assert.NotEqual(folder, SaveStorage.CurrentSave.Key);
    }

    // GameServices.Initialize hands the rewards manager the reward flags of the progression loaded at start;
    // a later reload of the progression would leave it granting into flags that are no longer saved.
    [Fact]
    public void ARewardGrantedInTheGameIsInTheProgressionItSaves()
    {
        try
        {
            GameServices.GetAchievementManager().GrantPistolSniperReward();

            // The reward flag is set in the in-memory profile and also in the progression file
            // read back from folder "T".
            Assert.True(SaveStorage.TreasureHuntData.Rewards.PistolSniper.MyBool);
            TreasureHunt.TreasureHuntData saved = (TreasureHunt.TreasureHuntData)new Serializer().XmlDeserialize(typeof(TreasureHunt.TreasureHuntData), "T", "THProgression.dat");
            Assert.True(saved.Rewards.PistolSniper.MyBool);
        }
        finally
        {
            // Resetting the achievement in finally keeps the grant from leaking into later tests
            // through the shared profile.
            SaveStorage.ResetAchievement((int)AchievementIndex.PistolSniper);
        }
    }

    [Fact]
    public void DeletingASaveAsksThenRemovesItsFolderAndRow()
    {
        DeleteSaves();
        // Empty folders are enough for the save list to show rows; stay's timestamp is one second
        // later than gone's.
        Directory.CreateDirectory(Path.Combine(Serializer.RootPath, "Tgone20240102030405H"));
        Directory.CreateDirectory(Path.Combine(Serializer.RootPath, "Tstay20240102030406N"));
        m_game.ResetToMainMenu();
        m_game.Press(Keys.Enter);
        SaveSelectScreen select = Assert.IsType<SaveSelectScreen>(m_game.Top);
        // Saves are listed newest first, so gone, the older one, sits at index 4 below stay.
        Assert.Equal("gone", select.GetMenuControl().GetEntryList().GetItem(4).GetLabel());
        // Four presses of binding 1 move the cursor from the first row to gone's row.
        for (int i = 0; i < 4; i++)
        {
            m_game.Press(KeyBindings.Keys[1]);
        }

        m_game.Press(KeyBindings.Keys[8]);
        MessageMenuScreen question = Assert.IsType<MessageMenuScreen>(m_game.Top);
        // Reflection reads the question's private m_message field.
        Assert.Equal("你真的要\n删除这个存档吗？", typeof(MessageMenuScreen).GetField("m_message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(question));
        // Enter accepts the question's preselected answer.
        m_game.Press(Keys.Enter);
        m_game.Frames(10);

        // The save list stays the same screen instance and is refreshed in place, dropping from
        // five rows to four.
        Assert.Same(select, m_game.Top);
        Assert.Equal(new[] { "Tstay20240102030406N" }, SaveStorage.GetSaveRootDirectories().Where(f => f != "T"));
        Assert.Equal(4, select.GetMenuControl().GetEntryList().GetCount());
        Assert.Equal("stay", select.GetMenuControl().GetEntryList().GetItem(3).GetLabel());
    }
}

// Round trips of what a save holds, one object at a time. The running game is needed because the item
// types' static menus take GameServices' menu manager when first touched and guns draw their thumbnails.
[Collection("Game")]
public sealed class SaveRoundTripTests
{
    /// <summary>
    /// Both the sprite and the render service take the harness's sprite batch, content manager and
    /// graphics device; nothing is kept in a field.
    /// </summary>
    public SaveRoundTripTests(GameHarness a_game)
    {
        GameServices.GetSpriteService().SetSpriteBatch(a_game.Screens.SpriteBatch);
        GameServices.GetSpriteService().SetContentManager(a_game.Screens.Content);
        GameServices.GetSpriteService().GraphicsDevice = a_game.Screens.GraphicsDevice;
        GameServices.GetRenderService().SetSpriteBatch(a_game.Screens.SpriteBatch);
        GameServices.GetRenderService().SetContentManager(a_game.Screens.Content);
        GameServices.GetRenderService().GraphicsDevice = a_game.Screens.GraphicsDevice;
    }

    private static byte[] Bytes(IBinaryWritable a_object)
    {
        MemoryStream stream = new MemoryStream();
        a_object.BinaryWrite(new BinaryWriter(stream));
        return stream.ToArray();
    }

    // What a_empty reads back from a_saved's bytes writes the same bytes, and reads them all.
    private static void AssertRoundTrip(IBinaryWritable a_saved, IBinaryWritable a_empty)
    {
        byte[] saved = Bytes(a_saved);
        MemoryStream stream = new MemoryStream(saved);
        a_empty.BinaryRead(new BinaryReader(stream));
        Assert.Equal(saved.Length, stream.Position);
        // Writing the read-back object again must give the same bytes, so any field lost in
        // reading shows up as a difference.
        Assert.Equal(saved, Bytes(a_empty));
    }

    private static WeaponStats Stats(int a_n)
    {
        // Gives each item distinct stats; for example n = 3 gives (3, 31) and n = 23 gives (3,
        // 171), and the second byte stays below 256 up to n = 35.
        return new WeaponStats((byte)(a_n % 5), (byte)(10 + a_n * 7));
    }

    [Fact]
    public void ABagWithEveryKindOfItemReadsBackAsWritten()
    {
        // A capacity of 16 leaves room for the eleven items added below.
        SlotContainer bag = new SlotContainer(16);
        Assert.True(bag.AddSizedHandle(new BeltItem(3)));
        Assert.True(bag.AddIndexedHandle(new BackpackItem(2)));
        Assert.True(bag.AddStateBlock(new Firearm(new PistolItem(Stats(1), Stats(2), Stats(3), Stats(4), 2, 17))));
        Assert.True(bag.AddStateBlock(new Firearm(new ShotgunWeapon2(Stats(5), Stats(6), Stats(7), Stats(8), Stats(9), 3, 8))));
        Assert.True(bag.AddStateBlock(new Firearm(new MachineGunWeapon2(Stats(10), Stats(11), Stats(12), Stats(13), Stats(14), 1, 90))));
        Assert.True(bag.AddStateBlock(new Firearm(new WeaponItem(Stats(15), Stats(16), Stats(17), Stats(18), Stats(19), Stats(20), Stats(21), 4, 3))));
        Firearm blocks = new Firearm(new BlockCannon2(ItemKind.FirstBlock, 2, 40));
        // A fire mode other than the one it starts with must survive the round trip.
        blocks.SetFireMode(FireMode.SlotLeft);
        Assert.True(bag.AddQueuedState(blocks));
        Assert.True(bag.AddSensorUnit(new InventoryItem(new HairStyle(new[] { 2, 3, 1, 0, 2, 4, 1, 0, 2 }, 1))));
        Assert.True(bag.AddCommandSlot(new EnergyGem(Stats(22))));
        Assert.True(bag.AddQueuedCommand(new MetalItem(Stats(23))));
        Assert.True(bag.AddRecordEntry(default(SuicidePill)));

        // A SlotContainer made with no capacity is the empty target that BinaryRead fills.
        SlotContainer read = new SlotContainer();
        AssertRoundTrip(bag, read);
        // The fourth state block, the WeaponItem with seven stats, reads back as the Bazooka kind.
        Assert.Equal(ItemKind.Bazooka, read.GetStateBlocks()[3].GetShotKind());
        Assert.Equal(FireMode.SlotLeft, read.GetQueuedStates()[0].GetFireMode());
    }

    [Fact]
    public void TheHeroLookAndNameReadBackAsWritten()
    {
        MenuItemData read = default(MenuItemData);
        AssertRoundTrip(new MenuItemData(new HairStyle(new[] { 5, 1, 2, 3, 4, 9, 2, 1, 3 }, 1), "Zed"), read);
    }

    [Fact]
    public void TheWorldGridReadsBackAsWritten()
    {
        TileGrid world = new TileGrid();
        world.width = 3;
        world.height = 2;
        world.revision = 1;
        world.entities = new EntityRegistry();
        world.cells = new TileCell[3][];
        for (int i = 0; i < 3; i++)
        {
            world.cells[i] = new TileCell[2];
            for (int j = 0; j < 2; j++)
            {
                byte b = (byte)(i * 2 + j);
                // Each cell's values come from b = i * 2 + j; cell (2, 1) has b = 5, so block type
                // 2, marker 1 and bytes 5 to 12.
                world.cells[i][j] = new TileCell((BlockType)(b % 3), (MarkerState)(b % 2), b, (byte)(b + 1), (byte)(b + 2), (byte)(b + 3), (byte)(b + 4), (byte)(b + 5), (byte)(b + 6), (byte)(b + 7));
            }
        }

        TileGrid read = new TileGrid();
        AssertRoundTrip(world, read);
        // The revision is read back as well, not only the cells.
        Assert.Equal(1, read.revision);
    }
}

public sealed class SerializerTests
{
    [Fact]
    public void AWorldReadFromNoFolderAMissingOrADamagedFileStaysNewSoThatItIsMadeAgain()
    {
        string root = Serializer.RootPath;
        // A fresh temporary root keeps real saves untouched; finally deletes it and restores the
        // old root.
        Serializer.RootPath = Path.Combine(Path.GetTempPath(), "treasurehunt-serializer-" + Guid.NewGuid().ToString("N"));
        try
        {
            Serializer serializer = new Serializer();
            TileGrid world = new TileGrid();
            world.width = 4;
            world.height = 4;
            world.revision = 1;
            world.entities = new EntityRegistry();
            world.cells = Enumerable.Range(0, 4).Select(i => new TileCell[4]).ToArray();
            serializer.BinarySerialize(world, "Tw20240101000000N", "THWorld.dat");
            string file = Path.Combine(Serializer.RootPath, "Tw20240101000000N", "THWorld.dat");
            // Cutting the file to its first 20 bytes makes a damaged world file.
            File.WriteAllBytes(file, File.ReadAllBytes(file).Take(20).ToArray());

            // An empty folder name, a folder that does not exist and the damaged file are each
            // tried on a new grid, and each leaves its revision at 0.
            foreach (string folder in new[] { string.Empty, "Tnothing20240101000000N", "Tw20240101000000N" })
            {
                TileGrid read = new TileGrid();
                serializer.BinaryDeserialize(read, folder, "THWorld.dat");
                Assert.Equal(0, read.revision);
            }

            Directory.CreateDirectory(Path.Combine(Serializer.RootPath, "T"));
            File.WriteAllText(Path.Combine(Serializer.RootPath, "T", "THProgression.dat"), "<TreasureHuntData><EDiff");
            // A cut-off XML profile makes XmlDeserialize return null.
            Assert.Null(serializer.XmlDeserialize(typeof(TreasureHunt.TreasureHuntData), "T", "THProgression.dat"));
        }
        finally
        {
            Directory.Delete(Serializer.RootPath, true);
            Serializer.RootPath = root;
        }
    }
}
