/*
 * Runs one play session of a cave treasure-hunting game as a screen. LoadContent loads the saved
 * world and builds the level, hero, physics updaters and lighting resources, and reports progress
 * through LoadingScreen, so that property must be set before content loads. Each frame,
 * HandleInput turns pad, keyboard and mouse state into hero actions and screen requests. Update
 * advances the level registry, level, hero, collisions and HUD, then checks the hero's game
 * status: a win pauses the game, and any other end saves scores and leaves. Draw renders a
 * half-resolution fog-of-war target first, then the background, level, fog, additive lights and
 * HUD. Front-end textures and fonts sit in public static fields, and LoadStaticTextures can fill
 * them without an instance.
 */
namespace TreasureHunt
{
    using Base;
    using Highscores2;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using PlatformBase;
    using System;
    using System.Text;

    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    public class GameplayScreen : GameScreen
    {
        #region Fields and Properties

        private static HSLtoRGB hslToRgb = new HSLtoRGB(0f, 0.5f, 0.5f);

        /// <summary>
        /// Overwritten by every constructor call with the player passed in.
        /// </summary>
        public static PlayerIndex m_PlayerIndex = PlayerIndex.One;
        /// <summary>
        /// These front-end textures and fonts are filled by LoadStaticTextures and
        /// LoadDynamicMenuButtonsTextures, and stay null until one of those runs.
        /// </summary>
        public static Texture2D ms_frontEndBackTexture;
        public static Texture2D ms_frontEndBackVerboseTexture;
        public static Texture2D ms_frontEndBackTextureSelection;
        public static Texture2D ms_frontEndBackTextureLoading;
        public static Texture2D ms_frontEndBackTextureWeapon;
        public static Texture2D ms_frontEndBackTextureCharacter;
        public static SpriteFont ms_frontEndFont;
        public static SpriteFont ms_frontEndTitleFont;
        public static Texture2D ms_buttonX;
        public static Texture2D ms_buttonY;
        public static Texture2D ms_buttonA;
        public static Texture2D ms_buttonB;
        /// <summary>
        /// Created in LoadContent for the current hero; because the field is static, each new
        /// instance's LoadContent replaces it.
        /// </summary>
        public static Hud ms_hud;

        public static Color NPCColorDEBUG = new Color(220, 200, 43);

        /// <summary>
        /// Count means no request. Update shows the help screen for any other value and then resets
        /// it to Count, so each value set here shows help once.
        /// </summary>
        public static EHelpMode ms_displayGardenHelp = EHelpMode.Count;

        /// <summary>
        /// The loadingScreen that the gameplayScreen will exit to 
        /// </summary>
        public LoadingScreen LoadingScreen
        {
            get { return loadingScreen; }
            // LoadContent calls Present on this, so it has to be assigned before content is
            // loaded.
            set { loadingScreen = value; }
        }       
        private LoadingScreen loadingScreen;

        #endregion
        #region Initialization

        SpriteFont smallFont;
        SpriteFont mediumFont;
        SpriteFont largeFont;

        // Manette
        GamePadState previousGamePadState;

        // Clavier
        KeyboardState previousKeyboardState;

        // Souris
        MouseState previousMouseState;

        // Fond de tableau
        Texture2D backgroundTexture;
        Texture2D blankTexture;

        // Compteur
        int musicFrameCounter = 0;

        // Compteur
        int hitFlashFrames = 0;

        /// <summary>
        /// Loaded in LoadContent. The fog, hero and gem lights feed the fog target, while the Add
        /// and Hit hero lights are drawn straight to the back buffer.
        /// </summary>
        Texture2D fogTexture = null;
        Texture2D heroLightTexture = null;
        Texture2D heroLightAddTexture = null;
        Texture2D heroLightHitTexture = null;
        Texture2D[] gemLightTextures = null;
        Texture2D gemMaskTexture = null;
        Texture2D roboPieceMaskTexture = null;
        Texture2D roboPieceTexture = null;
        Texture2D portalLightTexture = null;
        Texture2D chestLightTexture = null;

        /// <summary>
        /// Number of Draw calls that show the hit light after the hero loses energy.
        /// </summary>
        int hitFlashDuration = 20;
        /// <summary>
        /// Reused by Draw, first as the background source rectangle and then as the destination for
        /// the upscaled fog target.
        /// </summary>
        Rectangle drawRectangle = new Rectangle();
        /// <summary>
        /// The fog target is this fraction of the viewport. Every rectangle drawn into it is
        /// multiplied by this, and the target is stretched back by the inverse; a 1280x720 viewport
        /// gives a 640x360 target.
        /// </summary>
        float fogScale = 0.5f;

        // Une couleur
        Color fogColor;
        // Une couleur
        Color backgroundTint;
        // Couleur d'effacement
        Color clearColor = new Color(66, 32, 12);

        StringBuilder stringBuilder = new StringBuilder(150, 200);

        // Le heros
        TreasureHero hero;

        // Le monde
        HomeLevel level;

        /// <summary>
        /// Set from the level's current bank manager each time ComputeFogOfWar runs.
        /// </summary>
        CaveBankManager bankManager;

        /// <summary>
        /// Hero energy seen at the end of the previous Draw; a lower value now starts the hit
        /// flash.
        /// </summary>
        double previousEnergy = 0;

        /// <summary>
        /// Both samplers are configured in LoadContent: clamp for the level pass, and wrap so the
        /// background repeats.
        /// </summary>
        SamplerState clampSampler = new SamplerState();
        SamplerState wrapSampler = new SamplerState();

        /// <summary>
        /// Renderer cible 2D
        /// </summary>
        RenderTarget2D fogRenderTarget;

        /// <summary>
        /// Mélange d'état
        /// </summary>
        BlendState maskBlendState;

        /// <summary>
        /// Mélange d'état #2
        /// </summary>
        BlendState heroLightBlendState;
        /// <summary>
        /// Frame time in seconds, set by Update and passed to hero movement in HandleInput.
        /// </summary>
        private float elapsedSeconds = 0f;
        /// <summary>
        /// The first music trigger plays an ambient track; later ones play random music.
        /// </summary>
        private bool firstMusic = true;
        private DisplayWindow displayWindow;
        /// <summary>
        /// Set by HandleInput on a zoom press and consumed by the next active Update, which zooms
        /// in and recenters.
        /// </summary>
        private bool zoomRequested = false;
        /// <summary>
        /// Read from the save in the constructor and passed to the highscore, the trial prompt and
        /// the end and hero-select screens.
        /// </summary>
        private GameDifficulty difficulty;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="a_playerIndex"></param>
        public GameplayScreen(PlayerIndex a_playerIndex)
        {
            // Seed and difficulty come from the current save, so a save must be selected before
            // this screen is built.
            GameTuning.SeedText = SaveStorage.CurrentSave.Seed;
            difficulty = (GameDifficulty)SaveStorage.CurrentSave.Difficulty;
            m_PlayerIndex = a_playerIndex;
            // Half-second off-transition; Draw fades toward black while TransitionPosition is
            // above zero.
            base.TransitionOffTime = TimeSpan.FromSeconds(0.5);
            BaseAudio.Instance.StopMusic();
            // The game clock restarts here, and AddHighscore later reads minutes and seconds from
            // it.
            Time.Reset();

            // Opens a frame on the dynamic menu manager; Update also opens and closes one around
            // each active frame.
            GameServices.GetDynamicMenuManager().EnterFrame();

            // Clears any pending help request before help state is initialized for the new
            // session.
            HelpScreen.SetPendingRequest(null);
            HelpScreen.Initialize();
            GameServices.GetCoreService().RecordEvent(EventCode.stepsMeasureData, 2424);
        }

        /// <summary>
        /// Set when the hero wins. The next active Update handles it instead of advancing the world
        /// for that frame.
        /// </summary>
        private bool resumeAfterWin = false;

        #endregion
        #region Content Management

        /// <summary>
        /// Le loadContent Principal
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // On charge les fonts de toutes les tailles
            largeFont = Content.Load<SpriteFont>("TreasureHuntFONT_100");
            mediumFont = Content.Load<SpriteFont>("TreasureHuntFONT_50");
            smallFont = Content.Load<SpriteFont>("TreasureHuntFONT_33");

            // Le principal DisplayWindow
            displayWindow = new DisplayWindow(
                ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport,
                new float[]
                {
                    (float)((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Height/((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Height,
                    2f
                },
                0,
                new Point(((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Width, ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Height),
                Point.Zero,
                false,
                ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Width,
                ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Height,
                0.85f, 0.95f);

            // Sampler State ponctuel
            clampSampler.Filter = TextureFilter.Point;
            // The display window built above gets two zoom levels: the first is viewport height
            // over itself, so 1, and the second is 2. Draw reads the current one through
            // ZoomValues[ZoomIndex]. This sampler uses point filtering with clamped coordinates,
            // so samples outside the texture take the edge texel; Draw uses it for the level pass.
            clampSampler.AddressU = TextureAddressMode.Clamp;
            clampSampler.AddressV = TextureAddressMode.Clamp;

            // Sampler State en rotation "Modulo" 
            wrapSampler.AddressU = TextureAddressMode.Wrap;
            // Wrap addressing lets Draw pass a source rectangle that extends past the background
            // texture and have the texture repeat.
            wrapSampler.AddressV = TextureAddressMode.Wrap;
            wrapSampler.Filter = TextureFilter.Point;

            // Heros
            hero = new TreasureHero(
                Content,
                "textures/sprites/Hero/hero_idle",
                "textures/sprites/Hero/hero_COL");
            ((Drawable)hero).Layer = 20;
            ((Drawable)hero).Offset = new Point(-16, -11);
            // The render and sprite services get the screen manager's batch, content and device
            // before BuildRenderedParts uses the render service further down.
            GameServices.GetRenderService().SetSpriteBatch(base.ScreenManager.SpriteBatch);
            GameServices.GetRenderService().SetContentManager(base.ScreenManager.Content);
            GameServices.GetRenderService().GraphicsDevice = ((DrawableGameComponent)base.ScreenManager).GraphicsDevice;
            GameServices.GetSpriteService().SetSpriteBatch(base.ScreenManager.SpriteBatch);
            GameServices.GetSpriteService().SetContentManager(base.ScreenManager.Content);
            GameServices.GetSpriteService().GraphicsDevice = ((DrawableGameComponent)base.ScreenManager).GraphicsDevice;

            // The cell grid is shared by the bank manager and the level built next. The world is
            // loaded first because the progress text depends on its revision.
            CellGrid cellGrid = new CellGrid();
            SaveStorage.LoadWorld();

            // Revision zero gets a lower progress percentage and a shorter stage label than a
            // world with an existing revision.
            string text = ((SaveStorage.World.revision == 0) ? "读取中... (5%)\n\n" : "读取中... (30%)\n\n");
            string arg = ((SaveStorage.World.revision == 0) ? "( 创造迷宫)" : "(创造迷宫，洞穴，房间)");

            // obs : ici on affiche l'écran de loading
            LoadingScreen.Present(text, arg);

            // The bank manager receives the loading screen, so it can report progress while it
            // builds.
            CaveBankManager caveBankManager = new CaveBankManager(null, cellGrid, new SpawnManager(null), LoadingScreen);

            LoadingScreen.Present("读取中... (60%)\n\n", "( 增加宝藏 )");

            // The level takes the same hero, display window, grid and bank manager. The registry
            // is then pointed back at the level, so the two reference each other.
            level = new HomeLevel(
                Content,
                null,
                "textures/backgrounds/level_COL",
                hero,
                displayWindow,
                cellGrid,
                caveBankManager,
                LoadingScreen);

            // Le monde voit le Bank Manager
            caveBankManager.GetLevelRegistry().SetLevel(level);

            // Place le portail
            ((Movable)level.GetPortal().GetLinkedPortal()).LocalPosition = CaveBankManager.PortalPosition;

            // Obtient le point !
            Point portalCell = CaveBankManager.WorldToCell(new Point((int)CaveBankManager.PortalPosition.X, (int)CaveBankManager.PortalPosition.Y));
            // The portal's cell gets object code 1, which DisplayFogOfWarGem treats as a portal
            // and lights.
            SaveStorage.World.cells[portalCell.X][portalCell.Y].SetObjectCode(1);

            // Saved level state is applied only once the level and its portal exist.
            SaveStorage.LoadLevel(level);

            // A hero with no active gun gets the starting pistol and one record entry.
            // BuildRenderedParts below reads the active gun, so this check must come first.
            if (hero.GetActiveGun() == null)
            {
                EquipStartingGun();
                hero.Bag().AddRecordEntry(default(SuicidePill));
            }

            // The hero's world position is read right after this call, both for the physics
            // updater's start point and for the initial scroll.
            hero.EnterPortal(true);

            // Obtient la position
            Vector2 heroPosition = new Vector2((float)((Movable)hero).WorldPosition.X, (float)((Movable)hero).WorldPosition.Y);

            // bah voila on la set
            CollisionStruct.DefaultGravity = new Vector2(0f, 14f);

            // Default gravity is set to (0, 14) just above, before being passed here. The updater
            // starts at the hero's position with zero velocity.
            GravityJetUpdater positionUpdater =
                new GravityJetUpdater(
                heroPosition,
                Vector2.Zero,
                12f, 
                CollisionStruct.DefaultGravity,
                0.85f, 10f, 15f,
                hero);

            // Fixe la valeur du Nervous
            GravityPositionUpdater.NervesRatio = 1.3f;

            // Scroll et pagination
            displayWindow.Scroll = heroPosition;

            // Le Refined Collision Updater
            ((Collidable)level).CollisionUpdater = new RefinedCollisionUpdater(
                level,
                hero,
                true);

            // Met la valeur du PositionUpdater
            ((Movable)hero).PositionUpdater = positionUpdater;

            // Animateur du sprite du heros
            HeroSpriteAnimator animator =
                new HeroSpriteAnimator(hero);
            // Builds the hero's rendered parts from the active gun's firearm and the saved style,
            // writing into the animator passed by ref before it becomes the hero's texture
            // updater.
            GameServices.GetRenderService().BuildRenderedParts(
                ref animator,
                hero.GetActiveGun().GetFirearm(), TreasureHero.GetSave().GetStyle(),
                0);

            ((Drawable)hero).TextureUpdater = animator;

            // Charge les textures statiques !
            LoadStaticTextures(Content);

            // Textures du fond d'arrière plan
            backgroundTexture = Content.Load<Texture2D>("textures/backgrounds/rockBackground");
            blankTexture = Content.Load<Texture2D>("blank");

            // Cible, là où on travaille le brouillard
            fogRenderTarget = new RenderTarget2D(
                ((DrawableGameComponent)base.ScreenManager).GraphicsDevice,
                (int)
                (((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Width * fogScale),
                (int)
                (((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Height * fogScale),
                false,
                SurfaceFormat.Color,
                DepthFormat.None,
                0,
                RenderTargetUsage.DiscardContents);

            // Set des propriétés du blendstate 0
            maskBlendState = new BlendState();
            // The half-size fog target created above uses DiscardContents, so ComputeFogOfWar
            // clears and redraws it every frame. This blend computes result = destination × source
            // alpha (source colour × 0). Drawing with it only scales fog already in the target:
            // texels with alpha 0 remove fog and texels with alpha 1 keep it.
            maskBlendState.AlphaBlendFunction = BlendFunction.Add;
            maskBlendState.AlphaSourceBlend = Blend.Zero;
            maskBlendState.AlphaDestinationBlend = Blend.SourceAlpha;
            maskBlendState.ColorBlendFunction = BlendFunction.Add;
            maskBlendState.ColorSourceBlend = Blend.Zero;
            maskBlendState.ColorDestinationBlend = Blend.SourceAlpha;

            // Blendstate 1
            heroLightBlendState = new BlendState();
            // Here result = source × source colour + destination × source alpha. The hero light
            // adds its own colour weighted by itself and scales the fog colour already cleared
            // into the target.
            heroLightBlendState.AlphaBlendFunction = BlendFunction.Add;
            heroLightBlendState.AlphaSourceBlend = Blend.SourceColor;
            heroLightBlendState.AlphaDestinationBlend = Blend.SourceAlpha;
            heroLightBlendState.ColorBlendFunction = BlendFunction.Add;
            heroLightBlendState.ColorSourceBlend = Blend.SourceColor;
            heroLightBlendState.ColorDestinationBlend = Blend.SourceAlpha;

            // Fog de Guerre
            fogTexture = Content.Load<Texture2D>("textures/sprites/FogOfWar/fogOfWar");
            // Lumière du héros
            heroLightTexture = Content.Load<Texture2D>("textures/sprites/Lights/lightHero");
            // Lumière du heros additive
            heroLightAddTexture = Content.Load<Texture2D>("textures/sprites/Lights/lightHeroAdd");
            // Lumière du heros additive quand il est touché
            heroLightHitTexture = Content.Load<Texture2D>("textures/sprites/Lights/lightHeroAddHit");
            // Masque de lumière des gemmes
            gemMaskTexture = Content.Load<Texture2D>("textures/sprites/Lights/lightGemMask");
            // Robot ( piece ) MASK
            roboPieceMaskTexture = Content.Load<Texture2D>("textures/sprites/Lights/lightRoboPieceMask");
            // Robot ( piece )
            roboPieceTexture = Content.Load<Texture2D>("textures/sprites/Lights/lightRoboPiece");
            // Lumière du portail
            portalLightTexture = Content.Load<Texture2D>("textures/sprites/Lights/lightPortal");
            // Lumière du coffre
            chestLightTexture = Content.Load<Texture2D>("textures/sprites/Lights/lightChest");

            // Lumières des gemmes
            gemLightTextures = new Texture2D[10];
            // Indexed by a cell's layer-A value in DisplayFogOfWarGem, so slots 0 to 9 match those
            // values.
            gemLightTextures[0] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem01");
            gemLightTextures[1] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem02");
            gemLightTextures[2] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem03");
            gemLightTextures[3] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem04");
            gemLightTextures[4] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem05");
            gemLightTextures[5] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem06");
            gemLightTextures[6] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem07");
            gemLightTextures[7] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem08");
            gemLightTextures[8] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem09");
            gemLightTextures[9] = Content.Load<Texture2D>("textures/sprites/Lights/lightGem10");

            // HUD
            ms_hud = new Hud(this, hero);
            // The HUD is built for this screen and hero once the world exists. After caching the
            // inventory backgrounds, the load resets the game's elapsed time so the loading time
            // is not reported as one long frame.
            ms_hud.LoadContent();

            // Textures mises en cache
            (GameServices.GetTextureCache()).Add("textures/backgrounds/InventoryScreenBag");
            (GameServices.GetTextureCache()).Add("textures/backgrounds/InventoryScreenSafe");
            (GameServices.GetTextureCache()).Add("textures/backgrounds/InventoryScreenShop");

            ((GameComponent)base.ScreenManager).Game.ResetElapsedTime();
        }

        /// <summary>
        /// Public and static, so it can be called without a gameplay instance. It fills the shared
        /// front-end textures and fonts, including the button icons.
        /// </summary>
        public static void LoadStaticTextures(ContentManager a_content)
        {
            ms_frontEndBackTexture = a_content.Load<Texture2D>("textures/frontEnd/InfoBoxBackground");
            ms_frontEndBackVerboseTexture = a_content.Load<Texture2D>("textures/frontEnd/InfoBoxBackgroundVerbose");
            ms_frontEndBackTextureLoading = a_content.Load<Texture2D>("textures/frontEnd/InfoBoxLoading");
            ms_frontEndBackTextureSelection = a_content.Load<Texture2D>("textures/frontEnd/inventory/InfoBoxSelection");
            ms_frontEndBackTextureWeapon = a_content.Load<Texture2D>("textures/frontEnd/inventory/InfoBoxWeapon");
            ms_frontEndBackTextureCharacter = a_content.Load<Texture2D>("textures/frontEnd/inventory/InfoBoxCharacter");
            LoadDynamicMenuButtonsTextures(a_content);
            ms_frontEndFont = a_content.Load<SpriteFont>("TreasureHuntFONT_33");
            ms_frontEndTitleFont = a_content.Load<SpriteFont>("TreasureHuntFONT_50");
        }

        public static void LoadDynamicMenuButtonsTextures(ContentManager a_content)
        {
            // Each path comes from the input-icon service, so the A, B, X and Y textures follow
            // whatever path it returns for those keys.
            ms_buttonA = a_content.Load<Texture2D>((GameServices.GetInputIcons()).GetButtonTexturePath(TextureKey.ButtonA));
            ms_buttonB = a_content.Load<Texture2D>((GameServices.GetInputIcons()).GetButtonTexturePath(TextureKey.ButtonB));
            ms_buttonX = a_content.Load<Texture2D>((GameServices.GetInputIcons()).GetButtonTexturePath(TextureKey.ButtonX));
            ms_buttonY = a_content.Load<Texture2D>((GameServices.GetInputIcons()).GetButtonTexturePath(TextureKey.ButtonY));
        }

        private void EquipStartingGun()
        {
            Firearm firearm;
            // With the tutorial option the pistol uses its tutorial constructor. Otherwise it gets
            // explicit weapon stats, the initial seed and the max stack count.
            if (SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart)
            {
                firearm = new Firearm(new PistolItem(true));
            }
            else
            {
                firearm = new Firearm(new PistolItem(new WeaponStats(1, 54), new WeaponStats(1, 54), new WeaponStats(1, 54), new WeaponStats(2, 100), GameTuning.InitialSeed, GameTuning.MaxStacks));
            }
            // The firearm goes into the bag and is assigned to the hero, and its shot kind selects
            // the active gun slot.
            hero.Bag().AddStateBlock(firearm);
            ItemHelpers.AssignToHero(null, firearm.GetFirearm(), hero);
            hero.SetActiveGunSlot(firearm.GetShotKind());
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            base.UnloadContent();
            // Releases everything loaded through this screen's content manager, which includes the
            // assets LoadContent loaded through LoadStaticTextures.
            Content.Unload();
        }

        #endregion
        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The counter resets once it passes 60 and is incremented at the end of every Update,
            // active or not, so it is 0 once every 61 calls. Music is triggered on those calls,
            // and only while the hero is in mode 0.
            if (musicFrameCounter > 60)
            {
                musicFrameCounter = 0;
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // The world advances and status is checked only while this screen is active.
            if (base.IsActive)
            {
                if (hero.Mode() == 0 && musicFrameCounter == 0)
                {
                    if (firstMusic)
                    {
                        GameAudio.PlayRandomAmbient();
                        firstMusic = false;
                    }
                    else
                    {
                        GameAudio.PlayRandomMusic();
                    }
                }
                // After a win the world is not advanced this frame. Trial mode turns the win into
                // LOSE, which the status check below treats as the end of the session; the full
                // game resumes play, the clock and music.
                if (resumeAfterWin)
                {
                    resumeAfterWin = false;
                    if (Base.GameStateManagementGame.IsTrialMode())
                    {
                        ((HeroBase)hero).GameStatus = EGameStatus.LOSE;
                    }
                    else
                    {
                        ((HeroBase)hero).GameStatus = EGameStatus.PLAYING;
                        Time.Resume();
                        BaseAudio.Instance.PlayMusic(1);
                    }
                }
                else
                {
                    // A zoom press is applied here rather than in HandleInput, and the view is
                    // recentered on the hero right after.
                    if (zoomRequested)
                    {
                        displayWindow.ZoomIn();
                        CenterOnHero();
                        zoomRequested = false;
                    }

                    GameServices.GetDynamicMenuManager().EnterFrame();
                    // Uses the Milliseconds component of the elapsed time scaled to seconds, so 16
                    // ms becomes 0.016.
                    elapsedSeconds = (float)(gameTime.ElapsedGameTime.Milliseconds) * 0.001f;

                    // obtient le bank manager chaque frame
                    CaveBankManager caveBankManager = (CaveBankManager)level.CurrentBankManager;

                    // le bank manager respire
                    caveBankManager.GetLevelRegistry().Update(gameTime);

                    // ainsi que le monde
                    ((Drawable)level).Update(gameTime);

                    // ainsi que le heros
                    ((Drawable)hero).Update(gameTime);

                    // Collisions are resolved after the registry, level and hero have all moved
                    // for this frame.
                    level.ResolveCollisions();

                    // hud
                    ms_hud.Update(gameTime);

                    // A pending help mode is shown once for the controlling player and then
                    // cleared.
                    if (ms_displayGardenHelp != EHelpMode.Count)
                    {
                        HelpScreen.ShowHelpScreen(base.ScreenManager, base.ControllingPlayer, hero, ms_displayGardenHelp);
                        ms_displayGardenHelp = EHelpMode.Count;
                    }

                    // Closes the frame that EnterFrame opened at the start of this branch.
                    GameServices.GetDynamicMenuManager().EndFrame(gameTime);
                }
                // Status is checked even on the resume frame, so a trial-mode LOSE set above ends
                // the session in the same Update.
                if (((HeroBase)hero).GameStatus != EGameStatus.PLAYING)
                {
                    if (((HeroBase)hero).GameStatus == EGameStatus.WIN)
                    {
                        // The win pauses the clock and pushes a trial prompt; the flag makes the
                        // next active Update choose between resuming and losing.
                        resumeAfterWin = true;
                        Base.Time.Pause();
                        base.ScreenManager.AddScreen(new TrialPromptScreen(difficulty, hero), base.ControllingPlayer);
                    }
                    else
                    {
                        // Any other non-playing status ends the session. The score is recorded,
                        // highscore saving starts and progression is saved, then the loading
                        // screen swaps to the end-result and hero-selection screens.
                        SaveHighscore();
                        Highscores2.Storage.Instance.StartSaving();
                        SaveStorage.SaveProgression();
                        GridMenuLayouter gridMenuLayouter = new GridMenuLayouter(1, 150, 520, new Vector2((float)192, (float)72));
                        Base.LoadingScreen.Load(base.ScreenManager, false, base.ControllingPlayer, string.Empty, string.Empty, new Vector2((float)100, (float)450), "TreasureHuntFONT_100", new EndResultScreen(difficulty, hero), new HeroSelectScreen(gridMenuLayouter, difficulty, hero));
                    }
                }
            }
            musicFrameCounter++;
        }

        /// <summary>
        /// Draws one hero light sized by energy. The sprite rectangle grows on each side by
        /// ReplayCap + (difficulty + 1) × HistorySize, scaled by energy over max energy; with a
        /// base of 100 at half energy it grows by 50, and at zero energy the light covers only the
        /// sprite. Textures other than the additive and hit lights go into the fog target, so their
        /// screen rectangle is scaled by fogScale.
        /// </summary>
        protected void DisplayFogOfWarHero(Texture2D a_lightTexture)
        {
            SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
            Rectangle spriteRectangle = ((Drawable)hero).OffsetedSpriteRectangle;
            int inflation = GameTuning.ReplayCap + (hero.Difficulty() + 1) * GameTuning.HistorySize;
            inflation = (int)((float)inflation * (hero.Energy() / (float)hero.MaxEnergy()));
            spriteRectangle.Inflate(inflation, inflation);
            Rectangle screenRectangle = new Rectangle();
            // Nothing is drawn when the window transform returns false.
            if (displayWindow.TransformSpriteRectangle(spriteRectangle, out screenRectangle, false))
            {
                if (a_lightTexture != heroLightAddTexture && a_lightTexture != heroLightHitTexture)
                {
                    // A screen rectangle at (400, 200) sized 300×300 becomes (200, 100) sized
                    // 150×150 in the fog target.
                    Rectangle rectangle = new Rectangle((int)((float)screenRectangle.X * fogScale), (int)((float)screenRectangle.Y * fogScale), (int)((float)screenRectangle.Width * fogScale), (int)((float)screenRectangle.Height * fogScale));
                    ((SpriteBatch)spriteBatch).Draw(a_lightTexture, rectangle, null, Color.White);
                }
                else
                {
                    ((SpriteBatch)spriteBatch).Draw(a_lightTexture, screenRectangle, null, Color.White);
                }
            }
        }

        /// <summary>
        /// In mask mode, cuts holes in the fog target around gems, portals, chests and robot
        /// pieces; otherwise draws their coloured lights on screen. The loops cover the visible
        /// cells from the top-left cell with one cell of margin on each side. The visible count is
        /// the cell radius at the current zoom times the grid's column and row counts.
        /// </summary>
        protected void DisplayFogOfWarGem(GameTime gameTime, ref Point a_leftUpCellCoord, bool a_mask)
        {
            SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
            CaveBankManager caveBankManager = (CaveBankManager)level.CurrentBankManager;
            caveBankManager.GetWorldLayout();
            int gemRadius = 70;
            int roboPieceRadius = 140;
            int totalMilliseconds = (int)gameTime.TotalGameTime.TotalMilliseconds;
            Point cell = Point.Zero;
            Rectangle screenRectangle = new Rectangle();
            int cellRadius = CellGrid.GetCellRadius(displayWindow.ZoomValues[displayWindow.ZoomIndex]);
            for (int x = a_leftUpCellCoord.X - 1; x <= a_leftUpCellCoord.X + cellRadius * CellGrid.GetColumnCount() + 1; x++)
            {
                for (int y = a_leftUpCellCoord.Y - 1; y <= a_leftUpCellCoord.Y + cellRadius * CellGrid.GetRowCount() + 1; y++)
                {
                    byte gemKind = caveBankManager.GetCellLayerA(x, y);
                    byte itemCode = SaveStorage.World.cells[x][y].GetObjectCode();
                    // A robot piece is an object code from 18 to 26, and counts only when the
                    // level's active slot equals the hero's tile index.
                    bool isRoboPiece = itemCode >= 18 && itemCode <= 26 && HomeLevel.GetActiveSlot() == hero.TileIndex();
                    bool isChest = itemCode == 8 || itemCode == 9 || itemCode == 10;
                    bool isPortal = itemCode == 1;
                    // Cells whose layer-A value is 10 are skipped unless they hold a portal, robot
                    // piece or chest.
                    if (gemKind != 10 || isPortal || isRoboPiece || isChest)
                    {
                        int radius = isRoboPiece ? roboPieceRadius : gemRadius;
                        cell.X = x;
                        cell.Y = y;
                        Point point = CaveBankManager.CellToWorld(cell);
                        // A square of side 2 × radius, centred 30 units into the cell. For a gem
                        // at world (600, 300) with radius 70 it runs from (560, 260) to (700,
                        // 400).
                        Rectangle worldRectangle = new Rectangle(point.X + 30 - radius, point.Y + 30 - radius, radius * 2, radius * 2);
                        if (displayWindow.TransformSpriteRectangle(worldRectangle, out screenRectangle, false))
                        {
                            Texture2D texture = null;
                            // The mask pass draws the gem mask unrotated at fog scale for every
                            // lit kind, then skips the coloured light.
                            if (a_mask)
                            {
                                texture = gemMaskTexture;
                                Rectangle rectangle = new Rectangle((int)((float)screenRectangle.X * fogScale), (int)((float)screenRectangle.Y * fogScale), (int)((float)screenRectangle.Width * fogScale), (int)((float)screenRectangle.Height * fogScale));
                                ((SpriteBatch)spriteBatch).Draw(texture, rectangle, (Rectangle?)null, Color.White);
                                continue;
                            }
                            if (isRoboPiece)
                            {
                                texture = roboPieceTexture;
                            }
                            else if (isPortal)
                            {
                                texture = portalLightTexture;
                            }
                            else if (isChest)
                            {
                                texture = chestLightTexture;
                            }
                            else
                            {
                                // Any other lit cell uses the gem light chosen by its layer-A
                                // value.
                                texture = gemLightTextures[(int)gemKind];
                            }
                            // The origin is the texture centre, so rotation spins the light in
                            // place.
                            Vector2 origin = new Vector2((float)texture.Width * 0.5f, (float)texture.Height * 0.5f);
                            byte subtype = caveBankManager.GetCellSubtype(x, y);
                            // One full turn every subtype seconds: with subtype 4 the angle grows
                            // by 2π every 4000 ms.
                            float rotation = (float)totalMilliseconds * (float)(Math.PI * 2.0 / (double)(1000 * subtype));
                            // With the origin at the texture centre, the rectangle's X and Y mark
                            // where that centre lands. Shifting by half the size keeps the light
                            // centred on the same spot. Two copies are then drawn, turning in
                            // opposite directions.
                            screenRectangle.Offset(screenRectangle.Width / 2, screenRectangle.Height / 2);
                            ((SpriteBatch)spriteBatch).Draw(texture, screenRectangle, null, Color.White, rotation, origin, SpriteEffects.None, 0f);
                            ((SpriteBatch)spriteBatch).Draw(texture, screenRectangle, null, Color.White, 0f - rotation, origin, SpriteEffects.None, 0f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a rotating fog sprite into the fog target at each cell with a marker, using a
        /// 256-unit square centred like the gem lights. It is drawn in the mask batch, so its alpha
        /// scales the fog already there. The loops start one cell before the top-left cell and,
        /// unlike the gem loops, add no extra cell at the far end.
        /// </summary>
        protected void DisplayFogOfWarWorld(GameTime gameTime, ref Point a_leftUpCellCoord)
        {
            SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
            CaveBankManager caveBankManager = (CaveBankManager)level.CurrentBankManager;
            caveBankManager.GetWorldLayout();
            int radius = 128;
            Vector2 origin = new Vector2((float)fogTexture.Width * 0.5f, (float)fogTexture.Height * 0.5f);
            int totalMilliseconds = (int)gameTime.TotalGameTime.TotalMilliseconds;
            Point cell = Point.Zero;
            Rectangle screenRectangle = new Rectangle();
            int cellRadius = CellGrid.GetCellRadius(displayWindow.ZoomValues[displayWindow.ZoomIndex]);
            for (int x = a_leftUpCellCoord.X - 1; x <= a_leftUpCellCoord.X + cellRadius * CellGrid.GetColumnCount(); x++)
            {
                for (int y = a_leftUpCellCoord.Y - 1; y <= a_leftUpCellCoord.Y + cellRadius * CellGrid.GetRowCount(); y++)
                {
                    if (CaveBankManager.HasMarker(x, y))
                    {
                        cell.X = x;
                        cell.Y = y;
                        Point point = CaveBankManager.CellToWorld(cell);
                        Rectangle worldRectangle = new Rectangle(point.X + 30 - radius, point.Y + 30 - radius, radius * 2, radius * 2);
                        if (displayWindow.TransformSpriteRectangle(worldRectangle, out screenRectangle, false))
                        {
                            byte subtype = caveBankManager.GetCellSubtype(x, y);
                            // Even subtypes turn one way and odd ones the other: subtype 3 gives 1
                            // - 2 × 1 = -1, and subtype 4 gives 1.
                            int direction = 1 - 2 * (subtype % 2);
                            float rotation = (float)(direction * totalMilliseconds) * (float)(Math.PI * 2.0 / (double)(1000 * subtype));
                            screenRectangle.Offset(screenRectangle.Width / 2, screenRectangle.Height / 2);
                            // The offset is applied before scaling by fogScale, so the centre
                            // stays consistent inside the half-size target.
                            Rectangle rectangle = new Rectangle((int)((float)screenRectangle.X * fogScale), (int)((float)screenRectangle.Y * fogScale), (int)((float)screenRectangle.Width * fogScale), (int)((float)screenRectangle.Height * fogScale));
                            ((SpriteBatch)spriteBatch).Draw(fogTexture, rectangle, null, Color.White, rotation, origin, SpriteEffects.None, 0f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds this frame's fog target. The fog colour is reset to transparent before the bank
        /// manager averages into it, and the background tint is averaged from the second palette
        /// for Draw. The target is cleared to the fog colour, lit by the hero light, then scaled by
        /// gem masks and world fog sprites. The back buffer is restored as the render target at the
        /// end.
        /// </summary>
        protected void ComputeFogOfWar(GameTime gameTime, ref Point a_leftUpCellCoord)
        {
            fogColor = Color.Transparent;
            bankManager = (CaveBankManager)level.CurrentBankManager;
            bankManager.ComputeAverageColor(a_leftUpCellCoord.X, a_leftUpCellCoord.Y, ref fogColor, GameTuning.PrimaryPalette);
            bankManager.ComputeAverageColor(a_leftUpCellCoord.X, a_leftUpCellCoord.Y, ref backgroundTint, GameTuning.SecondaryPalette);
            ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.SetRenderTarget(fogRenderTarget);
            ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Clear(ClearOptions.Target, fogColor, 0f, 0);
            SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
            ((SpriteBatch)spriteBatch).Begin(SpriteSortMode.Deferred, heroLightBlendState);
            // The hero light uses its own blend state, in a batch that ends before the mask batch
            // begins, since each batch takes one blend state.
            DisplayFogOfWarHero(heroLightTexture);
            ((SpriteBatch)spriteBatch).End();
            ((SpriteBatch)spriteBatch).Begin(SpriteSortMode.Deferred, maskBlendState);
            // Masks and world fog share the mask blend, so both only scale fog already in the
            // target.
            DisplayFogOfWarGem(gameTime, ref a_leftUpCellCoord, true);
            DisplayFogOfWarWorld(gameTime, ref a_leftUpCellCoord);
            ((SpriteBatch)spriteBatch).End();
            ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.SetRenderTarget(null);
        }

        /// <summary>
        /// Reads the gamer name and network status for the controlling player and adds a score, so
        /// ControllingPlayer must have a value here.
        /// </summary>
        private void SaveHighscore()
        {
            Highscores2.ENetworkStatus networkStatus = default(Highscores2.ENetworkStatus);
            string gamerName = string.Empty;
            Highscores2.Storage.GetGamerAndNetworkInfo(base.ControllingPlayer.Value, ref gamerName, ref networkStatus);
            AddHighscore(gamerName, networkStatus);
        }

        private void AddHighscore(string a_gamerName, Highscores2.ENetworkStatus a_networkStatus)
        {
            int minutes = default(int);
            int seconds = default(int);
            Base.Time.Get(out minutes, out seconds);
            int totalSeconds = 60 * minutes + seconds;
            int nbHits = hero.NbHits;
            int completion = hero.Completion.GetValue();
            // Hits and seconds are stored negated, so fewer hits and a shorter time give larger
            // values: 3 minutes 20 seconds becomes -200. The difficulty name and completion value
            // go in unchanged.
            Highscores2.Highscore highscore = new Highscores2.Highscore(new DateTime(Highscores2.Timing.NowTicks), a_gamerName, difficulty.ToString(), -nbHits, -totalSeconds, completion, string.Empty);
            Highscores2.Storage.Instance.AddHighscore(highscore, a_networkStatus);
        }

        /// <summary>
        /// Main input handler for diverse purpose
        /// </summary>
        /// <param name="input"></param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            // Keyboard and pad states are read for the controlling player only; the mouse state is
            // shared.
            int playerIndex = (int)base.ControllingPlayer.Value;
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            MouseState mouseState = input.CurrentMouseState;
            // The pad counts as disconnected only if it was connected before and is not now. Like
            // a pause request, this opens the pause menu below instead of handling play input.
            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];
            // When the player closed help and select is still down, this frame's input is ignored
            // and the previous states are left unchanged.
            if (HelpScreen.closedByPlayer && HelpScreen.IsSelectPressed(keyboardState, gamePadState, Keys.None))
            {
                return;
            }
            if (!input.IsPauseGame(base.ControllingPlayer) && !gamePadDisconnected)
            {
                GameServices.GetDynamicMenuManager().HandleInput(base.ControllingPlayer, input);
                ms_hud.HandleInput(input);
                // Zoom reacts only on the press edge, comparing against the previous pad and
                // keyboard states.
                if ((gamePadState.IsButtonDown(Buttons.LeftShoulder) && previousGamePadState.IsButtonUp(Buttons.LeftShoulder)) || (keyboardState.IsKeyDown(KeyBindings.Keys[15]) && previousKeyboardState.IsKeyUp(KeyBindings.Keys[15])))
                {
                    zoomRequested = true;
                }
                // The teleport map and the inventory open whenever their button or key is down
                // this frame, not only on the press edge.
                if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed || keyboardState.IsKeyDown(KeyBindings.Keys[6]))
                {
                    CaveBankManager caveBankManager = (CaveBankManager)level.CurrentBankManager;
                    base.ScreenManager.AddScreen(new TeleportMapScreen(base.ControllingPlayer.Value, caveBankManager, hero, false), base.ControllingPlayer);
                }
                if (gamePadState.Buttons.Y == ButtonState.Pressed || keyboardState.IsKeyDown(KeyBindings.Keys[7]))
                {
                    base.ScreenManager.AddScreen(new InventoryScreen(base.ControllingPlayer.Value, hero, MenuKind.Inventory), base.ControllingPlayer);
                }
                // Fire input comes from the first held source, checked in the order right trigger,
                // keyboard key, left mouse button. justPressed compares that same source with its
                // previous state.
                bool justPressed = false;
                bool held = false;
                if (held = gamePadState.IsButtonDown(Buttons.RightTrigger))
                {
                    justPressed = previousGamePadState.IsButtonUp(Buttons.RightTrigger);
                }
                else if (held = keyboardState.IsKeyDown(KeyBindings.Keys[9]))
                {
                    justPressed = previousKeyboardState.IsKeyUp(KeyBindings.Keys[9]);
                }
                else if (held = mouseState.LeftButton == ButtonState.Pressed)
                {
                    justPressed = previousMouseState.LeftButton == ButtonState.Released;
                }
                if (held)
                {
                    hero.FireActiveGun(held, justPressed);
                }
                else
                {
                    // When none of those is held, the left trigger also fires, with its own press
                    // edge.
                    bool leftTriggerHeld = false;
                    if (leftTriggerHeld = gamePadState.IsButtonDown(Buttons.LeftTrigger))
                    {
                        justPressed = previousGamePadState.IsButtonUp(Buttons.LeftTrigger);
                    }
                    if (leftTriggerHeld)
                    {
                        hero.FireActiveGun(true, justPressed);
                    }
                }
                GamePadThumbSticks previousSticks = previousGamePadState.ThumbSticks;
                // Reload starts once, on the change from idle to active. Idle means both
                // right-stick axes are inside ±0.5 with the stick button and key up. Active means
                // any axis past ±0.5, the button or key down, or a new secondary mouse press.
                bool wasRightStickIdle = previousGamePadState.IsButtonUp(Buttons.RightStick)
                    && previousSticks.Right.X < 0.5f
                    && previousSticks.Right.X > -0.5f
                    && previousSticks.Right.Y < 0.5f
                    && previousSticks.Right.Y > -0.5f
                    && previousKeyboardState.IsKeyUp(KeyBindings.Keys[10]);
                GamePadThumbSticks sticks = gamePadState.ThumbSticks;
                bool isRightStickActive = gamePadState.IsButtonDown(Buttons.RightStick)
                    || sticks.Right.X > 0.5f
                    || sticks.Right.X < -0.5f
                    || sticks.Right.Y > 0.5f
                    || sticks.Right.Y < -0.5f
                    || keyboardState.IsKeyDown(KeyBindings.Keys[10])
                    || input.IsNewMouseButtonPress(GameTuning.SecondaryMouseButton);
                if (wasRightStickIdle && isRightStickActive)
                {
                    hero.GetActiveGun().StartReload();
                }
                // Keys fully override the left stick. When both keys of an axis are down, the
                // later check wins, so right and down take priority.
                float horizontal = sticks.Left.X;
                float vertical = sticks.Left.Y;
                if (keyboardState.IsKeyDown(KeyBindings.Keys[2]))
                {
                    horizontal = -1f;
                }
                if (keyboardState.IsKeyDown(KeyBindings.Keys[3]))
                {
                    horizontal = 1f;
                }
                if (keyboardState.IsKeyDown(KeyBindings.Keys[0]))
                {
                    vertical = 1f;
                }
                if (keyboardState.IsKeyDown(KeyBindings.Keys[1]))
                {
                    vertical = -1f;
                }
                // Movement uses the elapsed seconds stored by the last Update, then the camera
                // follows the hero.
                hero.HandleEntry(horizontal, vertical, elapsedSeconds);
                CenterOnHero();
                // While the A action is held, the first colliding object that handles input
                // receives it. Objects that require a release only get it on a new press, and the
                // loop stops at the first handler that accepts.
                if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(KeyBindings.Keys[4]) || mouseState.RightButton == ButtonState.Pressed)
                {
                    PlayerIndex pressingPlayer = PlayerIndex.One;
                    foreach (CollisionStruct collision in ((Collider)hero).CollisionStructList)
                    {
                        IInputHandler inputHandler = collision.Object as IInputHandler;
                        if (inputHandler != null && (!inputHandler.OnlyResolveAButtonIfHasBeenReleased() || input.IsNewButtonPress(Buttons.A, base.ControllingPlayer, out pressingPlayer) || input.IsNewKeyPress(KeyBindings.Keys[4], base.ControllingPlayer, out pressingPlayer) || input.IsNewMouseButtonPress(GameTuning.TertiaryMouseButton)))
                        {
                            inputHandler.HandleAPressed(hero, collision);
                            break;
                        }
                    }
                    // The jump continues while the button is held and is released otherwise.
                    hero.UpdateJump();
                }
                else
                {
                    hero.ReleaseJump();
                }
                // Move and jump scales are reapplied from the tuning values on every frame that
                // reaches here.
                hero.SetMoveScale(GameTuning.DoubleRate);
                hero.SetJumpScale(GameTuning.GrowthRate);
                // Previous states are saved only on this path, so edge checks compare against the
                // last frame that reached here.
                previousGamePadState = gamePadState;
                previousKeyboardState = keyboardState;
                previousMouseState = mouseState;
                return;
            }
            // Reached on a pause request or a disconnected pad.
            GridMenuLayouter menuEntriesLayouter = new GridMenuLayouter(1, 100, 120, new Vector2((float)128, (float)72));
            base.ScreenManager.AddScreen(new PauseMenuScreen(menuEntriesLayouter, hero), base.ControllingPlayer);
        }

        private void CenterOnHero()
        {
            // Centres the display window on the hero's current world position.
            Point worldPosition = ((Movable)hero).WorldPosition;
            displayWindow.AutoCenter((float)worldPosition.X, (float)worldPosition.Y);
        }

        /// <summary>
        /// Principal display
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // The fog target is rendered first, then the background, the level with the fog over
            // it, the additive lights, dynamic menus, the HUD and the transition fade.
            Point leftUpPoint = displayWindow.GetLeftUpPointInMainFrame();
            // The top-left visible world point, converted to a cell, is the start of every fog
            // loop.
            Point leftUpCellCoord = CaveBankManager.WorldToCell(leftUpPoint);
            ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Clear(ClearOptions.Target, clearColor, 0f, 0);
            ComputeFogOfWar(gameTime, ref leftUpCellCoord);
            // The background source rectangle is the scroll and viewport divided by zoom, drawn
            // scaled by zoom. At zoom 2 with scroll (400, 200) on a 1280×720 viewport it samples
            // from (200, 100) at 640×360 and fills the screen, repeating through the wrap sampler.
            float zoom = displayWindow.ZoomValues[displayWindow.ZoomIndex];
            drawRectangle.X = (int)(displayWindow.Scroll.X / zoom);
            drawRectangle.Y = (int)(displayWindow.Scroll.Y / zoom);
            drawRectangle.Width = (int)((float)((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Width / zoom);
            drawRectangle.Height = (int)((float)((DrawableGameComponent)base.ScreenManager).GraphicsDevice.Viewport.Height / zoom);
            // The background batch is Immediate, so its states apply at Begin and the wrap sampler
            // set after Begin stays in effect for the draw.
            SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
            ((SpriteBatch)spriteBatch).Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.SamplerStates[0] = wrapSampler;
            ((SpriteBatch)spriteBatch).Draw(backgroundTexture, Vector2.Zero, (Rectangle?)drawRectangle, backgroundTint, 0f, Vector2.Zero, zoom, SpriteEffects.None, 0f);
            ((SpriteBatch)spriteBatch).End();
            // Above zoom 1 the batch is Immediate, so the clamp point sampler set next is used for
            // the level; a Deferred batch applies its own sampler when it flushes at End.
            if (displayWindow.ZoomValues[displayWindow.ZoomIndex] > 1f)
            {
                ((SpriteBatch)spriteBatch).Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            }
            else
            {
                ((SpriteBatch)spriteBatch).Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            }
            ((DrawableGameComponent)base.ScreenManager).GraphicsDevice.SamplerStates[0] = clampSampler;
            ((Drawable)level).Draw(spriteBatch, displayWindow);
            // The fog target is stretched back by 1 / fogScale, so a 640×360 target covers
            // 1280×720, and it is drawn over the level in the same batch.
            drawRectangle.X = 0;
            drawRectangle.Y = 0;
            drawRectangle.Width = (int)((float)fogRenderTarget.Width * (1f / fogScale));
            drawRectangle.Height = (int)((float)fogRenderTarget.Height * (1f / fogScale));
            ((SpriteBatch)spriteBatch).Draw(fogRenderTarget, drawRectangle, (Rectangle?)null, Color.White);
            ((SpriteBatch)spriteBatch).End();
            ((SpriteBatch)spriteBatch).Begin(SpriteSortMode.Deferred, BlendState.Additive);
            // Additive pass: the coloured gem, portal, chest and robot lights, then the hero
            // light.
            DisplayFogOfWarGem(gameTime, ref leftUpCellCoord, false);
            // A drop in energy since the last Draw restarts the flash at 20 frames, and the hit
            // light shows until the count runs out.
            if (hero.Energy() < previousEnergy)
            {
                hitFlashFrames = hitFlashDuration;
            }
            if (hitFlashFrames > 0)
            {
                DisplayFogOfWarHero(heroLightHitTexture);
                hitFlashFrames--;
            }
            else
            {
                DisplayFogOfWarHero(heroLightAddTexture);
            }
            // Stored after the comparison so the next Draw can detect a new drop.
            previousEnergy = hero.Energy();
            ((SpriteBatch)spriteBatch).End();
            GameServices.GetDynamicMenuManager().Draw(gameTime, displayWindow);
            ms_hud.Draw(gameTime, true);
            base.Draw(gameTime);
            // During a transition the back buffer fades by 255 minus TransitionAlpha.
            if (base.TransitionPosition > 0f)
            {
                base.ScreenManager.FadeBackBufferToBlack(255 - base.TransitionAlpha);
            }
        }

        #endregion
    }
}
