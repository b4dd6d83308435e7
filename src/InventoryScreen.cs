/*
 * Shows the hero's bag as a list, with a second list for the home safe or the shop stock depending
 * on the screen mode, plus menus built for the selected item, the active firearm and the save. The
 * constructor captures the hero, the mode, the home level and a difficulty label. LoadContent then
 * loads the textures and fonts and calls CreateControls, which builds the lists, subscribes events
 * and builds the menus. HandleInput sends keys to whichever list focusedMode names, and left/right
 * input moves focus and rebuilds the item menu. Draw layers lists, background, menus, counts,
 * statistics, coins and the tutorial overlay, and the static exitRequested flag closes the screen
 * on the next Update.
 */
using System;
using Base;
using Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using TreasureHunt;

public sealed partial class InventoryScreen : GameScreen
{
	private SpriteFont largeFont;

	private SpriteFont mediumFont;

	private SpriteFont smallFont;

	private GamePadState previousGamePadState;

	/// <summary>
	/// Keyboard state from the end of the last HandleInput call, compared with the current state to
	/// detect a key release.
	/// </summary>
	private KeyboardState previousKeyboardState;

	/// <summary>
	/// Shared by all instances: a constructor given a player overwrites it, and CreateControls
	/// reads its Value for every list it builds.
	/// </summary>
	public static PlayerIndex? DefaultPlayerIndex = new PlayerIndex?(PlayerIndex.One);

	private TreasureHero hero;

	/// <summary>
	/// Fixed at construction; it picks the background texture, which second list exists and which
	/// container counts and statistics are drawn.
	/// </summary>
	private MenuKind screenMode;

	private HomeLevel homeLevel;

	private SaveListControl bagControl;

	private SaveListControl secondaryControl;

	/// <summary>
	/// Static so other code can ask the open screen to close; Update exits and clears it, so one
	/// request closes one screen.
	/// </summary>
	public static bool exitRequested = false;

	private DynamicMenu itemMenu;

	private DynamicMenu targetMenu;

	private DynamicMenu globalMenu;

	/// <summary>
	/// Inventory means the bag list has focus; after a left switch it equals screenMode, so Storage
	/// or Shop means the second list has focus.
	/// </summary>
	private MenuKind focusedMode;

	private Texture2D backgroundTexture;

	private Texture2D preShopTexture;

	private Texture2D preSafeTexture;

	private Texture2D preInventoryTexture;

	/// <summary>
	/// Scale and row height are passed unchanged to every SaveListControl built in CreateControls.
	/// </summary>
	private static float ControlScale = 0.5f;

	private static int ControlRowHeight = 30;

	private int openInteriorCount;

	public string DifficultyLabel;

	/// <summary>
	/// Reused for every statistics line and cleared with Length = 0 first; its maximum capacity of
	/// 200 makes an append past 200 characters throw ArgumentOutOfRangeException.
	/// </summary>
	private System.Text.StringBuilder textBuilder = new System.Text.StringBuilder(150, 200);

	/// <summary>
	/// Bag list origin: x is BoardHeight + 12 and y is SidebarWidth; the second list shares the y
	/// and sits at PanelWidth + 20.
	/// </summary>
	private Microsoft.Xna.Framework.Vector2 bagControlPosition = new Microsoft.Xna.Framework.Vector2((float)GameTuning.BoardHeight + 12f, (float)GameTuning.SidebarWidth);

	private Microsoft.Xna.Framework.Vector2 secondaryControlPosition = new Microsoft.Xna.Framework.Vector2((float)GameTuning.PanelWidth + 20f, (float)GameTuning.SidebarWidth);

	/// <summary>
	/// Screen positions of the "live / capacity" text drawn by DrawContainerCount for the safe and
	/// the bag.
	/// </summary>
	public static Microsoft.Xna.Framework.Vector2 SafeCountPosition = new Microsoft.Xna.Framework.Vector2(542f, 50f);

	public static Microsoft.Xna.Framework.Vector2 BagCountPosition = new Microsoft.Xna.Framework.Vector2(1054f, 50f);

	private Microsoft.Xna.Framework.Vector2 itemMenuPosition = new Microsoft.Xna.Framework.Vector2((float)GameTuning.PanelWidth, (float)GameTuning.BoardWidth);

	private Microsoft.Xna.Framework.Vector2 targetMenuPosition = new Microsoft.Xna.Framework.Vector2((float)GameTuning.BoardHeight + 80f, (float)GameTuning.BoardWidth + 60f);

