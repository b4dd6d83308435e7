using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Treasure_Hunt10;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One running TreasureHuntGame (under Xvfb) shared by the tests of the "Game" collection. Saves go to a
// temporary folder. Input is handed to the top screen the way ScreenManager.Update does it, from an
// InputState of the game's own kind whose keyboard states the test sets.
public sealed class GameHarness : IDisposable
{
    public readonly TreasureHuntGame Game;
    public readonly ScreenManager Screens;

    public GameHarness()
    {
        // A fresh folder for each run, set before the game exists, so saves from the game's start
        // land in it too. Dispose deletes it with everything in it.
        Serializer.RootPath = Path.Combine(Path.GetTempPath(), "treasurehunt-tests-" + Guid.NewGuid().ToString("N"));
        Game = new TreasureHuntGame();
        // Each frame is capped at one step; Frames relies on this.
        Game.MaxElapsedTime = Game.TargetElapsedTime;
        // The first frame initializes the game and its components. Single throws unless there is
        // exactly one ScreenManager among them.
        Game.RunOneFrame();
        Screens = Game.Components.OfType<ScreenManager>().Single();
    }

    // Frames of exactly one update each (the game's 30 fps step; MaxElapsedTime is that step): a slow machine or a
    // slow draw makes no catch-up updates, so that what a test sees after n frames does not depend on its speed.
    public void Frames(int a_count)
    {
        for (int i = 0; i < a_count; i++)
        {
            Game.RunOneFrame();
        }
    }

    public GameScreen Top
    {
        get
        {
            // Screens that are exiting or transitioning off are passed over, so the top is the
            // screen that takes input next. Last throws if no screen qualifies.
            return Screens.GetScreens().Last(s => !s.IsExiting && (s.ScreenState == ScreenState.TransitionOn || s.ScreenState == ScreenState.Active));
        }
    }

    public T Find<T>() where T : GameScreen
    {
        // Null when no live screen of that type exists.
        return Screens.GetScreens().OfType<T>().LastOrDefault(s => !s.IsExiting);
    }

    // The entries of a menu screen (MenuScreen.MenuEntries is protected).
    public static IList<MenuEntryBase> Entries(MenuScreen a_screen)
    {
        // The property is looked up by name, so renaming MenuEntries makes GetProperty return null
        // and this line throw.
        return (IList<MenuEntryBase>)typeof(MenuScreen).GetProperty("MenuEntries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_screen);
    }

    // A key goes down on this frame (it was up on the last one), then the game runs a few frames.
    public void Press(params Keys[] a_keys)
    {
        // Every player's last state is all keys up and the current state holds a_keys, so each key
        // counts as newly pressed. HandleInput is called directly, because InputState.Update would
        // replace these states with the real keyboard's.
        InputState input = Screens.CreateInputState();
        for (int i = 0; i < InputState.MaxInputs; i++)
        {
            input.LastKeyboardStates[i] = new KeyboardState();
            input.CurrentKeyboardStates[i] = new KeyboardState(a_keys);
        }
        Top.HandleInput(input);
        Frames(3);
    }

    // Keys held down on MonoGame's own keyboard (the list its DesktopGL platform fills from key events), so that
    // the game reads them through InputState.Update as it reads a player's keys, for a number of frames.
    public void Hold(int a_frames, params Keys[] a_keys)
    {
        // A private static field of MonoGame looked up by name. If the field is missing, GetValue
        // is called on null and throws.
        List<Keys> down = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        down.AddRange(a_keys);
        try
        {
            Frames(a_frames);
        }
        finally
        {
            // Runs even if a frame throws, so no key stays down for later tests that share this
            // game. Remove takes one occurrence of each added key, so keys already down before the
            // call stay down.
            foreach (Keys key in a_keys)
            {
                down.Remove(key);
            }
        }
    }

    // The hero of the game screen on top.
    public TreasureHero Hero
    {
        get
        {
            // Throws if there is no live GameplayScreen or the field has another name.
            FieldInfo hero = typeof(TreasureHunt.GameplayScreen).GetField("hero", BindingFlags.Instance | BindingFlags.NonPublic);
            return (TreasureHero)hero.GetValue(Find<TreasureHunt.GameplayScreen>());
        }
    }

    // Back to what the game shows after its start: the main menu over its background.
    public void ResetToMainMenu()
    {
        foreach (GameScreen screen in Screens.GetScreens())
        {
            Screens.RemoveScreen(screen);
        }
        // The background goes first, so the menu is added over it and becomes Top.
        Screens.AddScreen(new MainMenuScreen2(), null);
        Screens.AddScreen(new MainMenuScreen(new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2)), null);
        // One second at 30 fps, for the transitions to finish.
        Frames(30);
    }

