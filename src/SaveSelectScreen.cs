/*
 * Lets a player pick a save from a scrollable list and previews the chosen entry in a side menu.
 * LoadContent loads fonts and textures, then builds the list control, and building it fills the
 * slots and creates the first preview; UnloadContent releases the slots. Each frame, input goes to
 * the list and then the preview, and the list and hint text animate. Draw layers a dark overlay,
 * the list, top and bottom bars, the title and hint, then the preview. BeginGameLoading starts a
 * game from a chosen save through a loading screen.
 */
using System;
using System.Collections.Generic;
using Base;
using Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TreasureHunt;

internal sealed partial class SaveSelectScreen : MenuScreen
{
  private PlayerIndex playerIndex;
  private Texture2D overlayTexture;
  private Texture2D barTexture;
  private SpriteFont smallFont;
  private SpriteFont titleFont;
  private SpriteFont tinyFont;
  private DifficultyListControl menuControl;
  private PlatformBase.DynamicMenu activeMenu;
  private string hintText;
  private HSLtoRGB titleColor;
  private AppearingString hintAnimation;
  private GamePadState gamePadState;
  private KeyboardState keyboardState;
  private Vector2 listPosition = new Vector2(600f, 300f);
  private Vector2 menuPosition = new Vector2(70f, 130f);
  private string titleText = "选择游戏";
  private Vector2 hintOffset = new Vector2(10f, 420f);
  private Vector2 headerPosition = new Vector2(300f, 166f);
  /// <summary>
  /// Passed to the list control as its visible row count.
  /// </summary>
  private static int visibleRows = 30;

  public SaveSelectScreen(PlayerIndex playerIndex, IMenuEntriesLayouter layouter)
    : base(layouter)
  {
    this.playerIndex = playerIndex;
  }

  /// <summary>
  /// Called on selection changes and once with null arguments at creation. The list reports the
  /// selected entry and writes its index through the ref argument, and the entry is given that
  /// index before its preview menu is built. With nothing selected the preview is cleared, so Draw
  /// and HandleInput skip it.
  /// </summary>
  public void OnSlotChosen(object sender, EventArgs e)
  {
    int index = -1;
    IPlaceable entry = this.GetMenuControl().GetSelectedEntry(ref index);
    if (entry == null)
    {
      this.activeMenu = null;
    }
    else
    {
      entry.SetAmount(index);
      this.activeMenu = entry.CreateMenu(null, MenuKind.Preview, MenuKind.Preview);
      this.activeMenu.Object = (IDescriptible) entry;
      this.activeMenu.Position = this.menuPosition;
    }
  }

  public override void LoadContent()
  {
    base.LoadContent();
    this.overlayTexture = this.Content.Load<Texture2D>("textures/backgrounds/black80");
    this.barTexture = this.Content.Load<Texture2D>("textures/backgrounds/black32x32");
    this.smallFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_50");
    this.titleFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_100");
    this.tinyFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_33");
    this.hintText = "创建新游戏或选择以前的存档。";
    this.hintAnimation = new AppearingString(this.hintText, 0.085f);
    this.titleColor = new HSLtoRGB(0.0f, 1f, 1f);
    GameplayScreen.LoadStaticTextures(this.Content);
    this.CreateMenuControl();
  }

  public override void UnloadContent()
  {
    this.UnloadMenuControl();
    base.UnloadContent();
  }

  private void CreateMenuControl()
  {
    this.SetMenuControl(new DifficultyListControl(this.ScreenManager.GraphicsDevice, this.ScreenManager.Game.Content, this.ScreenManager, this.smallFont, this.playerIndex, 1f, 1f, this.listPosition, SaveSelectScreen.visibleRows));
    // Scrolling uses the first two configured key bindings as up and down.
    this.GetMenuControl().ScrollTracker.UpKey = KeyBindings.Keys[0];
    this.GetMenuControl().ScrollTracker.DownKey = KeyBindings.Keys[1];
    this.PopulateSlots();
    this.OnSlotChosen(null, null);
  }

  private void UnloadMenuControl()
  {
    this.ReleaseSlots();
  }

  public override void HandleInput(InputState input)
  {
    base.HandleInput(input);
    if (input == null)
      throw new ArgumentNullException("input");
    // Requires a controlling player, since Value throws when ControllingPlayer has none.
    PlayerIndex controllingPlayer = this.ControllingPlayer.Value;
    ((Control) this.GetMenuControl()).HandleInput(input, controllingPlayer);
    // The list handles input before the preview menu, and the preview gets input only when one
    // exists.
    if (this.GetActiveMenu() == null)
      return;
    this.GetActiveMenu().HandleInput(new PlayerIndex?(controllingPlayer), input);
  }