	private Microsoft.Xna.Framework.Vector2 globalMenuPosition = new Microsoft.Xna.Framework.Vector2((float)GameTuning.BoardHeight - 15f, (float)GameTuning.BoardWidth + 35f);

	/// <summary>
	/// Top-left of the statistics block; the first stat line is drawn two 20-pixel rows below it,
	/// at SidebarWidth in y.
	/// </summary>
	private Microsoft.Xna.Framework.Vector2 statisticsPosition = new Microsoft.Xna.Framework.Vector2((float)GameTuning.PanelWidth, (float)GameTuning.SidebarWidth - 40f);

	private Microsoft.Xna.Framework.Color clearColor = new Microsoft.Xna.Framework.Color(34, 34, 13);

	private SamplerState samplerState = new SamplerState();

	public InventoryScreen(PlayerIndex? controllingPlayer, TreasureHero hero, MenuKind screenMode)
	{
		// A null player leaves the shared DefaultPlayerIndex as the last value set, which starts
		// as PlayerIndex.One.
		if (controllingPlayer.HasValue)
		{
			DefaultPlayerIndex = new PlayerIndex?(controllingPlayer.Value);
		}
		this.hero = hero;
		this.screenMode = screenMode;
		// The home level is read once, so safe and shop contents always come from the level
		// current when the screen opened.
		this.homeLevel = hero.CurrentLevel();
		// Zero transition times make the screen appear and leave without a fade.
		base.TransitionOnTime = System.TimeSpan.FromSeconds(0.0);
		base.TransitionOffTime = System.TimeSpan.FromSeconds(0.0);
		this.openInteriorCount = CaveBankManager.CountOpenInterior();
		// Normal and Hardcore are tested explicitly; every other difficulty falls into the last
		// branch.
		if (SaveStorage.CurrentSave.Difficulty == TreasureHunt.EDifficulty.Normal)
		{
			this.DifficultyLabel = " * 普通难度";
		}
		else if (SaveStorage.CurrentSave.Difficulty == TreasureHunt.EDifficulty.Hardcore)
		{
			this.DifficultyLabel = " ** 专家难度";
		}
		else
		{
			this.DifficultyLabel = " *** 铁人难度";
		}
		// HandleInput reads this flag when it decides whether to swallow a gamepad-connected press
		// of a bound key.
		HelpScreen.closedByPlayer = true;
	}

	/// <summary>
	/// Usable as an event handler and also called directly with nulls whenever focus or controls
	/// change.
	/// </summary>
	public void RebuildItemMenu(object sender, System.EventArgs e)
	{
		IPlaceable gInterface = null;
		int num = -1;
		// The selection starts as null and -1; GetFocusedSelection leaves them untouched if
		// focusedMode is not one of its cases.
		this.GetFocusedSelection(ref gInterface, ref num);
		if (gInterface == null)
		{
			// A null menu makes Draw and HandleInput skip the item menu until a later rebuild
			// finds a selection.
			this.itemMenu = null;
			return;
		}
		// The index that the focused list filled in is passed to the item before its menu is
		// created from the hero, screen mode and focus.
		gInterface.SetAmount(num);
		this.itemMenu = gInterface.CreateMenu(this.hero, this.screenMode, this.focusedMode);
		this.itemMenu.Object = gInterface;
		this.itemMenu.Hero = this.hero;
		this.itemMenu.Position = this.itemMenuPosition;
	}

	public void BuildTargetMenu(object sender, System.EventArgs e)
	{
		// The firearm menu is built with Weapons for both mode arguments, whatever list has focus.
		this.targetMenu = ((IPlaceable)this.hero.GetActiveGun().GetFirearm()).CreateMenu(this.hero, MenuKind.Weapons, MenuKind.Weapons);
		this.targetMenu.Object = this.hero.GetActiveGun().GetFirearm();
		this.targetMenu.Hero = this.hero;
		this.targetMenu.Position = this.targetMenuPosition;
		// Rebuilding the target menu always rebuilds the global menu as well.
		this.BuildGlobalMenu(null, null);
	}

	public void BuildGlobalMenu(object sender, System.EventArgs e)
	{
		// The game is saved before GetSave is read, so the menu is built from the save object
		// after SaveGame has run.
		this.hero.SaveGame();
		this.globalMenu = TreasureHero.GetSave().CreateMenu(this.hero, MenuKind.Weapons, MenuKind.Weapons);
		this.globalMenu.Object = TreasureHero.GetSave();
		this.globalMenu.Hero = this.hero;
		this.globalMenu.Position = this.globalMenuPosition;
	}