    // A new world as SaveSlot.CreateWorld makes it, loaded as SaveSelectScreen.BeginGameLoading does,
    // run until the game screen is up.
    public TreasureHunt.GameplayScreen StartNewGame(string a_worldName, TreasureHunt.EDifficulty a_difficulty)
    {
        ResetToMainMenu();
        SaveStorage.CurrentSave = new RewardCodeInfo(a_difficulty, string.Empty, a_worldName, string.Empty, null, null, EntryKind.SavedGame);
        GameTuning.SeedText = SaveStorage.CurrentSave.Seed;
        SaveSelectScreen.BeginGameLoading(Screens, null, new PlayerIndexEventArgs(PlayerIndex.One), SaveStorage.CurrentSave);
        // Waits at most 300 frames, about 10 s. If loading is still running, the IsType below
        // fails the test instead of it hanging.
        for (int i = 0; i < 300 && !(Top is TreasureHunt.GameplayScreen); i++)
        {
            Frames(1);
        }
        return Assert.IsType<TreasureHunt.GameplayScreen>(Top);
    }

    // What a new start of the program does with the saved progression: TreasureHuntGame reads it
    // (OnGetFullscreen), GameServices.Initialize registers the rewards on it, then the options are applied.
    // The banner component the rewards manager adds is already running: the second one is taken out.
    public void Restart()
    {
        SaveStorage.LoadProgression();
        // The count before Initialize is the index where the new banner is appended. RemoveAt
        // relies on Initialize adding exactly one component.
        int components = Game.Components.Count;
        GameServices.GetAchievementManager().Initialize(Screens, Game.Content);
        Game.Components.RemoveAt(components);
        SaveStorage.ApplyOptions();
    }

    // The level of the game screen (GameplayScreen keeps it private).
    public HomeLevel Level
    {
        get
        {
            FieldInfo level = typeof(TreasureHunt.GameplayScreen).GetField("level", BindingFlags.Instance | BindingFlags.NonPublic);
            return (HomeLevel)level.GetValue(Find<TreasureHunt.GameplayScreen>());
        }
    }

    // A new Normal game for a plain hero without the tutorial at start (the caller puts the option back), run until
    // he has landed.
    public TreasureHero StartWithoutTutorial(string a_worldName)
    {
        // A static profile option, so it outlives this game for every later test in the
        // collection.
        SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart = false;
        TreasureHero.CurrentSave = new MenuItemData(new HairStyle(new int[9], 0), "Hero");
        StartNewGame(a_worldName, TreasureHunt.EDifficulty.Normal);
        Settle();
        return Hero;
    }

    // Runs until the hero has landed and closes the help the landing may show.
    public void Settle()
    {
        Frames(30);
        DismissHelp();
    }

    // Closes the help popups (HelpScreen) the game shows over the game screen, as Enter does.
    public void DismissHelp()
    {
        // Limited to 10 presses, so a help screen that never closes cannot stall the test.
        for (int i = 0; i < 10 && Top is HelpScreen; i++)
        {
            Press(Keys.Enter);
        }
    }

    public void Dispose()
    {
        Game.Exit();
        if (Directory.Exists(Serializer.RootPath))
        {
            Directory.Delete(Serializer.RootPath, true);
        }
    }
}

/// <summary>
/// xUnit builds one GameHarness for all classes marked [Collection("Game")] and disposes it after
/// the last of them. Tests therefore see state left by earlier ones.
/// </summary>
[CollectionDefinition("Game")]
public sealed class GameCollection : ICollectionFixture<GameHarness>
{
}
