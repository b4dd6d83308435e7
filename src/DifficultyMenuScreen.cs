/// <summary>
/// Difficulty menu with three icon entries, for Normal, Hardcore and Ironman in that order. Each
/// entry opens a DifficultyBackgroundScreen for its difficulty and for the game mode given at
/// construction. The entries show their text only while selected, and all three share one label
/// chosen by whether the mode is Local.
/// </summary>
internal sealed class DifficultyMenuScreen : Base.MenuScreen
{
	private GameMode gameMode;
	public DifficultyMenuScreen(GameMode mode, Base.IMenuEntriesLayouter menuEntriesLayouter) : base(menuEntriesLayouter)
	{
		this.gameMode = mode;
	}
	public override void LoadContent()
	{
		base.LoadContent();
		// The control-prompt icon follows the input device in use, keyboard or gamepad, and is
		// read once when content loads.
		string assetName = "textures/frontend/menuIconHaloControlsPAD";
		if (Base.InputState.ms_usingKeyboard)
		{
			assetName = "textures/frontend/menuIconHaloControlsKB";
		}
		string text;
		string text2;
		string text3;
		// All three entries get the same label; only the game mode changes which label is used.
		if (this.gameMode == GameMode.Local)
		{
			text = "-矿井-世界";
			text2 = "-矿井-世界";
			text3 = "-矿井-世界";
		}
		else
		{
			text = "所有世界";
			text2 = "所有世界";
			text3 = "所有世界";
		}
		Base.MenuEntryIconWithText menuEntryIconWithText = new Base.MenuEntryIconWithText(this.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("textures/frontend/menuIcon_EasyScore"), this.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(assetName), text, this.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1);
		menuEntryIconWithText.TextOnlyIfSelected = true;
		menuEntryIconWithText.FontScale = 1f;
		menuEntryIconWithText.SelectedColor = Microsoft.Xna.Framework.Color.White;
		Base.MenuEntryIconWithText menuEntryIconWithText2 = new Base.MenuEntryIconWithText(this.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("textures/frontend/menuIcon_MediumScore"), this.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(assetName), text2, this.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1);
		menuEntryIconWithText2.TextOnlyIfSelected = true;
		menuEntryIconWithText2.FontScale = 1f;
		menuEntryIconWithText2.SelectedColor = Microsoft.Xna.Framework.Color.White;
		Base.MenuEntryIconWithText menuEntryIconWithText3 = new Base.MenuEntryIconWithText(this.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("textures/frontend/menuIcon_HardScore"), this.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(assetName), text3, this.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1);
		menuEntryIconWithText3.TextOnlyIfSelected = true;
		menuEntryIconWithText3.FontScale = 1f;
		menuEntryIconWithText3.SelectedColor = Microsoft.Xna.Framework.Color.White;
		// Each handler passes on the player index from the event together with its own difficulty;
		// the game mode comes from the field set in the constructor.
		menuEntryIconWithText.Selected += delegate(object sender, Base.PlayerIndexEventArgs e)
		{
			this.OpenDifficultyScreen(sender, e, GameDifficulty.Normal);
		};
		menuEntryIconWithText2.Selected += delegate(object sender, Base.PlayerIndexEventArgs e)
		{
			this.OpenDifficultyScreen(sender, e, GameDifficulty.Hardcore);
		};
		menuEntryIconWithText3.Selected += delegate(object sender, Base.PlayerIndexEventArgs e)
		{
			this.OpenDifficultyScreen(sender, e, GameDifficulty.Ironman);
		};
		// Entries appear in the menu in the order they are added here.
		base.MenuEntries.Add(menuEntryIconWithText);
		base.MenuEntries.Add(menuEntryIconWithText2);
		base.MenuEntries.Add(menuEntryIconWithText3);
	}
	private void OpenDifficultyScreen(object sender, Base.PlayerIndexEventArgs e, GameDifficulty difficulty)
	{
		// The new screen is pushed under this screen's controlling player, while the screen itself
		// receives the index of the player who made the selection.
		base.ScreenManager.AddScreen(new DifficultyBackgroundScreen(e.PlayerIndex, difficulty, this.gameMode), base.ControllingPlayer);
	}
}