	private void GetFocusedSelection(ref IPlaceable selectedItem, ref int selectedIndex)
	{
		// Storage and Shop both read the second list, because only one of them exists for a given
		// screen mode.
		switch (this.focusedMode)
		{
		case MenuKind.Inventory:
			selectedItem = this.GetBagControl().GetSelectedItem(ref selectedIndex);
			break;
		case MenuKind.Storage:
		case MenuKind.Shop:
			selectedItem = this.GetSecondaryControl().GetSelectedItem(ref selectedIndex);
			break;
		}
	}

	public override void LoadContent()
	{
		base.LoadContent();
		string path = null;
		// Each of the three modes has its own background path; for any other mode the path stays
		// null.
		switch (this.screenMode)
		{
		case MenuKind.Inventory:
			path = "textures/backgrounds/InventoryScreenBag";
			break;
		case MenuKind.Storage:
			path = "textures/backgrounds/InventoryScreenSafe";
			break;
		case MenuKind.Shop:
			path = "textures/backgrounds/InventoryScreenShop";
			break;
		}
		// A texture already in the shared cache is reused; otherwise it is loaded through this
		// screen's ContentManager.
		if (GameServices.GetTextureCache().IsInCache(path))
		{
			this.backgroundTexture = GameServices.GetTextureCache().Get(path);
		}
		else
		{
			this.backgroundTexture = this.Content.Load<Texture2D>(path);
		}
		// Only the tutorial texture for the current help mode is loaded and the others stay null;
		// DrawTutorialOverlay uses the same cases.
		switch (this.hero.HelpMode())
		{
		case EHelpMode.Tuto_4_PreSafe:
			this.preSafeTexture = this.Content.Load<Texture2D>("textures/frontend/tutoExtras/tutoExtraPreSafe");
			break;
		case EHelpMode.Tuto_6_PreInventory:
			this.preInventoryTexture = this.Content.Load<Texture2D>("textures/frontend/tutoExtras/tutoExtraPreInventory");
			break;
		case EHelpMode.Tuto_1_PreShop:
			this.preShopTexture = this.Content.Load<Texture2D>("textures/frontend/tutoExtras/tutoExtraPreShop");
			break;
		case EHelpMode.Tuto_5_PostSafe:
			break;
		}
		// Fonts must be loaded before CreateControls, because mediumFont is passed into each list
		// control.
		this.largeFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_100");
		this.mediumFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_50");
		this.smallFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_33");
		// The bag is the first list; the second list's container comes from homeLevel inside
		// CreateControls.
		this.CreateControls(this.hero.Bag());
		HelpScreen.TryShowTutorialAfterAction(base.ScreenManager, base.ControllingPlayer, this.hero, this.GetScreenMode());
	}

	public override void UnloadContent()
	{
		// Event handlers are removed before the content they use is unloaded.
		this.ReleaseControls();
		base.UnloadContent();
		this.Content.Unload();
	}

	public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
	{
		// The flag is checked before the lists update, and is cleared only after ExitScreen has
		// been called.
		if (InventoryScreen.exitRequested)
		{
			base.ExitScreen();
			InventoryScreen.exitRequested = false;
		}
		this.GetBagControl().Update(gameTime);
		// The second list exists only in Storage and Shop modes, so it can be null here.
		if (this.GetSecondaryControl() != null)
		{
			this.GetSecondaryControl().Update(gameTime);
		}
		base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
		// The gameplay HUD keeps updating while this screen is open.
		GameplayScreen.ms_hud.Update(gameTime);
	}

