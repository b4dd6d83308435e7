/*
 * Shows the world map as a scrollable, zoomable picture built from the saved world's cells, and in
 * teleport mode lets the player pick a portal spot where the linked portal is moved. The
 * constructor picks the starting view center, on the hero or on the linked portal. LoadContent
 * creates the display window and builds the map texture, which also fills the NPC and portal-spot
 * lists. HandleInput moves the shared view center and re-centers the window on each call, and Draw
 * renders the map slice and markers from that state. The view center is kept in map cells, one
 * texture pixel per cell, while markers are given in world pixels and converted on each draw.
 * Teleport and DrawFocus both call FindPortalSpot, so the green focus marker and an accepted
 * teleport agree for the same view center and zoom.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using Base;

/// <summary>
/// The world map screen
/// </summary>
public sealed class TeleportMapScreen : GameScreen
    {
        /// <summary>
        /// View offset used in the portal tutorial
        /// </summary>
        public static Vector2 TutorialViewOffset = new Vector2(-8f, -18f); // When the map zoomed in, the hero is not at the center, this compensates for that....

        /// <summary>
        /// Margin of the hud arrows from the screen edge
        /// </summary>
        public static float edgeMargin = 100f;

        /// <summary>
        /// Size of the hud arrow
        /// </summary>
        public static float arrowSize = 32f;

        /// <summary>
        /// Extra gap added to edgeMargin when placing the arrows; with the defaults the left arrow
        /// sits at x 110 and the right one at 1280 - 100 - 32 - 10 = 1138. The arrow position
        /// fields below read these statics in their initializers, and static initializers run in
        /// textual order, so these three must stay declared above them.
        /// </summary>
        public static float edgePadding = 10f;

        /// <summary>
        /// Hud arrow left position
        /// </summary>
        public static Vector2 LeftArrowPosition = new Vector2(edgeMargin + edgePadding, 360f);

        /// <summary>
        /// Hud arrow right position
        /// </summary>
        public static Vector2 RightArrowPosition = new Vector2(1280f - edgeMargin - arrowSize - edgePadding, 360f);

        /// <summary>
        /// Hud arrow top position
        /// </summary>
        public static Vector2 TopArrowPosition = new Vector2(640f, edgeMargin + edgePadding);

        /// <summary>
        /// Hud arrow bottom position
        /// </summary>
        public static Vector2 BottomArrowPosition = new Vector2(640f, 720f - edgeMargin - arrowSize - edgePadding);

        /// <summary>
        /// Controling player index
        /// </summary>
        public static PlayerIndex? DefaultPlayer = new PlayerIndex?(PlayerIndex.One);

        /// <summary>
        /// Create the map screen
        /// </summary>
        public TeleportMapScreen(PlayerIndex? controllingPlayer, CaveBankManager caveBank, TreasureHero hero, bool teleportMode)
        {
            // A given player overwrites the shared static DefaultPlayer, so it holds the last
            // player passed to any instance; a null argument leaves the earlier value in place.
            if (controllingPlayer.HasValue)
            {
                DefaultPlayer = new PlayerIndex?(controllingPlayer.Value);
            }
            this.caveBank = caveBank;
            this.hero = hero;
            this.teleportMode = teleportMode;
            // Opening fades in over 1.5 seconds; closing is given zero transition time.
            base.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            base.TransitionOffTime = TimeSpan.FromSeconds(0.0);
            // Depending on the mode the map displays differently
            if (this.teleportMode)
            {
                // Teleport mode starts on the linked portal and the plain map starts on the hero.
                // Both only store viewCenter, which works before LoadContent because the display
                // window does not exist yet and is centered on this value there.
                this.CenterOnPortal();
            }
            else
            {
                this.CenterOnHero();
            }
            // Applied after centering, so it shifts the portal-based center by (-8, -18) cells;
            // LoadContent adds one zoom step for the same tutorial mode.
            if (teleportMode && hero.HelpMode() == TreasureHunt.EHelpMode.Tuto_8_Portal)
            {
                this.SetViewCenter(this.GetViewCenter() + TutorialViewOffset);
            }
            // Sets the shared HelpScreen flag that HandleInput tests before it processes any
            // input.
            HelpScreen.closedByPlayer = true;
        }

        /// <summary>
        /// Fonts
        /// </summary>
        private SpriteFont smallFont;
        private SpriteFont mediumFont;
        private SpriteFont titleFont;

        /// <summary>
        /// Input system
        /// </summary>
        private GamePadState previousGamePadState;
        /// <summary>
        /// Previous states give edge detection: a press counts only when the button is down now and
        /// was up on the last processed call.
        /// </summary>
        private KeyboardState previousKeyboardState;

        /// <summary>
        /// The background map
        /// </summary>
        private Texture2D mapTexture;

        /// <summary>
        /// Border round the map
        /// </summary>
        private Texture2D borderTexture;

        /// <summary>
        /// Border round the map in teleport mode
        /// </summary>
        private Texture2D teleportBorderTexture;

        /// <summary>
        /// A portal
        /// </summary>
        private Texture2D homePortalTexture;

        /// <summary>
        /// Another portal
        /// </summary>
        private Texture2D worldPortalTexture;

        /// <summary>
        /// A portal that moves
        /// </summary>
        private Texture2D movingPortalTexture;

        /// <summary>
        /// Hero image
        /// </summary>
        private Texture2D heroTexture;

        /// <summary>
        /// Green image in transport mode. Means player can go there.
        /// </summary>
        private Texture2D greenFocusTexture;

        /// <summary>
        /// Red image in transport mode. Means player cant go there.
        /// </summary>
        private Texture2D redFocusTexture;

        /// <summary>
        /// Question mark. Used for NPC
        /// </summary>
        private Texture2D questionMarkTexture;

        /// <summary>
        /// Marks the puzzle piece goal
        /// </summary>
        private Texture2D puzzlePieceTexture;

        /// <summary>
        /// Input icons and hud arrows
        /// </summary>
        private Texture2D buttonBTexture;
        private Texture2D buttonXTexture;
        private Texture2D buttonYTexture;
        private Texture2D buttonATexture;
        private Texture2D zoomButtonTexture;
        private Texture2D metersTexture;
        private Texture2D horizontalArrowTexture;
        private Texture2D verticalArrowTexture;

        /// <summary>
        /// Texture filter when scaling map.
        /// </summary>
        private SamplerState mapSampler = new SamplerState();

        /// <summary>
        /// View window over the map
        /// </summary>
        private DisplayWindow displayWindow;

        /// <summary>
        /// Level's collision map
        /// </summary>
        private CaveBankManager caveBank;

        /// <summary>
        /// the Hero
        /// </summary>
        private TreasureHero hero;

        /// <summary>
        /// In teleport mode
        /// </summary>
        private bool teleportMode;

        /// <summary>
        /// Zoom icon vertical offset
        /// </summary>
        private int zoomIconOffsetY;

        /// <summary>
        /// Position of the focus marker in teleport mode.
        /// </summary>
        private Point focusPosition;

        /// <summary>
        /// Current position of the map view.
        /// </summary>
        private Vector2 viewCenter = Vector2.Zero;

        /// <summary>
        /// NPC locations
        /// </summary>
        private List<Point> npcLocations = new List<Point>();

        /// <summary>
        /// Spots you can move to
        /// </summary>
        private List<Point> portalSpots = new List<Point>();

        /// <summary>
        /// Players goal
        /// </summary>
        private Point goalPosition = Point.Zero;

        /// <summary>
        /// Colors
        /// </summary>
        private Color backgroundColor = Color.Lavender;
        /// <summary>
        /// blockedColor marks cells that IsAreaClear reports clear, plus the fixed pixel for cell
        /// (1, 1); solidColor marks nonzero terrain that IsTileCodeSolid does not accept.
        /// </summary>
        private Color blockedColor = new Color(14, 15, 17);
        private Color solidColor = new Color(28, 54, 34);
        private Color highlightColor = new Color(87, 203, 108);
        /// <summary>
        /// The same radius is passed to IsAreaClear when coloring the map and when FindPortalSpot
        /// tests a candidate, so a cell drawn in blockedColor is not accepted as a portal spot.
        /// </summary>
        private int clearRadius = 2;
        private Vector2 zoomTextPosition = new Vector2(540f, 100f);
        /// <summary>
        /// Focus label offsets are relative to focusPosition; the button icon adds teleportIcon
        /// offsets and the portal icon adds portalIcon offsets on top, so the button sits at
        /// focusPosition + (160, 18) and the portal icon at + (270, 14).
        /// </summary>
        private int focusTextOffsetX = 80;
        private int focusTextOffsetY = 20;
        private int teleportIconOffsetX = 80;
        private int teleportIconOffsetY = -2;
        private int portalIconOffsetX = 190;
        private int portalIconOffsetY = -6;
        private int zoomIconOffsetX = -50;
        private Vector2 titlePosition = new Vector2(160f, 40f);
        private Color goldColor = new Color(245, 193, 43);
        private Color greyColor = new Color(189, 181, 181);
        private Vector2 goalTextOffset = new Vector2(55f, 25f);
        /// <summary>
        /// Half-width of the square FindPortalSpot scans, picked by displayWindow.ZoomIndex: 5
        /// cells at index 0, 3 at index 1 and 1 at index 2, so the index must stay within 0 to 2.
        /// Index 0 scans 11 by 11 cells and index 2 only 3 by 3.
        /// </summary>
        private int[] searchRadii = new int[3]
        {
            5, 
            3, 
            1
        };
        /// <summary>
        /// Colors for terrain codes that IsTileCodeSolid accepts, indexed by the terrain byte minus
        /// 102; the 33 entries cover codes 102 to 134, and a solid code outside that range would
        /// index past the array.
        /// </summary>
        private Color[] tileColors = new Color[33]
        {
            new Color(44, 235, 173), 
            new Color(32, 215, 31), 
            new Color(107, 3, 159), 
            new Color(208, 91, 175), 
            new Color(71, 198, 229), 
            new Color(229, 143, 71), 
            new Color(39, 151, 208), 
            new Color(201, 175, 124), 
            new Color(40, 42, 192), 
            new Color(48, 30, 61), 
            new Color(184, 55, 32), 
            new Color(129, 59, 47), 
            new Color(84, 38, 31), 
            new Color(178, 125, 61), 
            new Color(255, 234, 52), 
            new Color(147, 155, 129), 
            new Color(46, 78, 64), 
            new Color(242, 242, 242), 
            new Color(40, 255, 8), 
            new Color(119, 8, 11), 
            new Color(52, 64, 34), 
            new Color(57, 69, 39), 
            new Color(22, 127, 63), 
            new Color(33, 115, 92), 
            new Color(46, 96, 46), 
            new Color(55, 120, 45), 
            new Color(71, 45, 19), 
            new Color(186, 186, 186), 
            new Color(149, 149, 149), 
            new Color(222, 222, 222), 
            new Color(97, 97, 97), 
            new Color(43, 43, 43), 
            new Color(121, 97, 58)
        };
        
        /// <summary>
        /// Current map view position.
        /// </summary>
        public Vector2 GetViewCenter()
        {
            return this.viewCenter;
        }

        /// <summary>
        /// Set map view position
        /// </summary>
        public void SetViewCenter(Vector2 value)
        {
            // Only stores the value; callers that need the window to follow call
            // displayWindow.AutoCenter afterwards, as LoadContent and HandleInput do.
            this.viewCenter = value;
        }

        /// <summary>
        /// Center the view on the hero.
        /// </summary>
        private void CenterOnHero()
        {
            // The hero's world pixels are turned into a cell, the unit viewCenter and the map
            // texture use.
            Point worldPosition = this.hero.WorldPosition;
            Point point = CaveBankManager.PixelsToCell(worldPosition.X, worldPosition.Y);
            this.SetViewCenter(new Vector2((float)point.X, (float)point.Y));
        }

        private void CenterOnPortal()
        {
            // Reads the linked portal's LocalPosition, truncated to int and converted with
            // WorldToCell; Teleport writes that same property when it moves the portal.
            Point point = CaveBankManager.WorldToCell(new Point((int)this.hero.CurrentLevel().GetPortal().GetLinkedPortal().LocalPosition.X, (int)this.hero.CurrentLevel().GetPortal().GetLinkedPortal().LocalPosition.Y));
            this.SetViewCenter(new Vector2((float)point.X, (float)point.Y));
        }

        /// <summary>
        /// Go to new level. Only works if player is in transport mode.
        /// </summary>
        private void Teleport()
        {
            // Outside teleport mode the call does nothing, so the teleport key has no effect on
            // the plain map.
            if (this.teleportMode)
            {
                // The float view center is truncated to a cell; on success FindPortalSpot rewrites
                // x and y to the matched cell.
                int x = (int)this.GetViewCenter().X;
                int y = (int)this.GetViewCenter().Y;
                bool flag = this.FindPortalSpot(ref x, ref y);
                if (flag)
                {
                    Point cell = new Point(x, y);
                    // The cell is converted back to world units and stored as the linked portal's
                    // LocalPosition before MoveIntoPortal, so the hero enters the portal at its
                    // new place.
                    Point point = CaveBankManager.CellToWorld(cell);
                    this.hero.CurrentLevel().GetPortal().GetLinkedPortal().LocalPosition = new Vector2((float)point.X, (float)point.Y);
                    this.hero.MoveIntoPortal(this.hero.CurrentLevel().GetPortal().GetLinkedPortal(), false, false);
                    // Tutorial completion and ExitScreen follow only a successful move.
                    HelpScreen.CompletePortalTutorial(this.ScreenManager, this.ControllingPlayer, this.hero);
                    this.ExitScreen();
                }
                else
                {
                    // No spot in the search square: only a sound effect plays and the screen stays
                    // open.
                    GameAudio.Instance.PlaySoundEffect(68);
                }
            }
        }

        /// <summary>
        /// Load content
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            // The ContentManager is created on demand from the game's services with the root
            // "Content"; UnloadContent unloads it.
            if (this.Content == null)
            {
                this.Content = new ContentManager(base.ScreenManager.Game.Services, "Content");
            }
            this.smallFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_33");
            this.mediumFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_50");
            this.titleFont = this.Content.Load<SpriteFont>("TreasureHuntFONT_100");
            // The display window covers the whole viewport; AutoCenter then applies the view
            // center chosen in the constructor.
            this.displayWindow = new DisplayWindow(base.ScreenManager.GraphicsDevice.Viewport, GameTuning.ComboMultipliers, 1, new Point(base.ScreenManager.GraphicsDevice.Viewport.Width, base.ScreenManager.GraphicsDevice.Viewport.Height), Point.Zero, false, base.ScreenManager.GraphicsDevice.Viewport.Width, base.ScreenManager.GraphicsDevice.Viewport.Height, 0.0f, 0.0f);
            this.displayWindow.AutoCenter(this.GetViewCenter().X, this.GetViewCenter().Y);
            // Pairs with the constructor's tutorial offset, giving one zoom step.
            if (this.hero.HelpMode() == TreasureHunt.EHelpMode.Tuto_8_Portal)
            {
                this.displayWindow.ZoomIn();
            }
            // Linear filtering blends neighboring cells when the map is scaled up; Clamp keeps
            // edge cells from sampling the opposite side.
            this.mapSampler.Filter = TextureFilter.Linear;
            this.mapSampler.AddressU = TextureAddressMode.Clamp;
            this.mapSampler.AddressV = TextureAddressMode.Clamp;
            // BuildMapTexture also fills npcLocations and portalSpots, which Draw and the hero's
            // portal count rely on; the lists are only appended to, so it is called once here.
            this.FindGoal();
            this.mapTexture = this.BuildMapTexture(base.ScreenManager.GraphicsDevice, this.Content);
            this.borderTexture = this.Content.Load<Texture2D>("textures/frontend/map/border");
            this.teleportBorderTexture = this.Content.Load<Texture2D>("textures/frontend/map/CPUborder");
            this.homePortalTexture = this.Content.Load<Texture2D>("textures/frontend/map/portalHome");
            this.worldPortalTexture = this.Content.Load<Texture2D>("textures/frontend/map/portalWorld");
            this.movingPortalTexture = this.Content.Load<Texture2D>("textures/frontend/map/movingPortalWorld");
            this.heroTexture = this.Content.Load<Texture2D>("textures/frontend/map/hero");
            this.questionMarkTexture = this.Content.Load<Texture2D>("textures/frontend/map/questionMark");
            this.puzzlePieceTexture = this.Content.Load<Texture2D>("textures/frontend/map/puzzlePieceMark");
            this.buttonBTexture = this.Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ACTION));
            this.buttonXTexture = this.Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonX));
            this.buttonYTexture = this.Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonY));
            this.buttonATexture = this.Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonA));
            this.zoomButtonTexture = this.Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.DEBUG_MODIFIER));
            this.metersTexture = this.Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.FN0_textures_backdrops_meters_Art));
            this.horizontalArrowTexture = this.Content.Load<Texture2D>("textures/frontend/Hud/horArrow");
            this.verticalArrowTexture = this.Content.Load<Texture2D>("textures/frontend/Hud/vertArrow");
            // Focus textures are loaded only in teleport mode, and DrawFocus is only called in
            // that mode.
            if (this.teleportMode)
            {
                this.greenFocusTexture = this.Content.Load<Texture2D>("textures/frontend/map/greenFocus");
                this.redFocusTexture = this.Content.Load<Texture2D>("textures/frontend/map/redFocus");
            }
            if (this.teleportMode)
            {
                HelpScreen.TryShowPortalHelp(this.ScreenManager, this.ControllingPlayer, this.hero);
            }
            if (this.teleportMode)
            {
                // Two help prompts in teleport mode: five or more live bag items, and energy under
                // 90% of the base reward, computed with integer division, so a base reward of 250
                // gives a threshold of 225. Both prompts can be shown in the same load.
                if (this.hero.Bag().GetLiveCount() >= 5)
                {
                    HelpScreen.ShowHelpScreen(this.ScreenManager, this.ControllingPlayer, this.hero, TreasureHunt.EHelpMode.SellBagContent);
                }
                if (this.hero.Energy() < (9 * GameTuning.GetBaseReward(this.hero.Difficulty())) / 10)
                {
                    HelpScreen.ShowHelpScreen(this.ScreenManager, this.ControllingPlayer, this.hero, TreasureHunt.EHelpMode.RefillEnergy);
                }
            }
        }

        /// <summary>
        /// Find the puzzle piece location
        /// </summary>
        private void FindGoal()
        {
            // With no active slot (-1) goalPosition stays Point.Zero and Draw skips the goal.
            // Otherwise the slot's grid point maps to the middle of its room on both axes using
            // roomWidth: slot (2, 3) with roomWidth 16 gives (40, 56).
            if (HomeLevel.GetActiveSlot() != -1)
            {
                Point point = HomeLevel.GetSlotPoints()[HomeLevel.GetActiveSlot()];
                this.goalPosition = new Point((int)(((float)point.X + 0.5f) * (float)CaveBankManager.roomWidth), (int)(((float)point.Y + 0.5f) * (float)CaveBankManager.roomWidth));
            }
        }

        /// <summary>
        /// Draw the map based on the collision map
        /// </summary>
        private Texture2D BuildMapTexture(GraphicsDevice graphicsDevice, ContentManager content)
        {
            // One texture pixel per world cell, stored row-major at j * width + i, the layout
            // SetData expects for a width by height texture.
            int width = SaveStorage.World.width;
            int height = SaveStorage.World.height;
            int num = width * height;
            int num2 = 0;
            Color[] array = new Color[num];
            // The loops skip the outer ring of cells, so those pixels keep default(Color),
            // transparent black.
            for (int i = 1; i < width - 1; i++)
            {
                for (int j = 1; j < height - 1; j++)
                {
                    if ((byte)SaveStorage.World.cells[i][j].GetSurface() != 0)
                    {
                        num2++;
                    }
                    // Tests run in order: clear area first, then nonzero terrain, then stratum
                    // color; only the last branch can record a portal spot.
                    if (this.caveBank.IsAreaClear(i, j, this.clearRadius))
                    {
                        array[j * width + i] = this.blockedColor;
                    }
                    else if ((byte)SaveStorage.World.cells[i][j].GetTerrain() != 0)
                    {
                        if (CaveBankManager.IsTileCodeSolid(SaveStorage.World.cells[i][j].GetTerrain()))
                        {
                            // Solid codes get their own color from tileColors; any other nonzero
                            // terrain shares solidColor.
                            array[j * width + i] = this.tileColors[(byte)SaveStorage.World.cells[i][j].GetTerrain() - 102];
                        }
                        else
                        {
                            array[j * width + i] = this.solidColor;
                        }
                    }
                    else
                    {
                        // Empty terrain takes its stratum's palette color; either pressure-switch
                        // marker raises each channel by 60 so switches stand out.
                        int paletteIndex = (int)SaveStorage.World.cells[i][j].GetStratum();
                        array[j * width + i] = GameTuning.TertiaryPalette[paletteIndex];
                        MarkerState marker = SaveStorage.World.cells[i][j].GetSurface();
                        if (marker == MarkerState.PressureSwitch || marker == MarkerState.HalfPressureSwitch)
                        {
                            array[j * width + i].R = (byte)((int)GameTuning.TertiaryPalette[paletteIndex].R + 60);
                            array[j * width + i].G = (byte)((int)GameTuning.TertiaryPalette[paletteIndex].G + 60);
                            array[j * width + i].B = (byte)((int)GameTuning.TertiaryPalette[paletteIndex].B + 60);
                        }
                        if (SaveStorage.World.cells[i][j].GetObjectCode() == 1)
                        {
                            // Cells with object code 1 are stored in world units as portal spots,
                            // the same object code and clear-area test FindPortalSpot applies.
                            this.portalSpots.Add(CaveBankManager.CellToWorld(new Point(i, j)));
                        }
                    }
                    // Object codes 10 to 12 become NPC markers whatever branch colored the cell.
                    if (SaveStorage.World.cells[i][j].GetObjectCode() >= 10 && SaveStorage.World.cells[i][j].GetObjectCode() <= 12)
                    {
                        this.npcLocations.Add(CaveBankManager.CellToWorld(new Point(i, j)));
                    }
                }
            }
            // Overwrites the pixel for cell (1, 1) with blockedColor.
            array[width + 1] = this.blockedColor;
            Texture2D texture2D = new Texture2D(graphicsDevice, width, height);
            texture2D.SetData<Color>(array);
            // The hero's activated-portal count is the number of spots collected above.
            this.hero.SetPortalsActivated(this.portalSpots.Count);
            return texture2D;
        }

        /// <summary>
        /// Center a texture on a point accounting for map's zoom and position
        /// </summary>
        private Vector2 DrawMarker(SpriteBatch spriteBatch, Texture2D texture, Point position, bool pulse)
        {
            // Position is in world pixels; adding half the texture size before PixelsToCell and
            // taking it off again after the transform centers the texture on the point on screen.
            int width = texture.Width;
            int height = texture.Height;
            // Position on the zoomed in map
            Point point = CaveBankManager.PixelsToCell(position.X + width / 2, position.Y + height / 2);
            // Position in the window accounting for scroll
            Rectangle rectangle;
            bool flag = this.displayWindow.TransformSpriteRectangle(new Rectangle(point.X, point.Y, width, height), out rectangle, false);
            rectangle = new Rectangle(rectangle.X - width / 2, rectangle.Y - height / 2, width, height);
            if (flag)
            {
                if (pulse)
                {
                    // The pulse scale follows the wall-clock millisecond: 0.5 at 0 ms rising to
                    // about 1.7 at 999 ms, then snapping back each second; the origin makes it
                    // grow around the texture center.
                    float num = (float)DateTime.Now.Millisecond * 0.0012f + 0.5f;
                    Vector2 origin = new Vector2((float)width * 0.5f, (float)height * 0.5f);
                    spriteBatch.Draw(texture, new Vector2((float)rectangle.X, (float)rectangle.Y) + origin, null, Color.White, 0f, origin, num, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.Draw(texture, rectangle, null, Color.White);
                }
            }
            // Returns the top-left corner even when the transform reports the marker as not
            // visible and nothing was drawn.
            return new Vector2((float)rectangle.X, (float)rectangle.Y);
        }

        /// <summary>
        /// Draw the goal on the map, with an arrow at the screen edge when it is off screen
        /// </summary>
        private Vector2 DrawGoal(SpriteBatch spriteBatch, Texture2D texture, Point position, bool pulse)
        {
            // In the portal tutorial nothing is drawn, no arrows appear and the origin is
            // returned; Draw still writes its label relative to the returned point.
            if (this.hero.HelpMode() == TreasureHunt.EHelpMode.Tuto_8_Portal)
            {
                return new Vector2(0f, 0f);
            }
            // Same centering as DrawMarker, except the half-size shift is applied only when
            // visible; the arrow tests below read the resulting rectangle.
            int width = texture.Width;
            int height = texture.Height;
            Point point = CaveBankManager.PixelsToCell(position.X + width / 2, position.Y + height / 2);
            Rectangle value;
            bool flag = this.displayWindow.TransformSpriteRectangle(new Rectangle(point.X, point.Y, width, height), out value, false);
            if (flag)
            {
                value = new Rectangle(value.X - width / 2, value.Y - height / 2, width, height);
                if (pulse)
                {
                    float num = (float)DateTime.Now.Millisecond * 0.0012f + 0.5f;
                    Vector2 origin = new Vector2((float)width * 0.5f, (float)height * 0.5f);
                    spriteBatch.Draw(texture, new Vector2((float)value.X, (float)value.Y) + origin, null, Color.White, 0f, origin, num, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.Draw(texture, value, null, Color.White);
                }
            }
            // Edge arrows use a 132-pixel band (edgeMargin + arrowSize): the left arrow shows when
            // the goal's right edge is left of x 132, the right arrow when its left edge plus 132
            // passes the window width. Horizontal and vertical tests are separate, so a goal off a
            // corner shows two arrows.
            if (value.X + value.Width - (edgeMargin + arrowSize) < 0f)
            {
                spriteBatch.Draw(this.horizontalArrowTexture, LeftArrowPosition, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0f);
                // Each arrow carries the goal label, 32 pixels toward the screen center from the
                // arrow.
                spriteBatch.DrawString(this.smallFont, "目标", LeftArrowPosition + new Vector2(32f, 0f), this.goldColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            }
            else if (value.X + (edgeMargin + arrowSize) > this.displayWindow.WindowRectangle.Width)
            {
                spriteBatch.Draw(this.horizontalArrowTexture, RightArrowPosition, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(this.smallFont, "目标", RightArrowPosition - new Vector2(32f, 0f), this.goldColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            }
            if (value.Y + value.Height - (edgeMargin + arrowSize) < 0f)
            {
                spriteBatch.Draw(this.verticalArrowTexture, TopArrowPosition, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(this.smallFont, "目标", TopArrowPosition + new Vector2(0f, 32f), this.goldColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            }
            else if (value.Y + (edgeMargin + arrowSize) > this.displayWindow.WindowRectangle.Height)
            {
                // FlipVertically points the vertical arrow downward for the bottom edge, as
                // FlipHorizontally does for the left.
                spriteBatch.Draw(this.verticalArrowTexture, BottomArrowPosition, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.FlipVertically, 0f);
                spriteBatch.DrawString(this.smallFont, "目标", BottomArrowPosition - new Vector2(0f, 32f), this.goldColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            }
            return new Vector2((float)value.X, (float)value.Y);
        }

        /// <summary>
        /// Draws a static question mark at every stored NPC location.
        /// </summary>
        private void DrawNpcs(SpriteBatch spriteBatch)
        {
            foreach (Point point in this.npcLocations)
            {
                this.DrawMarker(spriteBatch, this.questionMarkTexture, point, false);
            }
        }

        /// <summary>
        /// Scans a square of radius searchRadii[ZoomIndex] around cell (x, y), column by column,
        /// and returns the first cell that is not clear and has object code 1, writing it back
        /// through x and y. The strict bounds keep the square inside the grid: with radius 3 and
        /// width 200, x must be 4 to 196, so i runs from 1 to 199. A center too near the edge
        /// returns false without scanning, and on failure x and y are unchanged.
        /// </summary>
        private bool FindPortalSpot(ref int x, ref int y)
        {
            int num = this.searchRadii[this.displayWindow.ZoomIndex];
            if (x > num && x < SaveStorage.World.width - num && y > num && y < SaveStorage.World.height - num)
            {
                for (int i = x - num; i <= x + num; i++)
                {
                    for (int j = y - num; j <= y + num; j++)
                    {
                        if (!this.caveBank.IsAreaClear(i, j, this.clearRadius) && SaveStorage.World.cells[i][j].GetObjectCode() == 1)
                        {
                            x = i;
                            y = j;
                            return true;
                        }
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Picks green when FindPortalSpot finds a spot at the view center and red otherwise, draws
        /// the moving-portal image under it and returns whether a spot was found. The matched x and
        /// y are only local, so the view does not snap to the spot; focusPosition is kept for
        /// Draw's labels.
        /// </summary>
        private bool DrawFocus(SpriteBatch spriteBatch, int zoom)
        {
            Texture2D image = this.greenFocusTexture;
            bool flag = true;
            int x = (int)this.GetViewCenter().X;
            int y = (int)this.GetViewCenter().Y;
            if (!this.FindPortalSpot(ref x, ref y))
            {
                image = this.redFocusTexture;
                flag = false;
            }
            // Centered on the viewport and pulled back by half a zoomed cell: with a 1280 by 720
            // viewport, zoom 2 and a 64-pixel image, x is 640 - 1 - 32 = 607.
            this.focusPosition = new Point(base.ScreenManager.GraphicsDevice.Viewport.Width / 2 - zoom / 2 - image.Width / 2, base.ScreenManager.GraphicsDevice.Viewport.Height / 2 - zoom / 2 - image.Height / 2);
            spriteBatch.Draw(this.movingPortalTexture, new Rectangle(this.focusPosition.X, this.focusPosition.Y, this.movingPortalTexture.Width, this.movingPortalTexture.Height), null, Color.White);
            spriteBatch.Draw(image, new Rectangle(this.focusPosition.X, this.focusPosition.Y, image.Width, image.Height), null, Color.White);
            return flag;
        }

        /// <summary>
        /// Unload the content
        /// </summary>
        public override void UnloadContent()
        {
            base.UnloadContent();
            // Releases every asset loaded through this screen's ContentManager.
            this.Content.Unload();
        }

        /// <summary>
        /// Update the screen
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // No per-frame logic of its own; the view only moves in HandleInput.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Handle input
        /// </summary>
        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            // ControllingPlayer must have a value; its index selects this player's keyboard and
            // gamepad states.
            int value = (int)this.ControllingPlayer.Value;
            KeyboardState keyboardState = input.CurrentKeyboardStates[value];
            GamePadState gamePadState = input.CurrentGamePadStates[value];
            // While the shared help flag is set and select is held, the call returns early,
            // skipping exit, zoom, teleport and movement and leaving the previous states as they
            // were.
            if (HelpScreen.closedByPlayer && HelpScreen.IsSelectPressed(keyboardState, gamePadState, KeyBindings.Keys[6]))
            {
                return;
            }
            // Exit out to level screen
            PlayerIndex playerIndex;
            // Exits on menu cancel or on the release of Keys[6], down on the last processed call
            // and up now, rather than on its press.
            if (input.IsMenuCancel(this.ControllingPlayer, out playerIndex) || ((this.previousKeyboardState.IsKeyDown(KeyBindings.Keys[6]) && keyboardState.IsKeyUp(KeyBindings.Keys[6]))))
            {
                this.ExitScreen();
            }
            else
            {
                // Zoom in
                if ((gamePadState.IsButtonDown(Buttons.LeftShoulder) &&
                    this.previousGamePadState.IsButtonUp(Buttons.LeftShoulder)) ||
                    (keyboardState.IsKeyDown(KeyBindings.Keys[15]) &&
                    this.previousKeyboardState.IsKeyUp(KeyBindings.Keys[15])))
                {
                    this.displayWindow.ZoomIn();
                }
                // Teleport if in world map view
                if ((gamePadState.Buttons.X == ButtonState.Pressed &&
                    this.previousGamePadState.Buttons.X == ButtonState.Released) ||
                    (keyboardState.IsKeyDown(KeyBindings.Keys[5]) &&
                    this.previousKeyboardState.IsKeyUp(KeyBindings.Keys[5])))
                {
                    // Teleport may call ExitScreen; the rest of this call still runs and moves the
                    // view.
                    this.Teleport();
                }
                // Movement
                float x = gamePadState.ThumbSticks.Left.X;
                // Stick Y is negated so pushing up lowers the row. Keyboard keys override the
                // stick, and when both opposite keys are held the later check wins, giving +1.
                float num = -gamePadState.ThumbSticks.Left.Y;
                if (keyboardState.IsKeyDown(KeyBindings.Keys[2]))
                {
                    x = -1f;
                }
                if (keyboardState.IsKeyDown(KeyBindings.Keys[3]))
                {
                    x = 1f;
                }
                if (keyboardState.IsKeyDown(KeyBindings.Keys[0]))
                {
                    num = -1f;
                }
                if (keyboardState.IsKeyDown(KeyBindings.Keys[1]))
                {
                    num = 1f;
                }
                // Base step of 10 cells per call for the stick and 5 for the keyboard, divided by
                // the zoom value: at zoom 2 a full stick moves 5 cells and a key 2.5.
                float num2 = 10f;
                if (InputState.ms_usingKeyboard)
                {
                    num2 = 5f;
                }
                float num3 = num2 / this.displayWindow.ZoomValues[this.displayWindow.ZoomIndex];
                Vector2 vector = this.GetViewCenter() + new Vector2(num3 * x, num3 * num);
                // Restrain movement to map's border
                if (vector.X < 0f)
                {
                    // Each axis is clamped to 0 through the texture size; the upper bound equals
                    // width or height, one past the last cell.
                    vector.X = 0f;
                }
                if (vector.X > (float)this.mapTexture.Width)
                {
                    vector.X = (float)this.mapTexture.Width;
                }
                if (vector.Y < 0f)
                {
                    vector.Y = 0f;
                }
                if (vector.Y > (float)this.mapTexture.Height)
                {
                    vector.Y = (float)this.mapTexture.Height;
                }
                // The window is re-centered on every processed call, even without movement.
                this.SetViewCenter(vector);
                this.displayWindow.AutoCenter(this.GetViewCenter().X, this.GetViewCenter().Y);
                // Previous states are only refreshed here, so the exit and early-return paths keep
                // the older states.
                this.previousGamePadState = gamePadState;
                this.previousKeyboardState = keyboardState;
            }
        }

        /// <summary>
        /// Draw the screen
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, this.backgroundColor, 0f, 0);
            // The map slice is measured in cells: scroll divided by zoom gives the first cell, and
            // 1280 / zoom by 720 / zoom cells fill the screen.
            float num = this.displayWindow.ZoomValues[this.displayWindow.ZoomIndex];
            int x = (int)((float)this.displayWindow.Scroll.X / num);
            int y = (int)((float)this.displayWindow.Scroll.Y / num);
            // The remainder of scroll by zoom is the part of a cell already scrolled past; it is
            // subtracted from the draw position together with half a cell. Scroll X 1005 at zoom 4
            // starts at cell 251, 320 cells wide, drawn at x -2 - 1 = -3.
            int x2 = (int)this.displayWindow.Scroll.X % (int)num;
            int y2 = (int)this.displayWindow.Scroll.Y % (int)num;
            Rectangle value = new Rectangle(x, y, (int)(1280f / num), (int)(720f / num));
            SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
            // Immediate mode draws in call order and lets the sampler assigned right after Begin
            // apply to the map draw.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            base.ScreenManager.GraphicsDevice.SamplerStates[0] = this.mapSampler;
            Vector2 position = new Vector2(-num / 2f - (float)x2, -num / 2f - (float)y2);
            spriteBatch.Draw(this.mapTexture, position, new Rectangle?(value), Color.White, 0f, Vector2.Zero, num, SpriteEffects.None, 1f);
            // Markers draw over the map in order: NPCs, home portal, portal spots, linked portal,
            // then the pulsing hero on top.
            this.DrawNpcs(spriteBatch);
            this.DrawMarker(spriteBatch, this.homePortalTexture, this.hero.CurrentLevel().GetPortal().WorldPosition, false);
            foreach (Point point  in this.portalSpots)
            {
                this.DrawMarker(spriteBatch, this.worldPortalTexture, point, false);
            }
            this.DrawMarker(spriteBatch, this.worldPortalTexture, this.hero.CurrentLevel().GetPortal().GetLinkedPortal().WorldPosition, false);
            this.DrawMarker(spriteBatch, this.heroTexture, this.hero.WorldPosition, true);
            // Skipped while FindGoal has left the goal at Point.Zero.
            if (this.goalPosition != Point.Zero)
            {
                Vector2 position2 = this.DrawGoal(spriteBatch, this.puzzlePieceTexture, this.goalPosition, true);
                spriteBatch.DrawString(this.smallFont, "目标", position2 + this.goalTextOffset, this.goldColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            }
            if (this.teleportMode)
            {
                // The teleport border and gold title are drawn over the markers.
                spriteBatch.Draw(this.teleportBorderTexture, new Rectangle(0, 0, base.ScreenManager.GraphicsDevice.Viewport.Width, base.ScreenManager.GraphicsDevice.Viewport.Height), Color.White);
                spriteBatch.DrawString(this.titleFont, "世界传送门地图", this.titlePosition, this.goldColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                // Draw teleport text or mouse over location text
                if (this.DrawFocus(spriteBatch, (int)num))
                {
                    // After DrawFocus, focusPosition anchors a button icon and teleport text on
                    // success, or a portal icon and hint text otherwise.
                    spriteBatch.Draw(this.buttonBTexture, new Rectangle(this.focusPosition.X + this.focusTextOffsetX + this.teleportIconOffsetX, this.focusPosition.Y + this.focusTextOffsetY + this.teleportIconOffsetY, this.buttonATexture.Width, this.buttonATexture.Height), Color.White);
                    spriteBatch.DrawString(this.smallFont, "传送", new Vector2((float)(this.focusPosition.X + this.focusTextOffsetX), (float)(this.focusPosition.Y + this.focusTextOffsetY)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                }
                else
                {
                    spriteBatch.Draw(this.worldPortalTexture, new Rectangle(this.focusPosition.X + this.focusTextOffsetX + this.portalIconOffsetX, this.focusPosition.Y + this.focusTextOffsetY + this.portalIconOffsetY, this.worldPortalTexture.Width, this.worldPortalTexture.Height), Color.White);
                    spriteBatch.DrawString(this.smallFont, "把鼠标移动到传送门上", new Vector2((float)(this.focusPosition.X + this.focusTextOffsetX), (float)(this.focusPosition.Y + this.focusTextOffsetY)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                }
            }
            else
            {
                // The plain map uses its own border and a grey title.
                spriteBatch.Draw(this.borderTexture, new Rectangle(0, 0, base.ScreenManager.GraphicsDevice.Viewport.Width, base.ScreenManager.GraphicsDevice.Viewport.Height), Color.White);
                spriteBatch.DrawString(this.titleFont, "世界地图", this.titlePosition, this.greyColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            }
            // Draw zoom meter
            spriteBatch.Draw(this.zoomButtonTexture, new Rectangle((int)this.zoomTextPosition.X + this.zoomIconOffsetX, (int)this.zoomTextPosition.Y + this.zoomIconOffsetY, this.zoomButtonTexture.Width, this.zoomButtonTexture.Height), Color.White);
            // The zoom label is followed by the current zoom value.
            spriteBatch.DrawString(this.mediumFont, "放大 x" + num, this.zoomTextPosition, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            spriteBatch.End();
            // base.Draw runs after End, outside this batch.
            base.Draw(gameTime);
            // Fade to black when transitioning
            if (base.TransitionPosition > 0f)
            {
                // While the screen is still transitioning, the back buffer is faded by 255 minus
                // the transition alpha.
                base.ScreenManager.FadeBackBufferToBlack(255 - base.TransitionAlpha);
            }
        }
}
