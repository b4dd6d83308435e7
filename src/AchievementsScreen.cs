/*
 * Shows the achievements list. A RewardListControl scroller holds the entries, and whenever its
 * selection changes, the selected slot's menu becomes the detail menu that is drawn and given
 * input beside the list. LoadContent creates the scroller, registers it as GameServices' current
 * control, subscribes to its SelectionChanged event and builds the first detail menu. It then adds
 * one menu entry that replaces this screen with AchievementsScreen2, and UnloadContent removes the
 * subscription. The public static fonts and textures, set by LoadSharedContent, are read by
 * AchievementEntry when it builds descriptions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using Base;

sealed class AchievementsScreen : MenuScreen
{
    #region Fields

    PlayerIndex playerIndex;

    Texture2D black80Texture;
    Texture2D black32x32Texture;
    SpriteFont subtitleFont;
    SpriteFont bigFont;
    SpriteFont smallFont;
    RewardListControl m_scroller;
    DynamicMenu desc;

    string infoText;
    HSLtoRGB currentTitleColor;

    AppearingString eDesc;

    /// <summary>
    /// Shared with AchievementEntry and set only by LoadSharedContent and LoadIconTextures; they
    /// stay null until one of those runs.
    /// </summary>
    public static Texture2D infoBackgroundTexture;
    public static SpriteFont infoFont;
    public static SpriteFont infoTitleFont;
    public static Texture2D memButtonTexture;
    public static Texture2D memBackgroundTexture;
    public static Texture2D greyBackgroundTexture;
    /// <summary>
    /// Loaded from the path for TextureKey.ButtonB.
    /// </summary>
    public static Texture2D black32x32;

    #endregion

    #region Initialization

    static int WIDTH = 30;
    static Vector2 SCROLLER_POS = new Vector2(600, 300);
    static Vector2 DESC_POS = new Vector2(70, 130);
    string titleText = "选择一个成就";
    static Vector2 INFO_POS = new Vector2(10, 420);
    static Vector2 TITLE_POS = new Vector2(300, 166);

    /// Constructs the achievements screen.
    public AchievementsScreen(PlayerIndex aPlayerIndex, IMenuEntriesLayouter a_asc) : base(a_asc) 
    {
        playerIndex = aPlayerIndex;
    }

    public void OnSelectionChanged(object sender, EventArgs e)
    {
        int a_id = -1;
        // The slot index comes back through a_id and is pushed into the entry with SetAmount
        // before CreateMenu, because CreateMenu and every table lookup in AchievementEntry read
        // that index.
        IPlaceable aux_achievement = GetMenuControl().GetSelectedSlot(ref a_id);
        // With no selection the detail menu is cleared; Draw and HandleInput both skip a null
        // desc.
        if (aux_achievement == null)
        {
            desc = null;
            return;
        }
        aux_achievement.SetAmount(a_id);
        desc = aux_achievement.CreateMenu(null, MenuKind.Details, MenuKind.Details);

        // The reference that received SetAmount is the one attached, so the details show the index
        // just set; since one menu is shared by all entries, these assignments overwrite the
        // previous selection's values.
        desc.Object = (IDescriptible)aux_achievement;
        desc.Position = DESC_POS;
    }
    
    /// Load graphics content for the menu.
    public override void LoadContent()
    {
        base.LoadContent();
        black80Texture = Content.Load<Texture2D>("textures/backgrounds/black80");
        black32x32Texture = Content.Load<Texture2D>("textures/backgrounds/black32x32");
        subtitleFont = Content.Load<SpriteFont>("TreasureHuntFONT_50");
        bigFont = Content.Load<SpriteFont>("TreasureHuntFONT_100");
        smallFont = Content.Load<SpriteFont>("TreasureHuntFONT_33");
        
        infoText = "成就排行榜，选择行查看详情。";
        eDesc = new AppearingString(infoText, 0.085f);
        currentTitleColor = new HSLtoRGB(0.0f, 1f, 1f);

        // setup uses ScreenManager and subtitleFont, so it has to follow base.LoadContent and the
        // font loads above.
        setup();

        MenuEntryIconWithText singleEntry = new MenuEntryIconWithText(Content.Load
            <Texture2D>("textures/frontend/menuIcon_Flopwards"),
            Content.Load<Texture2D>("textures/frontend/menuIconHalo"),
            "Flopwards", bigFont, LayoutConstants.OptionsHeading1);

        singleEntry.TextOnlyIfSelected = true;
        singleEntry.FontScale = 0.5f;
        singleEntry.SelectedColor = Color.White;

        singleEntry.Selected += new EventHandler<PlayerIndexEventArgs>(MenuEntrySelected);
        MenuEntries.Add(singleEntry);

        LoadSharedContent(Content);
    }

    public static void LoadSharedContent(ContentManager aScreenContent)
    {
        infoBackgroundTexture = aScreenContent.Load<Texture2D>("textures/frontEnd/InfoBoxBackgroundAchie");
        LoadIconTextures(aScreenContent);
        infoFont = aScreenContent.Load<SpriteFont>("TreasureHuntFONT_33");
        infoTitleFont = aScreenContent.Load<SpriteFont>("TreasureHuntFONT_50");
    }

    public static void LoadIconTextures(ContentManager aScreenContent)
    {
        greyBackgroundTexture = aScreenContent.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.Texture_ButtonGrey));
        black32x32 = aScreenContent.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonB));

        memButtonTexture = aScreenContent.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonX));
        memBackgroundTexture = aScreenContent.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonY));
    }

    public override void UnloadContent()
    {
        unhook();
        base.UnloadContent();
    }

    private void setup()
    {
        m_scroller = new RewardListControl(ScreenManager.GraphicsDevice, ScreenManager.Game.Content, ScreenManager,
            subtitleFont,
            playerIndex, 1, 1, SCROLLER_POS,
            WIDTH);

        m_scroller.ScrollTracker.UpKey = KeyBindings.Keys[0];
        m_scroller.ScrollTracker.DownKey = KeyBindings.Keys[1];

        GameServices.SetCurrentControl(m_scroller);

        hookup();

        // Called once directly so a detail menu exists for the initial selection before any
        // SelectionChanged event fires.
        OnSelectionChanged(null, null);
    }
    private void hookup()
    {
        m_scroller.ScrollTracker.SelectionChanged += new EventHandler(OnSelectionChanged);
    }
    private void unhook()
    {
        removeListeners();
    }
    private void removeListeners()
    {
        // A new delegate still removes the one added in hookup, because delegate equality compares
        // target and method.
        m_scroller.ScrollTracker.SelectionChanged -= new EventHandler(OnSelectionChanged);
    }

    #endregion

    #region Handle Input

    /// Handles input.
    public override void HandleInput(InputState input)
    {
        base.HandleInput(input);
        if (input == null)
            throw new ArgumentNullException("input");

        // ControllingPlayer.Value throws InvalidOperationException if the screen has no
        // controlling player.
        m_scroller.HandleInput
            (input, ControllingPlayer.Value);

        if (desc != null)                      
            desc.HandleInput(ControllingPlayer, input);
    }

    void MenuEntrySelected(object sender, PlayerIndexEventArgs e)
    {
        // clean up your mess
        ExitScreen();

        IMenuEntriesLayouter a = new GridMenuLayouter(1, 100, 100, LayoutConstants.OkPopup3);

        ScreenManager.AddScreen(new AchievementsScreen2(a), e.PlayerIndex);
    }
    #endregion

    #region Update and Draw

    /// Updates the screen.
    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        m_scroller.Update(gameTime);

        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        eDesc.update(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
        SmartSpriteBatch a_spriteBatch = ScreenManager.SpriteBatch;

        // TransitionAlpha (0..255) becomes a grey tint, so everything drawn with color fades with
        // the screen transition.
        byte fade = TransitionAlpha;

        Color color =
            new Color(fade,
            fade,
            fade);

        a_spriteBatch.Begin();

        a_spriteBatch.ScaledDraw(black80Texture,
                            new Rectangle(0, 0,
                            ScreenManager.GraphicsDevice.Viewport.Width,
                            ScreenManager.GraphicsDevice.Viewport.Height), color);

        a_spriteBatch.End();


        // Drawn between the two batches so the bars and title drawn afterwards cover the top and
        // bottom edges of the list.
        Controls.Control.BatchDraw(m_scroller, ScreenManager.GraphicsDevice, ScreenManager.SpriteBatch, Vector2.Zero, gameTime);

        a_spriteBatch.Begin();

        // Each bar covers 20% of the viewport height; at 720 px high, the top bar spans 0..144 and
        // the bottom bar 576..720.
        a_spriteBatch.ScaledDraw(black32x32Texture,
                            new Rectangle(0, 0,
                            ScreenManager.GraphicsDevice.Viewport.Width,
                            (int)(ScreenManager.GraphicsDevice.Viewport.Height * 0.20f)), color);

        a_spriteBatch.ScaledDraw(black32x32Texture,
                            new Rectangle(0, (int)(ScreenManager.GraphicsDevice.Viewport.Height * 0.80f),
                            ScreenManager.GraphicsDevice.Viewport.Width,
                            (int)(ScreenManager.GraphicsDevice.Viewport.Height * 0.20f)), color);

        // Millisecond (0..999) times 0.36 gives a hue of 0..359.64 that cycles once per second;
        // for example, 500 ms gives 180.
        currentTitleColor.H = DateTime.Now.Millisecond * 0.36f;

        const float sca = 1.0f;

        // Placed at TITLE_POS moved up 100, which is (300, 66); the colour is scaled by color.R /
        // 255 so the cycling hue fades with the transition.
        a_spriteBatch.ScaledDrawString(bigFont, titleText,
    new Vector2(0, - 100) + TITLE_POS,
            currentTitleColor.Color * (color.R / 255f),
            0, Vector2.Zero, sca, SpriteEffects.None, 0.0f);

        // Placed at INFO_POS + TITLE_POS = (310, 586).
        a_spriteBatch.ScaledDrawString(subtitleFont, eDesc.ResultString,
INFO_POS + TITLE_POS,
        color,
        0, Vector2.Zero, sca, SpriteEffects.None, 0.0f);

        a_spriteBatch.End();

        // The detail menu and then the base menu entries are drawn after End, on top of the list
        // and bars.
        if (desc != null)
            desc.Draw(gameTime, null);

        base.Draw(gameTime);
    }

    public RewardListControl GetMenuControl()
    {
        return m_scroller;
    }

    public void SetMenuControl(RewardListControl a_control)
    {
        m_scroller = a_control;
    }

    public DynamicMenu GetDetailMenu()
    {
        return desc;
    }

    public void SetDetailMenu(DynamicMenu a_menu)
    {
        desc = a_menu;
    }
    #endregion
}