	public override void HandleInput(InputState input)
	{
		PlayerIndex playerIndex;
		base.HandleInput(input);
		if (input == null)
		{
			throw new System.ArgumentNullException("input");
		}
		// Requires ControllingPlayer to have a value; the int cast indexes the per-player keyboard
		// and gamepad state arrays.
		int value = (int)base.ControllingPlayer.Value;
		KeyboardState keyboardState = input.CurrentKeyboardStates[value];
		GamePadState state = input.CurrentGamePadStates[value];
		// With a gamepad connected and help closed by the player, a press of this binding ends the
		// frame here, before previousKeyboardState is stored.
		if (state.IsConnected && HelpScreen.closedByPlayer && HelpScreen.IsSelectPressed(keyboardState, state, KeyBindings.Keys[7]))
		{
			return;
		}
		// Exits on the framework's menu-cancel test, or when the same binding was down last frame
		// and is up now (a release, not a hold).
		if (input.IsMenuCancel(base.ControllingPlayer, out playerIndex) || (this.previousKeyboardState.IsKeyDown(KeyBindings.Keys[7]) && keyboardState.IsKeyUp(KeyBindings.Keys[7])))
		{
			base.ExitScreen();
		}
		else
		{
			// Focus is switched before input is routed, so the list that gains focus gets this
			// frame's input.
			this.HandleFocusSwitch(ref keyboardState, ref state);
			if (this.focusedMode == MenuKind.Inventory)
			{
				this.GetBagControl().HandleInput(input, base.ControllingPlayer.Value);
			}
			else
			{
				this.GetSecondaryControl().HandleInput(input, base.ControllingPlayer.Value);
			}
			if (this.GetItemMenu() != null)
			{
				// The item menu gets input after the focused list, so it sees a selection change
				// made this frame.
				this.GetItemMenu().HandleInput(new PlayerIndex?(base.ControllingPlayer.Value), input);
			}
			GameplayScreen.ms_hud.HandleInput(input);
		}
		// Stored on every path except the early return, so the next frame can detect a release.
		this.previousKeyboardState = keyboardState;
	}

