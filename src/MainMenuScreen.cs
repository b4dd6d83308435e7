/*
 * Builds the main menu. LoadContent creates icon-with-text entries whose halo texture depends on
 * whether keyboard input was active at load time, and wires them to handlers that push sub-screens
 * onto the screen manager. It then adds play, highscores, options, info and exit to the menu in
 * that order. Backing out asks for confirmation before exiting the game. The constructor stops the
 * music, and Update starts track 0 on its first call, guarded by musicStarted. While keyboard
 * input is in use, Draw adds a hint image at a fixed position over the menu.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Highscores2;
using PlatformanceBase;
using Base;
using Microsoft.Xna.Framework.Input;
using System.Diagnostics;

internal sealed class MainMenuScreen : BuyGameMenuScreen
{
	private MenuEntryIconWithText buyGameEntry;

	private Texture2D keyboardHintTexture;

	/// <summary>
	/// Stays false until the first Update starts the menu music, which keeps PlayMusic from being
	/// called every frame.
	/// </summary>
	private bool musicStarted;


	public MainMenuScreen(IMenuEntriesLayouter imenuEntriesLayouter_0) : base(imenuEntriesLayouter_0)
	{

		this.musicStarted = false;
		PlatformanceBaseAudio.Instance.StopMusic();
	}

	public override void LoadContent()
	{
		base.LoadContent();
		// The halo path is fixed here, so switching input device after loading does not swap the
		// entry halos.
		string path = "textures/frontend/menuIconHaloControlsPAD";
		if (InputState.ms_usingKeyboard)
		{
			path = "textures/frontend/menuIconHaloControlsKB";
		}
		// Loaded whatever the input mode, because Draw checks the mode on every frame and may need
		// the texture later.
		this.keyboardHintTexture = base.Content.Load<Texture2D>("textures/frontend/playBestGamepad");
		// Every entry shares the halo, font and heading layout, and shows its text in white only
		// while selected.
		MenuEntryIconWithText menuEntryIconWithText = new MenuEntryIconWithText(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Play"), base.Content.Load<Texture2D>(path), "开始冒险", base.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1)
		{
			TextOnlyIfSelected = true,
			FontScale = 1f,
			SelectedColor = Color.White
		};
		MenuEntryIconWithText menuEntryIconWithText2 = new MenuEntryIconWithText(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Score"), base.Content.Load<Texture2D>(path), "排行榜", base.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1)
		{
			TextOnlyIfSelected = true,
			FontScale = 1f,
			SelectedColor = Color.White
		};
		MenuEntryIconWithText menuEntryIconWithText3 = new MenuEntryIconWithText(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Options"), base.Content.Load<Texture2D>(path), "音乐，控制，全屏", base.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1)
		{
			TextOnlyIfSelected = true,
			FontScale = 1f,
			SelectedColor = Color.White
		};
		MenuEntryIconWithText menuEntryIconWithText4 = new MenuEntryIconWithText(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Eldanex"), base.Content.Load<Texture2D>(path), "Eldanex Gaming介绍", base.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1)
		{
			TextOnlyIfSelected = true,
			FontScale = 1f,
			SelectedColor = Color.White
		};
		MenuEntryIconWithText menuEntryIconWithText5 = new MenuEntryIconWithText(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Rewards"), base.Content.Load<Texture2D>(path), "查看你的成就", base.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1)
		{
			TextOnlyIfSelected = true,
			FontScale = 1f,
			SelectedColor = Color.White
		};
		MenuEntryIconWithText menuEntryIconWithText6 = new MenuEntryIconWithText(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Steam"), base.Content.Load<Texture2D>(path), "在Steam上矿井激战", base.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1)
		{
			TextOnlyIfSelected = true,
			FontScale = 1f,
			SelectedColor = Color.White
		};
		MenuEntryIconWithText menuEntryIconWithText7 = new MenuEntryIconWithText(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Credits"), base.Content.Load<Texture2D>(path), "晨风汉化", base.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1)
		{
			TextOnlyIfSelected = true,
			FontScale = 1f,
			SelectedColor = Color.White
		};
		MenuEntryIconWithText menuEntryIconWithText8 = new MenuEntryIconWithText(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Exit"), base.Content.Load<Texture2D>(path), "退出游戏", base.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1)
		{
			TextOnlyIfSelected = true,
			FontScale = 1f,
			SelectedColor = Color.White
		};
		menuEntryIconWithText.Selected += new EventHandler<PlayerIndexEventArgs>(menuEntryIconWithText_Selected);
		menuEntryIconWithText3.Selected += new EventHandler<PlayerIndexEventArgs>(OnOptionsSelected);
		menuEntryIconWithText2.Selected += new EventHandler<PlayerIndexEventArgs>(OnHighscoresSelected);
		menuEntryIconWithText4.Selected += new EventHandler<PlayerIndexEventArgs>(OnEldanexInfoSelected);
		menuEntryIconWithText5.Selected += new EventHandler<PlayerIndexEventArgs>(OnAchievementsSelected);
		menuEntryIconWithText6.Selected += new EventHandler<PlayerIndexEventArgs>(OnSteamPageSelected);
		menuEntryIconWithText7.Selected += new EventHandler<PlayerIndexEventArgs>(OnCreditsSelected);
		// The exit entry is wired to the inherited cancel handler rather than a local one.
		menuEntryIconWithText8.Selected += new EventHandler<PlayerIndexEventArgs>(base.OnCancel);
		// The order of these adds sets the order of the entries in MenuEntries.
		base.MenuEntries.Add(menuEntryIconWithText);
		base.MenuEntries.Add(menuEntryIconWithText2);
		base.MenuEntries.Add(menuEntryIconWithText3);
		base.MenuEntries.Add(menuEntryIconWithText4);
		base.MenuEntries.Add(menuEntryIconWithText8);
		// In trial mode loading stops here. Otherwise, if no highscore network instance exists,
		// the exit-trial routine is run with the game.
		if (GameStateManagementGame.IsTrialMode())
		{
			return;
		}
		if (Highscores2.Network.Instance == null)
		{
			GameStateManagementGame.OnExitingTrialMode(base.ScreenManager.Game);
		}
	}

	private void menuEntryIconWithText_Selected(object sender, PlayerIndexEventArgs e)
	{
		IMenuEntriesLayouter layouter;
		// A new layouter is built on each selection, so every pushed sub-screen gets its own
		// instance.
		layouter = new GridMenuLayouter(1, 180, 180, LayoutConstants.OkPopup1);
		base.ScreenManager.AddScreen(new SaveSelectScreen(e.PlayerIndex, layouter), e.PlayerIndex);
	}

	private void OnOptionsSelected(object sender, PlayerIndexEventArgs e)
	{
		IMenuEntriesLayouter layouter;
		layouter = new GridMenuLayouter(1, 100, 164, LayoutConstants.OkPopup1);
		base.ScreenManager.AddScreen(new OptionsMenuScreen(layouter), e.PlayerIndex);
	}

	private void OnEldanexInfoSelected(object sender, PlayerIndexEventArgs e)
	{
		IMenuEntriesLayouter layouter;
		layouter = new NeutralMenuLayouter();
		base.ScreenManager.AddScreen(new EldanexInfoScreen(layouter), e.PlayerIndex);
	}

	private void OnAchievementsSelected(object sender, PlayerIndexEventArgs e)
	{
		IMenuEntriesLayouter layouter;
		layouter = new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoAbovePopup1);
		base.ScreenManager.AddScreen(new AchievementsScreen(e.PlayerIndex, layouter), e.PlayerIndex);
	}

	private void OnSteamPageSelected(object sender, PlayerIndexEventArgs e)
	{
        // Opening the page is wrapped in TRY_CATCH with an empty catch delegate, so this handler
        // does no recovery of its own if the process cannot start. The string passed with it
        // labels the call.
        ExceptionHandler.TRY try_ = new ExceptionHandler.TRY(delegate()
        {
            Process.Start("http://steamcommunity.com/sharedfiles/filedetails/?id=92963567");
        });
        ExceptionHandler.TRY_CATCH(try_, new ExceptionHandler.CATCH(delegate(Exception exception)
        {
        }), "MainMenu.OpenGreenlightPage");
	}

	private void OnCreditsSelected(object sender, PlayerIndexEventArgs e)
	{
		IMenuEntriesLayouter layouter;
		layouter = new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoCancelPopup2);
		// Unlike the other handlers, this one pushes the screen through the dynamic menu manager's
		// screen manager rather than this screen's own.
		GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(new CreditsScreen(layouter), e.PlayerIndex);
	}

	private void OnHighscoresSelected(object sender, PlayerIndexEventArgs e)
	{
		IMenuEntriesLayouter layouter;
		layouter = new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2);
		base.ScreenManager.AddScreen(new WorldSelectScreen(layouter), e.PlayerIndex);
	}

	protected void HandleBuyGame(object sender, PlayerIndexEventArgs e)
	{
		base.BuyGame(e.PlayerIndex);
	}

	protected override void OnCancel(PlayerIndex playerIndex)
	{
		// Backing out does not exit directly. The game exits only when the confirmation screen
		// raises Accepted.
		MessageMenuScreen messageMenuScreen = new MessageMenuScreen("在此结束任务 ？！！", "TreasureHuntFONT_100");
		messageMenuScreen.Accepted += new EventHandler<PlayerIndexEventArgs>(this.OnExitAccepted);
		base.ScreenManager.AddScreen(messageMenuScreen, playerIndex);
	}

	private void OnExitAccepted(object sender, PlayerIndexEventArgs e)
	{
		base.ScreenManager.Game.Exit();
	}

	public override void Draw(GameTime gameTime)
	{
		base.Draw(gameTime);
		if (InputState.ms_usingKeyboard)
		{
			SpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
			byte alpha;
			alpha = base.TransitionAlpha;
			Color color = new Color((int)alpha, (int)alpha, (int)alpha);
			spriteBatch.Begin();
			// Drawn after base.Draw so it lies over the entries. It is placed at its own size with
			// its top-left corner at 1158, 597, and faded by the same grey tint as the entries'
			// transition.
			spriteBatch.Draw(this.keyboardHintTexture, new Rectangle(1158, 597, this.keyboardHintTexture.Width, this.keyboardHintTexture.Height), color);
			spriteBatch.End();
		}
		
	}

    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        // Music starts on the first update rather than in the constructor, which only stops
        // whatever was already playing.
        if (!this.musicStarted)
        {
            BaseAudio.Instance.PlayMusic(0);
            this.musicStarted = true;
        }
        if (this.buyGameEntry != null && !GameStateManagementGame.IsTrialMode())
        {
            base.MenuEntries.Remove(this.buyGameEntry);
            this.buyGameEntry = null;
            this.m_selectedEntry--;
            if (this.m_selectedEntry < 0)
            {
                this.m_selectedEntry = 0;
            }
            GameStateManagementGame.OnExitingTrialMode(base.ScreenManager.Game);
        }
    }
}
