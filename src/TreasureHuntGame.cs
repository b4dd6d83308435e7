/*
 * Game class that runs at 30 frames per second and reads the fullscreen option from saved
 * progression. Initialize sets up services, audio, trial state and ending resources, then pushes
 * the main menu screens. Create_Difficulty_Screen starts a new save for a chosen difficulty and
 * copies its seed into GameTuning.SeedText, from which reward codes are hashed. On exit the base
 * handler runs before the save hook.
 */
using System;
using PlatformanceBase;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using Base;
using BaseDataTypes;

public sealed class TreasureHuntGame: PlatformanceBaseGame
{
    public TreasureHuntGame()
        : base(EFps.FPS30)
    {
    }

    protected override bool OnGetFullscreen()
    {
        // Loading first means the fullscreen flag reflects the saved options rather than whatever
        // SaveStorage held before.
        SaveStorage.LoadProgression();
        return SaveStorage.TreasureHuntData.Options.FullScreen;
    }

    protected override ScreenManager CreateScreenManager(Game game)
    {
        return new GameScreenManager(this);
    }

    protected override void Initialize()
    {
        // Services must be ready before the trigger classes are touched, because their static menu
        // entries fetch the dynamic menu manager from GameServices.
        GameServices.Initialize(screenManager, this.GraphicsDevice, this.Content);

        base.Initialize();

        GameAudio.InitializeAudio(this.Content);

        SetRealMarketPlace(true);
        // Outside trial mode, the handler used when leaving trial mode runs right away.
        if (!Base.GameStateManagementGame.IsTrialMode())
        {
            Base.GameStateManagementGame.OnExitingTrialMode(this);
        }
        
        PlatformanceCompletionEnum.m_Creator = new EndingCompletionEnumCreator();
        EndResultScreen.OutcomeTextures = new string[]
            {
                "textures/backgrounds/ends/gameOver/Ghost"
                ,"textures/backgrounds/ends/gameOver/leaveActress"
                ,"textures/backgrounds/ends/gameOver/snakeRoom"
                ,"textures/backgrounds/ends/gameOver/lavaSprings"
                ,"textures/backgrounds/ends/gameOver/tower"
                ,"textures/backgrounds/ends/gameOver/mineDigger"
                ,"textures/backgrounds/ends/gameOver/poolWheel"
                ,"textures/backgrounds/ends/gameOver/poolDoor"
                ,"textures/backgrounds/ends/gameOver/platforms"
                ,"textures/backgrounds/ends/gameOver/boulder"
                ,"textures/backgrounds/ends/gameOver/circus"
                ,"textures/backgrounds/ends/gameOver/leaveActress"
            };
        EndResultScreen.ChallengeTexturePath = "textures/backgrounds/ends/demoOver/demoOver";

        screenManager.AddScreen(new MainMenuScreen2(), null);

        Create_MainMenu();
    }

    protected override Highscores2.Storage AttachStorage(Game a_game, bool a_autosave) 
    {
        return DefaultHighscoreStorage.Create(this, false);
    }

    protected override void OnExiting(object sender, ExitingEventArgs args)
    {
        base.OnExiting(sender, args);

        SaveStorage.ReservedHook();
    }

    private void Create_Difficulty_Screen(TreasureHunt.EDifficulty a_diff)
    {
        SaveStorage.CurrentSave = new RewardCodeInfo(a_diff, string.Empty, GameTuning.ProjectName, string.Empty, null, null, EntryKind.None);

        IMenuEntriesLayouter t_MenuEntryLayouter = null;
        t_MenuEntryLayouter = new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoCancelPopup2);

        bool lockTaken = false;
        object o = null;
        try
        {
            // The lock is taken on the current seed string, and that object is kept in o because
            // SeedText is reassigned inside. Exit must release that same object, and lockTaken
            // ensures that Exit runs only if Enter succeeded.
            System.Threading.Monitor.Enter((o = GameTuning.SeedText), ref lockTaken);
            GameTuning.SeedText = SaveStorage.CurrentSave.Seed;
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(o);
            }
        }

        screenManager.AddScreen(new HeroCustomizeScreen(GameDifficulty.Normal, t_MenuEntryLayouter), PlayerIndex.One);
    }

    private void Create_MainMenu()
    {
        IMenuEntriesLayouter t_MenuEntryLayouter = null;

        if (Base.GameStateManagementGame.IsTrialMode())
        {
            t_MenuEntryLayouter = new GridMenuLayouter(1,
                220,
                LayoutConstants.DefaultRowSpacing,
                LayoutConstants.OkPopup2);
        }
        else
        {
            t_MenuEntryLayouter = new GridMenuLayouter(1, 
                220,
                LayoutConstants.DefaultRowSpacing,
                LayoutConstants.OkPopup2);
        }
        screenManager.AddScreen(new MainMenuScreen(t_MenuEntryLayouter), null);

        // Music starts only when the media player is neither playing nor paused, so coming back to
        // the menu does not restart a track that is already running.
        if (BaseAudio.MediaPlayerIsPlaying() == false && BaseAudio.MediaPlayerIsPaused() == false)
        {
            BaseAudio.Instance.PlayMusic(0);
            SaveStorage.ApplyOptions();
        }
    }    
}
