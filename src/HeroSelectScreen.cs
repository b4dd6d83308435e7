/*
 * A menu screen with one pulsing "next" icon. Selecting that icon or cancelling the screen both
 * hand control to LoadingScreen.Load, passing a MainMenuScreen2 and a MainMenuScreen built with a
 * grid layouter. The constructor stores the hero and difficulty it is given and reads two time
 * values. The icon and its handler exist only after LoadContent has run.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;
using PlatformanceBase;

sealed class HeroSelectScreen : MenuScreen
{
	private Hero hero;

	private GameDifficulty difficulty;

	private int timePart1;

	private int timePart2;

	public HeroSelectScreen(IMenuEntriesLayouter layouter, GameDifficulty a_difficulty, Hero a_hero)
		: base(layouter)
	{
		this.hero = a_hero;
		this.difficulty = a_difficulty;
		// Both time fields are filled through out parameters once, when the screen is constructed.
		Base.Time.Get(out this.timePart1, out this.timePart2);
	}

	public override void LoadContent()
	{
		base.LoadContent();
		MenuEntryIcon next = new MenuEntryIcon(base.Content.Load<Texture2D>("textures/frontend/menuIcon_Next"), base.Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
		next.IsPulsing = true;
		// Selecting the icon raises Selected, which is routed to OnNextSelected.
		next.Selected += new EventHandler<PlayerIndexEventArgs>(this.OnNextSelected);
		base.MenuEntries.Add(next);
	}

	private void OnNextSelected(object sender, PlayerIndexEventArgs e)
	{
		GridMenuLayouter layouter = (
			GameStateManagementGame.IsTrialMode() 
			? new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2) 
			: new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2)
			);
		ScreenManager screenManager = base.ScreenManager;
		bool doSomethingElse_ = false;
		PlayerIndex? playerIndex_ = null;
		string message = "";
		string fontName = "TreasureHuntFONT_100";
		GameScreen[] backgroundScreens_ = new GameScreen[] {
			new MainMenuScreen2(),
			new MainMenuScreen(layouter)
		};
		LoadingScreen.Load(screenManager, doSomethingElse_, playerIndex_, message, fontName, backgroundScreens_);
	}

	protected override void OnCancel(PlayerIndex playerIndex)
	{
		// Cancel uses a six-column layouter with yes/no popup constants, where the next path uses
		// a single-column OK popup. Trial mode decides which popup constant is passed.
		GridMenuLayouter layouter = (
			GameStateManagementGame.IsTrialMode()
			? new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoPopup3)
			: new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoPopup2)
			);
		ScreenManager screenManager = base.ScreenManager;
		bool doSomethingElse_ = false;
		PlayerIndex? playerIndex_ = null;
		string message = "";
		string fontName = "TreasureHuntFONT_100";
		GameScreen[] backgroundScreens_ = new GameScreen[]
		{
			new MainMenuScreen2(),
			new MainMenuScreen(layouter)
		};
		LoadingScreen.Load(screenManager, doSomethingElse_, playerIndex_, message, fontName, backgroundScreens_);
	}

	public override void Draw(GameTime gameTime)
	{
		base.Draw(gameTime);
	}
}