  public static void BeginGameLoading(ScreenManager screenManager, object sender, PlayerIndexEventArgs e, RewardCodeInfo rewardCode)
  {
    List<string> tips = new List<string>();
    tips.Add("提示：回收宝石，以获得更多生命值");
    tips.Add("你要重建罗博迪戈吗？？");
    tips.Add("用手柄玩更好");
    tips.Add("设置尖刺…");
    tips.Add("磨利刀片…");
    tips.Add("把战利品装满箱子…");
    tips.Add("祝你好运！");
    tips.Add("你能成！");
    tips.Add("占领矿井…");
    tips.Add("点燃火球…");
    tips.Add("挖掘危险的矿井…");
    tips.Add("别忘了回家 \n补充你的能量腰带！");
    tips.Add("建造平台…");
    tips.Add("武器名字里的数字越大\n武器威力越大");
    tips.Add("离家越远，\n得到的东西越好");
    tips.Add("离家越远，\n越危险");
    string loadingText = "读取中…";
    string cacheContentFolder = string.Empty;
    // The chosen save is stored as the current save before the gameplay screen is created.
    SaveStorage.CurrentSave = rewardCode;
    GameplayScreen gameplayScreen = new GameplayScreen(e.PlayerIndex);
    GameScreen[] nextScreens = new GameScreen[1];
    nextScreens[0] = gameplayScreen;
    LoadingScreen loadingScreen = LoadingScreen.Load(screenManager, true, new PlayerIndex?(e.PlayerIndex), loadingText, cacheContentFolder, new Vector2(100f, 450f), "TreasureHuntFONT_100", nextScreens);
    // The gameplay screen keeps a reference to the loading screen that shows it as its next
    // screen.
    gameplayScreen.LoadingScreen = loadingScreen;
  }

  public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
  {
    ((Control) this.GetMenuControl()).Update(gameTime);
    base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
    this.hintAnimation.update(gameTime);
  }

  public override void Draw(GameTime gameTime)
  {
    SmartSpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
    byte transitionAlpha = this.TransitionAlpha;
    Color color = new Color((int) transitionAlpha, (int) transitionAlpha, (int) transitionAlpha);
    ((SpriteBatch) spriteBatch).Begin();
    spriteBatch.ScaledDraw(this.overlayTexture, new Rectangle(0, 0, this.ScreenManager.GraphicsDevice.Viewport.Width, this.ScreenManager.GraphicsDevice.Viewport.Height), color);
    ((SpriteBatch) spriteBatch).End();
    // The list is drawn between the two sprite batch passes, so it sits above the overlay and
    // below the bars and text.
    Control.BatchDraw((Control) this.GetMenuControl(), this.ScreenManager.GraphicsDevice, this.ScreenManager.SpriteBatch, Vector2.Zero, gameTime);
    ((SpriteBatch) spriteBatch).Begin();
    // The bars cover the top and bottom fifth; at 720 pixels high they span 0 to 144 and 576 to
    // 720.
    spriteBatch.ScaledDraw(this.barTexture, new Rectangle(0, 0, this.ScreenManager.GraphicsDevice.Viewport.Width, (int) (this.ScreenManager.GraphicsDevice.Viewport.Height * 0.2f)), color);
    spriteBatch.ScaledDraw(this.barTexture, new Rectangle(0, (int) (this.ScreenManager.GraphicsDevice.Viewport.Height * 0.8f), this.ScreenManager.GraphicsDevice.Viewport.Width, (int) (this.ScreenManager.GraphicsDevice.Viewport.Height * 0.2f)), color);
    // The hue cycles once a second: 500 ms gives 500 * 0.36 = 180, and 999 ms gives about 359.6.
    this.titleColor.H = (float) DateTime.Now.Millisecond * 0.36f;
    float num = 1f;
    // The title color is scaled by the transition brightness R / 255 so it fades with the rest,
    // and the title sits 100 pixels above the header position.
    spriteBatch.ScaledDrawString(this.titleFont, this.titleText, this.headerPosition + new Vector2(0.0f, -100f), this.titleColor.Color * ((float) color.R / (float) byte.MaxValue), 0.0f, Vector2.Zero, num, SpriteEffects.None, 0.0f);
    // The hint is drawn at header plus offset, (310, 586), showing the part of the hint text
    // revealed so far.
    spriteBatch.ScaledDrawString(this.smallFont, this.hintAnimation.ResultString, this.hintOffset + this.headerPosition, color, 0.0f, Vector2.Zero, num, SpriteEffects.None, 0.0f);
    ((SpriteBatch) spriteBatch).End();
    if (this.activeMenu != null)
      this.activeMenu.Draw(gameTime, (DisplayWindow) null);
    base.Draw(gameTime);
  }

  public DifficultyListControl GetMenuControl()
  {
    return this.menuControl;
  }

  public void SetMenuControl(DifficultyListControl control)
  {
    this.menuControl = control;
  }

  public PlatformBase.DynamicMenu GetActiveMenu()
  {
    return this.activeMenu;
  }

  public void SetActiveMenu(PlatformBase.DynamicMenu menu)
  {
    this.activeMenu = menu;
  }
}
