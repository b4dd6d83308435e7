/*
 * Walks the new-game flow by key presses through the main menu, save list, name input, look
 * customisation and story screens into gameplay. Screen state is read through public getters, and
 * the customise screen's private appearance field through reflection. OpenSaveList rebuilds the
 * save root before each list test: it deletes every save folder, creates the requested number of
 * empty ones, and sets the unlocked difficulty only while the list is being opened. The class
 * outside the collection checks that a cleaned world name survives the trip into a save key and
 * back.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Base;
using Microsoft.Xna.Framework.Input;
using Treasure_Hunt10;
using Xunit;

[Collection("Game")]
public sealed class NewGameTests
{
    private readonly GameHarness m_game;

    public NewGameTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    private static int[] LookOf(HeroCustomizeScreen a_screen)
    {
        // ToArray copies the values, so later key presses do not change a snapshot once it is
        // taken.
        HairStyle style = (HairStyle)typeof(HeroCustomizeScreen).GetField("appearance", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_screen);
        return style.Values.ToArray();
    }

    [Fact]
    public void ANormalGameStartsFromTheFreeRowWithATypedNameAndAChangedLook()
    {
        m_game.ResetToMainMenu();
        m_game.Press(Keys.Enter);
        Assert.IsType<SaveSelectScreen>(m_game.Top);

        m_game.Press(Keys.Enter);
        Assert.IsType<NameInputScreen>(m_game.Top);
        // One Back leaves the name field empty, which ABlankWorldNameIsRefused also relies on; the
        // keys that follow type "mine 7".
        foreach (Keys key in new[] { Keys.Back, Keys.M, Keys.I, Keys.N, Keys.E, Keys.Space, Keys.D7 })
        {
            m_game.Press(key);
        }
        m_game.Press(Keys.Enter);
        m_game.Frames(20);

        HeroCustomizeScreen customize = Assert.IsType<HeroCustomizeScreen>(m_game.Top);
        // The typed name becomes the save's seed, and the first row gives Normal difficulty.
        Assert.Equal("mine 7", SaveStorage.CurrentSave.Seed);
        Assert.Equal(TreasureHunt.EDifficulty.Normal, SaveStorage.CurrentSave.Difficulty);
        int[] randomLook = LookOf(customize);
        m_game.Press(Keys.Right);
        int[] chosenLook = LookOf(customize);
        Assert.NotEqual(randomLook, chosenLook);

        m_game.Press(Keys.Enter);
        Assert.IsType<StoryScreen>(m_game.Top);
        // Enter copies the look chosen on screen into CurrentSave.
        Assert.Equal(chosenLook, TreasureHero.CurrentSave.GetStyle().Values);

        m_game.Press(Keys.Enter);
        // Waits at most 300 frames for the gameplay screen.
        for (int i = 0; i < 300 && !(m_game.Top is TreasureHunt.GameplayScreen); i++)
        {
            m_game.Frames(1);
        }
        Assert.IsType<TreasureHunt.GameplayScreen>(m_game.Top);
        Assert.Equal("mine 7", SaveStorage.CurrentSave.Seed);
    }

    [Fact]
    public void TheGenderKeySwitchesTheGroupAndTheColourKeyRecoloursTheTop()
    {
        OpenSaveList(TreasureHunt.EDifficulty.Normal, 0);
        m_game.Press(Keys.Enter);
        // Enter on the first row, then Enter to accept the prefilled name, opens the customise
        // screen.
        m_game.Press(Keys.Enter);
        HeroCustomizeScreen customize = Assert.IsType<HeroCustomizeScreen>(m_game.Top);
        // The field itself is kept this time, not a copy, so later reads see every change the keys
        // make.
        HairStyle look = (HairStyle)typeof(HeroCustomizeScreen).GetField("appearance", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(customize);
        int group = look.GetGroup();

        m_game.Press(Keys.S);
        // The S key moves the group between 0 and 1.
        Assert.Equal(1 - group, look.GetGroup());

        // Left presses, each followed by a Press() with no keys, continue until look value 5 is 14
        // or less, for at most 40 rounds.
        for (int i = 0; i < 40 && look.Values[5] > 14; i++)
        {
            m_game.Press(Keys.Left);
            m_game.Press();
        }
        int colour = look.Values[8];
        m_game.Press(KeyBindings.Keys[20]);
        // Binding 20 moves value 8 forward by one, wrapping to 0 after the last entry of
        // PrimaryColors.
        Assert.Equal((colour + 1) % HairStyle.PrimaryColors.Length, look.Values[8]);
    }

    private SaveSelectScreen OpenSaveList(TreasureHunt.EDifficulty a_unlocked, int a_saveFolders)
    {
        // The root is created first so the folder listing works on a run that has no saves yet.
        Directory.CreateDirectory(Serializer.RootPath);
        foreach (string folder in SaveStorage.GetSaveRootDirectories())
        {
            new Serializer().TestDeleteDir(folder);
        }
        for (int i = 0; i < a_saveFolders; i++)
        {
            // Each folder name differs by its index, so every folder is distinct.
            Directory.CreateDirectory(Path.Combine(Serializer.RootPath, "Tw" + i + "2024010203040" + (i % 10) + "N"));
        }
        SaveStorage.TreasureHuntData.EDifficulty = a_unlocked;
        m_game.ResetToMainMenu();
        m_game.Press(Keys.Enter);
        // The unlocked difficulty is put back to Normal once the list is built, so it does not
        // carry over to later tests.
        SaveStorage.TreasureHuntData.EDifficulty = TreasureHunt.EDifficulty.Normal;
        return Assert.IsType<SaveSelectScreen>(m_game.Top);
    }

    private static EntryKind[] KindsOf(SaveSelectScreen a_screen)
    {
        ItemBuffer rows = a_screen.GetMenuControl().GetEntryList();
        // Gives the entry kind of each row, in display order.
        return Enumerable.Range(0, rows.GetCount()).Select(i => ((SaveSlot)rows.GetItem(i)).GetSaveData().CharacterSelected).ToArray();
    }

    [Theory]
    [InlineData(TreasureHunt.EDifficulty.Normal, EntryKind.Locked, EntryKind.Locked)]
    [InlineData(TreasureHunt.EDifficulty.Hardcore, EntryKind.NewGame, EntryKind.Locked)]
    [InlineData(TreasureHunt.EDifficulty.Ironman, EntryKind.NewGame, EntryKind.NewGame)]
    public void TheHardcoreAndIronmanRowsOpenWithTheUnlockedDifficulty(TreasureHunt.EDifficulty a_unlocked, EntryKind a_hardcore, EntryKind a_ironman)
    {
        SaveSelectScreen list = OpenSaveList(a_unlocked, 1);

        // The rows are the Normal new-game row, then the Hardcore and Ironman rows, locked or open
        // according to the unlocked difficulty, then one saved-game row per folder.
        Assert.Equal(new[] { EntryKind.NewGame, a_hardcore, a_ironman, EntryKind.SavedGame }, KindsOf(list));
        ItemBuffer rows = list.GetMenuControl().GetEntryList();
        // The first three rows carry Normal, Hardcore and Ironman difficulty whether or not they
        // are locked.
        Assert.Equal(new[] { TreasureHunt.EDifficulty.Normal, TreasureHunt.EDifficulty.Hardcore, TreasureHunt.EDifficulty.Ironman }, Enumerable.Range(0, 3).Select(i => ((SaveSlot)rows.GetItem(i)).GetSaveData().Difficulty));
    }

    [Fact]
    public void PastStartingLivesSaveFoldersOnlyALockedRowHeadsTheSaves()
    {
        // With StartingLives folders, the first three rows are still NewGame, Locked, Locked.
        Assert.Equal(new[] { EntryKind.NewGame, EntryKind.Locked, EntryKind.Locked }, KindsOf(OpenSaveList(TreasureHunt.EDifficulty.Normal, GameTuning.StartingLives)).Take(3));

        SaveSelectScreen full = OpenSaveList(TreasureHunt.EDifficulty.Normal, GameTuning.StartingLives + 1);

        // One folder more leaves a single Locked row followed by all the saves; if StartingLives
        // were 3, that would be 5 rows.
        Assert.Equal(new[] { EntryKind.Locked }.Concat(Enumerable.Repeat(EntryKind.SavedGame, GameTuning.StartingLives + 1)), KindsOf(full));
        Assert.Equal(TreasureHunt.EDifficulty.Normal, ((SaveSlot)full.GetMenuControl().GetEntryList().GetItem(0)).GetSaveData().Difficulty);
    }

    [Fact]
    public void ALockedRowHasNoActionToStartAGame()
    {
        SaveSelectScreen list = OpenSaveList(TreasureHunt.EDifficulty.Normal, 0);
        // After binding 1, the active row must be a locked one.
        m_game.Press(KeyBindings.Keys[1]);
        Assert.Equal(EntryKind.Locked, ((SaveSlot)list.GetActiveMenu().Object).GetSaveData().CharacterSelected);

        m_game.Press(Keys.Enter);
        m_game.Press(KeyBindings.Keys[5]);
        m_game.Press(KeyBindings.Keys[8]);

        // Enter, binding 5 and binding 8 each leave the same list screen on top.
        Assert.Same(list, m_game.Top);
    }

    [Fact]
    public void ABlankWorldNameIsRefused()
    {
        OpenSaveList(TreasureHunt.EDifficulty.Normal, 0);
        m_game.Press(Keys.Enter);
        NameInputScreen input = Assert.IsType<NameInputScreen>(m_game.Top);
        m_game.Press(Keys.Back);
        m_game.Press(Keys.Enter);
        // An empty name is refused, and input stays on the name screen.
        Assert.Same(input, m_game.Top);

        m_game.Press(Keys.Space);
        m_game.Press();
        m_game.Press(Keys.Space);
        m_game.Press(Keys.Enter);

        Assert.Same(input, m_game.Top);
        // Two spaces are accepted as text but still refused, so a name made only of spaces counts
        // as blank.
        Assert.Equal("  ", NameInputScreen.Value);
    }
}

/// <summary>
/// Has no collection attribute and uses no harness.
/// </summary>
public sealed class SaveFolderNameTests
{
    [Fact]
    public void AWorldNameMadeSafeBecomesAFolderThatParsesBack()
    {
        string name = "my/world 2" + new string('x', 40);
        // CorrectString drops the '/' and cuts the name to 32 characters: "myworld 2" is 9
        // characters, followed by 23 x's.
        Helper.CorrectString(ref name, 32);
        Assert.Equal(("myworld 2" + new string('x', 40)).Substring(0, 32), name);

        RewardCodeInfo save = new RewardCodeInfo(TreasureHunt.EDifficulty.Ironman, string.Empty, name, "20240709181502", null, null, EntryKind.SavedGame);
        save.BuildKey();
        string parsedName = string.Empty;
        string parsedTime = string.Empty;
        TreasureHunt.EDifficulty parsedDifficulty = TreasureHunt.EDifficulty.Normal;
        DifficultyListControl.ParseEntry(save.Key, ref parsedName, ref parsedTime, ref parsedDifficulty);

        // The key is "T", then the name, then the fourteen-digit time, then "I" for Ironman.
        Assert.Equal("T" + name + "20240709181502I", save.Key);
        Assert.Equal(name, parsedName);
        Assert.Equal("20240709181502", parsedTime);
        Assert.Equal(TreasureHunt.EDifficulty.Ironman, parsedDifficulty);
        RewardCodeInfo row = new RewardCodeInfo(parsedDifficulty, save.Key, parsedName, parsedTime, null, null, EntryKind.SavedGame);
        // The time is split into four digits followed by five pairs of digits.
        Assert.Equal(new[] { "2024", "07", "09", "18", "15", "02" }, new[] { row.Year, row.Month, row.Day, row.Hour, row.Minute, row.Second });
    }
}
