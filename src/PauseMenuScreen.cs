/*
 * A popup pause menu that pauses music and game time as soon as it is constructed. Its cancel
 * override resumes both. It lists resume, music, hint toggle, controls and quit entries. Quitting
 * asks for confirmation, then stops the music and loads the main menu screens through the loading
 * screen.
 */
using System.Collections.Generic;
using PlatformanceBase;
using PlatformBase;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

internal sealed class PauseMenuScreen : BuyGameMenuScreen
{
    private MusicMenuEntry musicEntry;

    private HintToggleEntry hintEntry;

    private MenuEntryText buyGameEntry;

    private TreasureHero hero;

    /// <summary>
    /// Music and Time are paused here, before LoadContent runs; the OnCancel override resumes them.
    /// </summary>
    public PauseMenuScreen(IMenuEntriesLayouter layouter, TreasureHero hero) : base(layouter)
    {
        this.hero = hero;
        PlatformanceBaseAudio.Instance.PauseMusic();
        Time.Pause();
        base.IsPopup = true;
    }

    public override void LoadContent()
    {
        base.LoadContent();
        // Every entry uses the same font asset and size 22.
        MenuEntryText resumeEntry = new MenuEntryText("返回游戏", this.Content.Load<SpriteFont>("TreasureHuntFONT_100"), 22);
        this.musicEntry = new MusicMenuEntry(this.Content.Load<SpriteFont>("TreasureHuntFONT_100"), 22);
        this.hintEntry = new HintToggleEntry(this.Content.Load<SpriteFont>("TreasureHuntFONT_100"), 22, this.hero);
        MenuEntryText quitEntry = new MenuEntryText("退出游戏", this.Content.Load<SpriteFont>("TreasureHuntFONT_100"), 22);
        MenuEntryText debugEntry = new MenuEntryText("切换调试信息", this.Content.Load<SpriteFont>("TreasureHuntFONT_100"), 22);
        MenuEntryText controlsEntry = new MenuEntryText("控制列表", this.Content.Load<SpriteFont>("TreasureHuntFONT_100"), 22);
        // Resume is wired to the base class cancel handler, while the other entries get handlers
        // from this class.
        resumeEntry.Selected += base.OnCancel;
        quitEntry.Selected += this.OnQuitSelected;
        debugEntry.Selected += this.ToggleDebugInfo;
        controlsEntry.Selected += this.OnControlsSelected;
        // Entries appear in the order they are added: resume, music, hints, controls, quit.
        base.MenuEntries.Add(resumeEntry);
        base.MenuEntries.Add(this.musicEntry);
        base.MenuEntries.Add(this.hintEntry);
        base.MenuEntries.Add(controlsEntry);
        base.MenuEntries.Add(quitEntry);
    }

    private void OnQuitSelected(object sender, PlayerIndexEventArgs e)
    {
        // Only Accepted is subscribed, so nothing in this class reacts when the question is
        // refused.
        MessageMenuScreen messageMenuScreen = new MessageMenuScreen("不搜寻宝藏了？", "TreasureHuntFONT_100");
        messageMenuScreen.Accepted += this.OnQuitConfirmed;
        base.ScreenManager.AddScreen(messageMenuScreen, base.ControllingPlayer);
    }

    private void OnControlsSelected(object sender, PlayerIndexEventArgs e)
    {
        IMenuEntriesLayouter layouter = new GridMenuLayouter(1, 180, 180, LayoutConstants.OkPopup1);
        // The controls screen opens for the player who made the selection.
        base.ScreenManager.AddScreen(new KeyboardControlsScreen(layouter), e.PlayerIndex);
    }

    private void OnAchievementsSelected(object sender, PlayerIndexEventArgs e)
    {
        IMenuEntriesLayouter layouter = new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoAbovePopup1);
        base.ScreenManager.AddScreen(new AchievementsScreen(e.PlayerIndex, layouter), e.PlayerIndex);
    }

    /// <summary>
    /// Runs the base cancel first, then resumes the music and time that the constructor paused.
    /// </summary>
    protected override void OnCancel(PlayerIndex playerIndex)
    {
        base.OnCancel(playerIndex);
        PlatformanceBaseAudio.Instance.ResumeMusic();
        Time.Resume();
    }

    protected void ToggleDebugInfo(object sender, PlayerIndexEventArgs e)
    {
        // Flips the static debug-draw flag on ScreenManager.
        ScreenManager.ms_drawDebug = !ScreenManager.ms_drawDebug;
    }

    protected void OnBuyGameSelected(object sender, PlayerIndexEventArgs e)
    {
        this.BuyGame(e.PlayerIndex);
    }

    /// <summary>
    /// Stops the music, then passes the loading screen the two main menu screens to load.
    /// </summary>
    private void OnQuitConfirmed(object sender, PlayerIndexEventArgs e)
    {
        PlatformanceBaseAudio.Instance.StopMusic();
        IMenuEntriesLayouter layouter;
        if (GameStateManagementGame.IsTrialMode())
        {
            layouter = new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2);
        }
        else
        {
            layouter = new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2);
        }
        // default(PlayerIndex?) is null, so no player index is passed to the loader.
        LoadingScreen.Load(base.ScreenManager, false, default(PlayerIndex?), string.Empty, "TreasureHuntFONT_100", new GameScreen[]
        {
            new MainMenuScreen2(),
            new MainMenuScreen(layouter)
        });
    }

    public override void Draw(GameTime gameTime)
    {
        // Dims the gameplay behind the popup before the menu draws on top.
        base.ScreenManager.FadeBackBufferToBlack(base.TransitionAlpha * 2 / 3);
        base.Draw(gameTime);
    }

    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        if (this.buyGameEntry != null && !GameStateManagementGame.IsTrialMode())
        {
            base.MenuEntries.Remove(this.buyGameEntry);
            this.buyGameEntry = null;
            GameStateManagementGame.OnExitingTrialMode(base.ScreenManager.Game);
        }
    }
}