	/// <summary>
	/// Reads a horizontal value from the left stick, and bound or arrow keys override it with -1 or
	/// +1.
	/// </summary>
	private void HandleFocusSwitch(ref KeyboardState keyboardState, ref GamePadState gamePadState)
	{
		// Inventory mode has no second list, so focus never moves.
		if (this.screenMode == MenuKind.Inventory)
		{
			return;
		}
		float num = gamePadState.ThumbSticks.Left.X;
		if (keyboardState.IsKeyDown(KeyBindings.Keys[2]) || keyboardState.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Left))
		{
			num = -1f;
		}
		// Right is tested after Left, so holding both gives +1 and the right move wins.
		if (keyboardState.IsKeyDown(KeyBindings.Keys[3]) || keyboardState.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Right))
		{
			num = 1f;
		}
		// Only values past ±0.8 count; for example, stick X of -0.5 changes nothing, while -0.9
		// with the bag focused moves focus to the second list.
		if (num < -0.8f)
		{
			// The current focus is tested first, so holding the direction triggers the switch, the
			// menu rebuild and the sound only once.
			if (this.focusedMode == MenuKind.Inventory)
			{
				// Focus takes the screen mode value, so focusedMode becomes Storage or Shop to
				// match the second list.
				this.focusedMode = this.screenMode;
				this.GetBagControl().SetRowSelected(false);
				this.GetSecondaryControl().SetRowSelected(true);
				this.RebuildItemMenu(null, null);
				BaseAudio.Instance.PlaySoundEffect(0);
			}
		}
		else if (num > 0.8f && this.focusedMode != MenuKind.Inventory)
		{
			this.focusedMode = MenuKind.Inventory;
			this.GetBagControl().SetRowSelected(true);
			this.GetSecondaryControl().SetRowSelected(false);
			this.RebuildItemMenu(null, null);
			BaseAudio.Instance.PlaySoundEffect(0);
		}
	}

	public override void Draw(GameTime gameTime)
	{
		base.ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, this.clearColor, 0.0f, 0);
		SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
		// The lists are drawn in their own batches before the background, so the background is
		// drawn on top of them.
		if (this.GetBagControl() != null)
		{
			Control.BatchDraw(this.GetBagControl(), base.ScreenManager.GraphicsDevice, base.ScreenManager.SpriteBatch, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), gameTime);
		}
		if (this.GetSecondaryControl() != null)
		{
			Control.BatchDraw(this.GetSecondaryControl(), base.ScreenManager.GraphicsDevice, base.ScreenManager.SpriteBatch, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), gameTime);
		}
		spriteBatch.Begin();
		// The source rectangle matches the viewport size, so the texture's top-left viewport-sized
		// area is drawn at 1:1 from the origin.
		spriteBatch.Draw(this.backgroundTexture, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), new Microsoft.Xna.Framework.Rectangle(0, 0, base.ScreenManager.GraphicsDevice.Viewport.Width, base.ScreenManager.GraphicsDevice.Viewport.Height), Microsoft.Xna.Framework.Color.White);
		spriteBatch.End();
		if (this.itemMenu != null)
		{
			this.itemMenu.Draw(gameTime, null);
		}
		// The bag count is always shown; the safe count appears only in Storage mode and the
		// statistics only in Inventory mode.
		this.DrawContainerCount(spriteBatch, InventoryScreen.BagCountPosition, this.hero.Bag());
		if (this.GetScreenMode() == MenuKind.Storage)
		{
			this.DrawContainerCount(spriteBatch, InventoryScreen.SafeCountPosition, this.homeLevel.GetSafeContents());
		}
		if (this.GetScreenMode() == MenuKind.Inventory)
		{
			this.DrawStatistics(spriteBatch);
		}
		if (this.globalMenu != null)
		{
			this.globalMenu.Draw(gameTime, null);
		}
		spriteBatch.Begin();
		spriteBatch.DrawString(this.largeFont, ((object)this.hero.Coins()).ToString() + " $", new Microsoft.Xna.Framework.Vector2(850f, 442f), Microsoft.Xna.Framework.Color.White, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		// Entry 5 of the save's style values is turned into text by BuildStatDescription, which
		// may also change the colour passed by reference.
		int num = TreasureHero.GetSave().GetStyle().Values[5];
		Microsoft.Xna.Framework.Color white = Microsoft.Xna.Framework.Color.White;
		string text = InventoryItem.BuildStatDescription(ref white, num);
		spriteBatch.DrawString(this.smallFont, text, new Microsoft.Xna.Framework.Vector2(842f, 495f), white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		// The tutorial overlay is drawn inside the same Begin/End as the coin and style text,
		// after them.
		this.DrawTutorialOverlay(spriteBatch);
		spriteBatch.End();
		base.Draw(gameTime);
		GameplayScreen.ms_hud.Draw(gameTime, false);
		// The back buffer is faded only while the screen is part-way through a transition.
		if (base.TransitionPosition > 0.0)
		{
			base.ScreenManager.FadeBackBufferToBlack(255 - base.TransitionAlpha);
		}
	}

	private void DrawTutorialOverlay(SmartSpriteBatch spriteBatch)
	{
		// Each tutorial texture is drawn only when the help mode and the screen mode match; any
		// other help mode draws nothing.
		switch (this.hero.HelpMode())
		{
		case EHelpMode.Tuto_4_PreSafe:
			if (this.GetScreenMode() != MenuKind.Storage)
			{
				break;
			}
			// The texture is drawn from the origin at its own width and height.
			spriteBatch.ScaledDraw(this.preSafeTexture, new Microsoft.Xna.Framework.Rectangle(0, 0, this.preSafeTexture.Width, this.preSafeTexture.Height), Microsoft.Xna.Framework.Color.White);
			break;
		case EHelpMode.Tuto_6_PreInventory:
			if (this.preInventoryTexture == null || this.GetScreenMode() != MenuKind.Inventory)
			{
				break;
			}
			spriteBatch.ScaledDraw(this.preInventoryTexture, new Microsoft.Xna.Framework.Rectangle(0, 0, this.preInventoryTexture.Width, this.preInventoryTexture.Height), Microsoft.Xna.Framework.Color.White);
			break;
		case EHelpMode.Tuto_1_PreShop:
			if (this.GetScreenMode() != MenuKind.Shop)
			{
				break;
			}
			spriteBatch.ScaledDraw(this.preShopTexture, new Microsoft.Xna.Framework.Rectangle(0, 0, this.preShopTexture.Width, this.preShopTexture.Height), Microsoft.Xna.Framework.Color.White);
			break;
		}
	}

	private void DrawStatistics(SmartSpriteBatch spriteBatch)
	{
		// Lines alternate between these two greens; each line uses the variable named after its
		// colour.
		Microsoft.Xna.Framework.Color white = new Microsoft.Xna.Framework.Color(30, 150, 60);
		Microsoft.Xna.Framework.Color red = new Microsoft.Xna.Framework.Color(50, 180, 90);
		Microsoft.Xna.Framework.Vector2 position = this.statisticsPosition;
		// Each line moves down 20 pixels; the header is followed by a blank row, so the first stat
		// sits 40 pixels below the block origin.
		Microsoft.Xna.Framework.Vector2 lineOffset = new Microsoft.Xna.Framework.Vector2(0.0f, 20f);
		spriteBatch.Begin();
		spriteBatch.DrawString(this.mediumFont, "游戏状况：", position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("难度：");
		this.textBuilder.Append(this.DifficultyLabel);
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("世界的名称：");
		this.textBuilder.Append(SaveStorage.CurrentSave.Seed);
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("游戏时间：");
		this.textBuilder.Append(this.FormatPlayTime());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("使用的克隆体：");
		// Concat appends the number directly to the reused builder.
		this.textBuilder.Concat(this.hero.DeathCount());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("累积金钱：");
		this.textBuilder.Concat(this.hero.TreasureCount());
		this.textBuilder.Append(" $");
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("购买金属的花销：");
		this.textBuilder.Concat(this.hero.MetalSales());
		this.textBuilder.Append(" $");
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("购买宝石的花销：");
		this.textBuilder.Concat(this.hero.GemSales());
		this.textBuilder.Append(" $");
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("购买武器的花销：");
		this.textBuilder.Concat(this.hero.WeaponSales());
		this.textBuilder.Append(" $");
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		HomeLevel.IsCompleted();
		this.textBuilder.Length = 0;
		this.textBuilder.Append("罗博迪戈完成度：");
		// Shown as filled over total, e.g. "12 / 40", both read from HomeLevel's static methods.
		this.textBuilder.Concat(HomeLevel.GetFilledTileCount());
		this.textBuilder.Append(" / ");
		this.textBuilder.Concat(HomeLevel.GetTileCount());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("找到的罗博迪戈碎片：");
		this.textBuilder.Concat(HomeLevel.GetPreviousSlot());
		// The denominator is the fixed text " / 10", not a value read from the game.
		this.textBuilder.Append(" / 10");
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		// The second column starts again from the block origin, moves two rows down and 270 pixels
		// right, so its first line lines up with "难度：".
		position = this.statisticsPosition;
		position += lineOffset;
		position += lineOffset;
		position += new Microsoft.Xna.Framework.Vector2(270f, 0f);
		this.textBuilder.Length = 0;
		this.textBuilder.Append("总杀敌数：");
		this.textBuilder.Concat(this.hero.KillCount());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("手枪杀敌数：");
		this.textBuilder.Concat(this.hero.PistolKills());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("散弹枪杀敌数：");
		this.textBuilder.Concat(this.hero.ShotgunKills());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("机关枪杀敌数：");
		this.textBuilder.Concat(this.hero.MachineGunKills());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("火箭炮杀敌数：");
		this.textBuilder.Concat(this.hero.BazookaKills());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("发射的子弹：");
		this.textBuilder.Concat(this.hero.BulletsFired());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("回收利用的宝石：");
		this.textBuilder.Concat(this.hero.GemsRecycled());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("激活的传送门：");
		this.textBuilder.Concat(this.hero.PortalsActivated());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, white, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		position += lineOffset;
		this.textBuilder.Length = 0;
		this.textBuilder.Append("大箱子：");
		this.textBuilder.Concat(this.hero.BigChestsOpened());
		this.textBuilder.Append(" / ");
		this.textBuilder.Concat(TreasureHero.GetBigChestCount());
		spriteBatch.DrawString(this.smallFont, this.textBuilder, position, red, 0f, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 0.5f);
		// This method opens and closes its own batch, so Draw must call it outside any other
		// Begin/End.
		spriteBatch.End();
	}

	private string FormatPlayTime()
	{
		int num;
		int num2;
		int num3;
		// Time.Get fills three ints, and "0#" pads each to at least two digits: 1, 5, 9 gives
		// "01:05:09", and 123 stays "123".
		Time.Get(out num, out num2, out num3);
		return num.ToString("0#") + ":" + num2.ToString("0#") + ":" + num3.ToString("0#");
	}

	/// <summary>
	/// Draws "live/capacity" at fixed offsets of 24 and 37 pixels from the given position, e.g.
	/// "7/20".
	/// </summary>
	private void DrawContainerCount(SmartSpriteBatch spriteBatch, Microsoft.Xna.Framework.Vector2 position, SlotContainer container)
	{
		spriteBatch.Begin();
		spriteBatch.DrawString(this.mediumFont, ((object)container.GetLiveCount()).ToString(), position, Microsoft.Xna.Framework.Color.White, 0, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 1f);
		spriteBatch.DrawString(this.mediumFont, "/", position + new Microsoft.Xna.Framework.Vector2(24f, 0f), Microsoft.Xna.Framework.Color.White, 0, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 1f);
		spriteBatch.DrawString(this.mediumFont, ((object)container.GetCapacity()).ToString(), position + new Microsoft.Xna.Framework.Vector2(37f, 0f), Microsoft.Xna.Framework.Color.White, 0, new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f), 1f, (SpriteEffects)0, 1f);
		spriteBatch.End();
	}

	private void CreateControls(SlotContainer container)
	{
		// The upDown argument is 0 when the container has allocated entries and -1 when it has
		// none; the same rule is used for the safe and the shop.
		int upDown = (container.GetAllocatedCount() != 0) ? 0 : -1;
		this.SetBagControl(new SaveListControl(base.ScreenManager.GraphicsDevice, base.ScreenManager.Game.Content, this.mediumFont, InventoryScreen.DefaultPlayerIndex.Value, 1f, InventoryScreen.ControlScale, container, this.bagControlPosition, InventoryScreen.ControlRowHeight, upDown, ControlKind.Inventory, this.hero, true));
		// The bag list starts with its row selected; the second list is built with the final flag
		// set to false.
		this.GetBagControl().SetRowSelected(true);
		this.ApplyScrollKeys(this.GetBagControl());
		if (this.GetScreenMode() == MenuKind.Storage)
		{
			upDown = ((this.homeLevel.GetSafeContents().GetAllocatedCount() != 0) ? 0 : -1);
			this.SetSecondaryControl(new SaveListControl(base.ScreenManager.GraphicsDevice, base.ScreenManager.Game.Content, this.mediumFont, InventoryScreen.DefaultPlayerIndex.Value, 1f, InventoryScreen.ControlScale, this.homeLevel.GetSafeContents(), this.secondaryControlPosition, InventoryScreen.ControlRowHeight, upDown, ControlKind.Inventory, this.hero, false));
			this.ApplyScrollKeys(this.GetSecondaryControl());
		}
		else if (this.GetScreenMode() == MenuKind.Shop)
		{
			upDown = ((this.homeLevel.GetShopStock().GetAllocatedCount() != 0) ? 0 : -1);
			this.SetSecondaryControl(new SaveListControl(base.ScreenManager.GraphicsDevice, base.ScreenManager.Game.Content, this.mediumFont, InventoryScreen.DefaultPlayerIndex.Value, 1f, InventoryScreen.ControlScale, this.homeLevel.GetShopStock(), this.secondaryControlPosition, InventoryScreen.ControlRowHeight, upDown, ControlKind.Shop, this.hero, false));
			this.ApplyScrollKeys(this.GetSecondaryControl());
		}
		// Events are subscribed, and the item and target menus rebuilt, only after the lists
		// exist, because RebuildItemMenu reads them.
		this.SubscribeEvents();
		this.RebuildItemMenu(null, null);
		this.BuildTargetMenu(null, null);
	}

	private void ApplyScrollKeys(SaveListControl control)
	{
		control.ScrollTracker.UpKey = KeyBindings.Keys[0];
		control.ScrollTracker.DownKey = KeyBindings.Keys[1];
	}

	/// <summary>
	/// Handles container change events; the arguments must be ProgressEventArgs or the cast throws
	/// InvalidCastException.
	/// </summary>
	private void OnContainerChanged(object sender, System.EventArgs e)
	{
		// Handlers are removed before CreateControls subscribes again, so each one stays attached
		// once; the event's container becomes the new bag list.
		this.ReleaseControls();
		this.CreateControls(((ProgressEventArgs)e).Container);
	}

	private void ReleaseControls()
	{
		// Only removes event subscriptions; the list and menu fields keep their objects until
		// CreateControls replaces them.
		this.UnsubscribeEvents();
	}

	public MenuKind GetScreenMode()
	{
		return this.screenMode;
	}

	public SaveListControl GetBagControl()
	{
		return this.bagControl;
	}

	public void SetBagControl(SaveListControl control)
	{
		this.bagControl = control;
	}

	public SaveListControl GetSecondaryControl()
	{
		return this.secondaryControl;
	}

	public void SetSecondaryControl(SaveListControl control)
	{
		this.secondaryControl = control;
	}

	public DynamicMenu GetItemMenu()
	{
		return this.itemMenu;
	}

	public void SetItemMenu(DynamicMenu menu)
	{
		this.itemMenu = menu;
	}
}
