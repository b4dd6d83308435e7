/*
 * Draws the gameplay heads-up display (energy bar, heart, bag fill, sensor distance, position,
 * ammo, equipment wheel) and turns keyboard, gamepad and mouse-wheel input into the hero's
 * equipment selection. LoadContent must run before Draw, because every draw method reads the
 * textures and fonts it loads. HandleInput compares the current input states with the ones it
 * stored on the previous call, so each press is handled once. Draw wraps all sub-draws in one
 * SpriteBatch Begin/End pair, starting with the background. The draw methods share a single
 * StringBuilder as a scratch buffer, and the public static ms_ values set the layout in screen
 * pixels.
 */
using System;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Base;
using PlatformBase;

namespace TreasureHunt
{
    /// <summary>
    /// Heads-up display shown during gameplay.
    /// </summary>
    public class Hud
    {

        #region Fields

        /// <summary>
        /// Owning screen; ParentScreen exposes it to get the controlling player and the
        /// SpriteBatch.
        /// </summary>
        GameScreen gameScreen;

        // Font used to show all the text
        SpriteFont spriteFont;
        SpriteFont SpriteFontSmall;

        // State for updating the menu.
        GamePadState gamePadState;
        /// <summary>
        /// Input states saved at the end of HandleInput; UpdateMenuSelection compares them with the
        /// new states to detect fresh presses and wheel movement.
        /// </summary>
        KeyboardState keyboardState;
        MouseState mouseState;

        // For animating the selected entry.
        bool isSelected;
        int weaponOffsetIndex;
        /// <summary>
        /// Wheel-selected slot, kept in 0..3 by the modulo step in UpdateMenuSelection.
        /// </summary>
        int selectedEntry;
        /// <summary>
        /// Extra wheel distance, in steps of GameTuning.MenuWidth, added when the wheel lands on
        /// unowned slots so they are skipped.
        /// </summary>
        private int wheelOffSetValue = 0;

        private TreasureHero m_hero;
        HomeLevel m_situation;

        #region Energy/Weapon content

        /// <summary>
        /// Five bar textures indexed by Hero.Difficulty() in DrawEnergy, so that value must stay
        /// within 0..4.
        /// </summary>
        Texture2D[] m_energyBarTextures;
        Texture2D m_energyBackgroundTexture;
        Texture2D m_hudBackgroundTexture;
        Texture2D m_hudForegroundTexture;
        Texture2D m_sensorTexture;
        Texture2D m_heartTex;

        /// <summary>
        /// Static fields, so every Hud instance shares these textures and the last LoadContent call
        /// sets them.
        /// </summary>
        static Texture2D ebomberImg;
        static Texture2D sprayImg;
        static Texture2D sprayShotGunImg;
        static Texture2D bazookaImg;
        /// <summary>
        /// Ammo icons in slot order 0..3, indexed by the active gun slot in DrawWeapons alongside
        /// bombImgOffset.
        /// </summary>
        Texture2D[] crossNumberTextures;
        Texture2D weaponFrame;
        Texture2D m_rightUpArrow;
        Texture2D m_rightDownArrow;
        /// <summary>
        /// Public statics so other code can draw the same input icons; LoadContent loads them
        /// through the input icon service.
        /// </summary>
        public static Texture2D m_selectEquipmentButton1Tex;
        public static Texture2D m_selectEquipmentButton2Tex;
        public static Texture2D m_selectEquipmentButton3Tex;
        public static Texture2D m_selectEquipmentButton4Tex;
        public static Texture2D m_inventoryButtonTex;
        public static Texture2D m_mapButtonTex;
        Texture2D m_inventoryTutoArrow;

        /// <summary>
        /// Reused destination rectangle; Draw overwrites every field of it before each use.
        /// </summary>
        Rectangle screenPos = new Rectangle();
        /// <summary>
        /// Shared text buffer; each method sets Length to 0 before writing into it, so what an
        /// earlier draw left there never shows.
        /// </summary>
        private StringBuilder moneyStringBuilder = new StringBuilder(100, 150);

        /// <summary>
        /// Pixel gap between ammo icons for each gun slot; slot 0 draws three rounds at x offsets
        /// 0, 16 and 32.
        /// </summary>
        private int[] bombImgOffset = new int[] { 16, 50, 4, 100 };
        /// <summary>
        /// Screen positions of the four equipment slots; static fields are initialized first, so
        /// ms_debugOffset is already set. Slot 0 is (173+910, -88+657) = (1083, 569).
        /// </summary>
        private Vector2[] itemImgPos = new Vector2[] {
            ms_debugOffset + new Vector2(910f, 657f),
            ms_debugOffset + new Vector2(970f, 695f),
            ms_debugOffset + new Vector2(910f, 739f),
            ms_debugOffset + new Vector2(850f, 695f)
        };
        /// <summary>
        /// Moves the selection frame 2 pixels above the selected thumbnail.
        /// </summary>
        Vector2 m_frameOffset = new Vector2(0, -2);
        #endregion

        private Color currentZoneTextColor = Color.White;
        /// <summary>
        /// Reload text color; DrawWeapons rewrites its green channel every frame, so the stored
        /// value changes.
        /// </summary>
        private Color m_greyTextColor = new Color(255, 255, 10);
        private Color m_greenTextColor = Color.LawnGreen;
        private Color m_redTextColor = Color.Red;

        public static int ms_debug = 0;
        public static Vector2 ms_debugOffset = new Vector2(173f, -88f);
        /// <summary>
        /// Vertical offset added to almost every HUD position; the background top becomes 432 + 75
        /// = 507.
        /// </summary>
        public static Vector2 ms_HudOffset = new Vector2(0f, 75f);
        public static Point ms_energyPos = new Point(483, 595);
        public static Vector2 ms_heartPos = new Vector2(460f, 615f);
        public static Vector2 ms_sensorPos = new Vector2(130f, 551f);
        public static Vector2 ms_distanceOffset = new Vector2(0f, 25f);
        public static Vector2 ms_ValuesOffset = new Vector2(0f, 17f);
        public static Vector2 ms_currentPos = new Vector2(865f, 581f);
        public static Vector2 ms_cashPos = new Vector2(1010f, 591);
        public static Vector2 ms_cashPos2 = new Vector2(1008f, 612f);
        public static Point ms_cashValueDisplayPos = new Point(1060, 680);
        public static Vector2 ms_ammoLeftPos = new Vector2(972f, 604f);
        public static Vector2 ms_arrowOffset = new Vector2(50f, 2f);
        public static Vector2 ms_bagPos = new Vector2(310f, 580f);
        public static Vector2 ms_inventoryTextOffset = new Vector2(30f, 5);
        public static Vector2 ms_inventoryButtonOffset = new Vector2(-40f, 35f);
        public static Vector2 ms_tutoArrowOffset = new Vector2(-151f, -144f);
        public static Vector2 ms_tutoEnergyOffset = new Vector2(-10f, 69);
        public static Vector2 ms_tutoStrPos = new Vector2(100f, 60f);
        public static Vector2 ms_mapTextOffset = new Vector2(40f, 5f);
        public static Vector2 ms_mapButtonOffset = new Vector2(-40f, 62f);
        static public Vector2 ms_rocketDiggerCompletionPos = new Vector2(500f, 550f);
        public static float ms_fontScale = 1.0f;
        public static float ms_fontScaleSmall = 1.0f;
        /// <summary>
        /// Energy bar width in pixels at full energy; DrawEnergy scales the filled part from it.
        /// </summary>
        public static int ms_energyBarLength = 450;
        public static int ms_energyBarUnitaryHeight = 10;
        #endregion
        #region Initialization

        /// <summary>
        /// Stores the screen and hero; the level is read once here, at construction.
        /// </summary>
        public Hud(GameScreen a_parentScreen, TreasureHero a_hero)
        {

            gameScreen = a_parentScreen;
            m_hero = a_hero;
            m_situation = a_hero.CurrentLevel();
        }

        /// <summary>
        /// Uses the content service; it must be called before Draw, which needs every texture and
        /// font assigned here.
        /// </summary>
        public void LoadContent()
        {
            spriteFont = GameServices.GetContent().Load<SpriteFont>("TreasureHuntFONT_50");
            SpriteFontSmall = GameServices.GetContent().Load<SpriteFont>("TreasureHuntFONT_33");
            m_energyBarTextures = new Texture2D[5];
            m_energyBarTextures[0] = GameServices.GetContent().Load<Texture2D>("textures/sprites/Energy/energy0");
            m_energyBarTextures[1] = GameServices.GetContent().Load<Texture2D>("textures/sprites/Energy/energy1");
            m_energyBarTextures[2] = GameServices.GetContent().Load<Texture2D>("textures/sprites/Energy/energy2");
            m_energyBarTextures[3] = GameServices.GetContent().Load<Texture2D>("textures/sprites/Energy/energy3");
            m_energyBarTextures[4] = GameServices.GetContent().Load<Texture2D>("textures/sprites/Energy/energy4");

            m_energyBackgroundTexture = GameServices.GetContent().Load<Texture2D>("textures/sprites/Energy/energyBack");


            // The background depends on the save's difficulty: Normal and Hardcore get their own
            // textures, and any other value falls through to the last one.
            EDifficulty diff = SaveStorage.CurrentSave.Difficulty;
            if (diff == EDifficulty.Normal)
            {
                m_hudBackgroundTexture = GameServices.GetContent().Load<Texture2D>("textures/frontend/hudBack");
            }
            else if (diff == EDifficulty.Hardcore)
            {
                m_hudBackgroundTexture = GameServices.GetContent().Load<Texture2D>("textures/frontend/hudBack_hardcore");
            }
            else
            {
                m_hudBackgroundTexture = GameServices.GetContent().Load<Texture2D>("textures/frontend/hudBack_ironman");
            }

            m_heartTex = GameServices.GetContent().Load<Texture2D>("textures/frontend/hud/heart");

            #region loading equipements

            ebomberImg = GameServices.GetContent().Load<Texture2D>("textures/frontend/Hud/ammo_revolver");
            sprayImg = GameServices.GetContent().Load<Texture2D>("textures/frontend/Hud/ammo_shotgun");
            sprayShotGunImg = GameServices.GetContent().Load<Texture2D>("textures/frontend/Hud/ammo_machineGun");
            bazookaImg = GameServices.GetContent().Load<Texture2D>("textures/frontend/Hud/ammo_bazooka");
            // The array order sets which ammo icon goes with which gun slot index.
            crossNumberTextures = new Texture2D[] { ebomberImg, sprayImg, sprayShotGunImg, bazookaImg };
            weaponFrame = GameServices.GetContent().Load<Texture2D>("textures/frontend/Hud/weaponFrame");
            // Input-icon textures come from whatever path the input icon service returns for each
            // key, not from fixed asset names.
            m_selectEquipmentButton1Tex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON1));
            m_selectEquipmentButton2Tex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON2));
            m_selectEquipmentButton3Tex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON3));
            m_selectEquipmentButton4Tex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON4));
            m_inventoryButtonTex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.INVENTORY_BUTTON));
            m_inventoryTutoArrow = GameServices.GetContent().Load<Texture2D>("textures/frontend/Hud/tutoArrow");
            m_mapButtonTex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.MAP_BUTTON));
            m_rightUpArrow = GameServices.GetContent().Load<Texture2D>("textures/frontend/Hud/RightUpArrow");
            m_rightDownArrow = GameServices.GetContent().Load<Texture2D>("textures/frontend/Hud/RightDownArrow");

            #endregion
        }

        #endregion

        #region Update and Draw

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < itemImgPos.Length; i++)
            {
                // Walking mode reads slot i as a gun, other modes read it as an item; both casts
                // assume slot numbers 0..3 line up with both enums.
                Firearm equipment = (Hero.Mode() == AimMode.Walking) ? Hero.GetGun((ItemKind)i) : Hero.GetItem((FireMode)i);
                if (equipment != null)
                {
                    equipment.GetFirearm().IsReady();

                }
            }
        }
        public void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ParentScreen.ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            MouseState mouseStates = input.CurrentMouseState;
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The selection must run before the stored states are overwritten below, since it
            // compares new states with last call's states.
            UpdateMenuSelection(ref keyboardState, ref mouseStates, ref gamePadState);
            this.keyboardState = keyboardState;
            this.mouseState = mouseStates;
            this.gamePadState = gamePadState;
        }

        private void UpdateMenuSelection(ref KeyboardState keyboardState, ref MouseState mouseState, ref GamePadState gamePadState)
        {
            bool playCashSound = true;
            // && binds tighter than ||, so this fires on a keyboard key that just went down or a
            // D-pad direction that just went down, but not while either is held.
            if (keyboardState.IsKeyDown(KeyBindings.Keys[(int)TextureKey.SELECT_BUTTON1]) && this.keyboardState.IsKeyUp(KeyBindings.Keys[(int)TextureKey.SELECT_BUTTON1]) ||
                gamePadState.IsButtonDown(Buttons.DPadUp) && this.gamePadState.IsButtonUp(Buttons.DPadUp))
            {
                SelectEquipement(FireMode.SlotUp, playCashSound);
            }
            if (keyboardState.IsKeyDown(KeyBindings.Keys[(int)TextureKey.SELECT_BUTTON2]) && this.keyboardState.IsKeyUp(KeyBindings.Keys[(int)TextureKey.SELECT_BUTTON2]) ||
                gamePadState.IsButtonDown(Buttons.DPadRight) && this.gamePadState.IsButtonUp(Buttons.DPadRight))
            {
                SelectEquipement(FireMode.SlotRight, playCashSound);
            }
            if (keyboardState.IsKeyDown(KeyBindings.Keys[(int)TextureKey.SELECT_BUTTON3]) && this.keyboardState.IsKeyUp(KeyBindings.Keys[(int)TextureKey.SELECT_BUTTON3]) ||
                gamePadState.IsButtonDown(Buttons.DPadDown) && this.gamePadState.IsButtonUp(Buttons.DPadDown))
            {
                SelectEquipement(FireMode.SlotDown, playCashSound);
            }
            if (keyboardState.IsKeyDown(KeyBindings.Keys[(int)TextureKey.SELECT_BUTTON4]) && this.keyboardState.IsKeyUp(KeyBindings.Keys[(int)TextureKey.SELECT_BUTTON4]) ||
                gamePadState.IsButtonDown(Buttons.DPadLeft) && this.gamePadState.IsButtonUp(Buttons.DPadLeft))
            {
                SelectEquipement(FireMode.SlotLeft, playCashSound);
            }
            // A wheel change picks a slot from the wheel's total position, not from the size of
            // the change.
            if (mouseState.ScrollWheelValue != this.mouseState.ScrollWheelValue)
            {
                AimMode standingMode = m_hero.Mode();
                while (true)
                {
                    // Example with MenuWidth 120, wheel 240 and offset 0: -(240)/120 = -2, -2 % 4
                    // = -2, plus 4 gives slot 2.
                    this.selectedEntry = -(mouseState.ScrollWheelValue + this.wheelOffSetValue) / GameTuning.MenuWidth;
                    this.selectedEntry %= 4;
                    if (this.selectedEntry < 0)
                        this.selectedEntry += 4;

                    // Only Walking with that gun or UsingTurbo with that item counts as owned; any
                    // other mode counts as not owned.
                    bool owned = standingMode == AimMode.Walking
                        ? Hero.HasGun((ItemKind)this.selectedEntry)
                        : standingMode == AimMode.UsingTurbo && Hero.HasItem((FireMode)this.selectedEntry);
                    if (owned)
                        break;

                    // Not owned: move the offset one slot in the direction the wheel turned and
                    // recompute. The loop ends only on a slot the current mode owns.
                    int num = ((mouseState.ScrollWheelValue > this.mouseState.ScrollWheelValue) ? 1 : -1);
                    this.wheelOffSetValue = this.wheelOffSetValue + num * GameTuning.MenuWidth;
                }
                playCashSound = false;
                // Wheel selection passes false, so the rejection sound (effect 68) is never played
                // for it.
                this.SelectEquipement((FireMode)this.selectedEntry, false);
            }
        }
        /// <summary>
        /// Choosing the slot already active, or one not owned, returns early and plays effect 68
        /// only when playCashSound is set. Effect 69 plays only after an actual change.
        /// </summary>
        private void SelectEquipement(FireMode nextSelectedEquipement, bool playCashSound)
        {
            AimMode standingMode = m_hero.Mode();
            if (standingMode == AimMode.Walking)
            {
                // Walking mode reads the FireMode slot as a gun slot by its numeric value.
                ItemKind arme = (ItemKind)nextSelectedEquipement;
                if (Hero.ActiveGunSlot() == arme)
                {
                    if (playCashSound)
                    {
                        GameAudio.Instance.PlaySoundEffect(68);
                    }
                    return;
                }
                if (!Hero.HasGun(arme))
                {
                    if (playCashSound)
                    {
                        GameAudio.Instance.PlaySoundEffect(68);
                    }
                    return;
                }
                Hero.SetActiveGunSlot(arme);
            }
            else
            {
                if (Hero.ActiveItemSlot() == nextSelectedEquipement)
                {
                    if (playCashSound)
                    {
                        GameAudio.Instance.PlaySoundEffect(68);
                    }
                    return;
                }
                if (!Hero.HasItem(nextSelectedEquipement))
                {
                    if (playCashSound)
                    {
                        GameAudio.Instance.PlaySoundEffect(68);
                    }
                    return;
                }
                Hero.SetActiveItemSlot(nextSelectedEquipement);
            }
            GameAudio.Instance.PlaySoundEffect(69);
        }
        private void UpdateKeyboardItemSelection(ref KeyboardState keyboardState, ref GamePadState gamePadState)
        {

        }
        /// <summary>
        /// Draws the HUD.
        /// </summary>
        public void Draw(GameTime gameTime, bool a_drawTuto)
        {
            // Sprites are drawn in call order, so the background goes first and the overlays
            // follow on top of it.
            SpriteBatch spriteBatch = ParentScreen.ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            screenPos.X = (int)ms_HudOffset.X;
            screenPos.Y = 432 + (int)ms_HudOffset.Y;
            screenPos.Width = m_hudBackgroundTexture.Width;
            screenPos.Height = m_hudBackgroundTexture.Height;


            spriteBatch.Draw(m_hudBackgroundTexture, screenPos, Color.White);
            // Draw energy
            DrawEnergy(spriteBatch, gameTime, a_drawTuto);
            DrawLife(spriteBatch, gameTime);
            DrawSensorViewDistance(spriteBatch);
            // Position text indexes a stratum name table with TileIndex, so it is drawn only when
            // the index is not negative.
            if (Hero.TileIndex() >= 0)
                DrawSensorViewCurrrent(spriteBatch);
            DrawInventory(spriteBatch, gameTime, a_drawTuto);
            // The map button is placed from the sensor position plus the HUD and map-button
            // offsets; its label uses the same offsets plus ms_mapTextOffset.
            screenPos.X = (int)(ms_sensorPos.X + ms_HudOffset.X + ms_mapButtonOffset.X);
            screenPos.Y = (int)(ms_sensorPos.Y + ms_HudOffset.Y + ms_mapButtonOffset.Y);
            screenPos.Width = m_mapButtonTex.Width;
            screenPos.Height = m_mapButtonTex.Height;
            spriteBatch.Draw(m_mapButtonTex, screenPos, Color.White);
            spriteBatch.DrawString(SpriteFontSmall, "打开地图", ms_sensorPos + ms_mapTextOffset + ms_mapButtonOffset + ms_HudOffset, Color.White, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
            DrawWeapons(spriteBatch);
            DrawItems(spriteBatch);
            DrawDistanceCap(spriteBatch);
            spriteBatch.End();
        }
        /// <summary>
        /// Draws the money label, then the hero's coins followed by '$'. Amounts over 999999999 are
        /// shown as that fixed maximum to limit the text width.
        /// </summary>
        private void DrawCash(SpriteBatch spriteBatch)
        {
            #region Money
            spriteBatch.DrawString(SpriteFontSmall, "现金", ms_cashPos + ms_HudOffset, Color.White, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
            moneyStringBuilder.Length = 0;
            if (Hero.Coins() > 999999999)
            {
                moneyStringBuilder.Append("999999999$");
            }
            else
            {
                moneyStringBuilder.Concat(Hero.Coins());
                moneyStringBuilder.Append('$');
            }
            spriteBatch.DrawString(spriteFont, moneyStringBuilder, ms_cashPos2 + ms_HudOffset, Color.White, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
            #endregion
        }
        /// <summary>
        /// When live count equals capacity, the full text blinks in red. Otherwise it draws "count
        /// / capacity" as three strings placed 24 and 37 pixels apart.
        /// </summary>
        private void DrawInventory(SpriteBatch spriteBatch, GameTime gameTime, bool a_drawTutoArrow )
        {
            #region "Inventory"
            Color c = Color.White;
            if (m_hero.Bag().GetLiveCount() == m_hero.Bag().GetCapacity())
            {
                c = Color.Red;

                // Milliseconds is the 0..999 part of total time; dividing by 500 gives 0 or 1, so
                // the text shows during the first half of each second.
                if (gameTime.TotalGameTime.Milliseconds / 500 % 2 == 0)
                    spriteBatch.DrawString(spriteFont, "全满", ms_bagPos + ms_HudOffset, c, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
            }
            else
            {
                moneyStringBuilder.Length = 0;
                moneyStringBuilder.Concat(m_hero.Bag().GetLiveCount());
                spriteBatch.DrawString(spriteFont, moneyStringBuilder, ms_bagPos + ms_HudOffset, c, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
                spriteBatch.DrawString(spriteFont, "/", ms_bagPos + new Vector2(24, 0) + ms_HudOffset, c, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
                moneyStringBuilder.Length = 0;
                moneyStringBuilder.Concat(m_hero.Bag().GetCapacity());
                spriteBatch.DrawString(spriteFont, moneyStringBuilder, ms_bagPos + new Vector2(37, 0) + ms_HudOffset, c, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
            }
            spriteBatch.Draw(m_inventoryButtonTex, new Rectangle((int)(ms_bagPos.X + ms_HudOffset.X + ms_inventoryButtonOffset.X), (int)(ms_bagPos.Y + ms_HudOffset.Y + ms_inventoryButtonOffset.Y), m_inventoryButtonTex.Width, m_inventoryButtonTex.Height), Color.White);
            spriteBatch.DrawString(SpriteFontSmall, "物品栏", ms_bagPos + ms_inventoryTextOffset + ms_inventoryButtonOffset + ms_HudOffset, Color.White, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);

            // The tutorial block runs only up to Tuto_7_PostInventory by enum order, and the arrow
            // itself appears only at Tuto_6_PreInventory, with the same half-second blink.
            if (a_drawTutoArrow && (int)m_hero.HelpMode() <= (int)EHelpMode.Tuto_7_PostInventory)
            {
                if (gameTime.TotalGameTime.Milliseconds / 500 % 2 == 0)
                {
                    if (m_hero.HelpMode() == EHelpMode.Tuto_6_PreInventory)
                    {
                        spriteBatch.Draw(m_inventoryTutoArrow, new Rectangle((int)(ms_bagPos.X + ms_HudOffset.X + ms_tutoArrowOffset.X), (int)(ms_bagPos.Y + ms_HudOffset.Y + ms_tutoArrowOffset.Y),
                           m_inventoryTutoArrow.Width, m_inventoryTutoArrow.Height), Color.White);
                        spriteBatch.DrawString(spriteFont, "进入你的 \n物品栏", ms_bagPos + ms_HudOffset + ms_tutoArrowOffset + new Vector2(-50, -60f), Color.White, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
                    }
                }
            }
            #endregion
        }

            /// <summary>
            /// Only on tile index 1: builds "label filled / total" from HomeLevel's tile counts and
            /// draws it at the completion position.
            /// </summary>
            private void DrawDistanceCap(SpriteBatch spriteBatch)
            {
                if (m_hero.TileIndex() == 1)
                {
                    HomeLevel.IsCompleted();
                    moneyStringBuilder.Length = 0;
                    moneyStringBuilder.Append("罗博迪戈完成度：");
                    moneyStringBuilder.Concat(HomeLevel.GetFilledTileCount());
                    moneyStringBuilder.Append(" / ");
                    moneyStringBuilder.Concat(HomeLevel.GetTileCount());

                    spriteBatch.DrawString(spriteFont, moneyStringBuilder, ms_HudOffset + ms_rocketDiggerCompletionPos, Color.White, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
                }
            }
        private void DrawWeapons(SpriteBatch spriteBatch)
        {
            #region "draw weapons"
            // Turbo mode shows a yellow label instead of ammo. Reloading shows pulsing text.
            // Otherwise one icon is drawn per round in the active gun's stack.
            if (m_hero.Mode() == AimMode.UsingTurbo)
            {
                spriteBatch.DrawString(SpriteFontSmall, "大炮", ms_ammoLeftPos + new Vector2(0, 4f) + ms_HudOffset, Color.Yellow, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
            }
            else if (m_hero.GetActiveGun().IsReloading())
            {
                // Millisecond 0..999 times 0.255 gives a green channel from 0 to 254, which makes
                // the text color cycle once per second.
                m_greyTextColor.G = (byte)(DateTime.Now.Millisecond * 0.255f);
                spriteBatch.DrawString(SpriteFontSmall, "重新读取中...", ms_ammoLeftPos + new Vector2(0, 4f) + ms_HudOffset, m_greyTextColor, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
            }
            else
            {
                // The active gun slot indexes both crossNumberTextures and bombImgOffset, so it
                // must be 0..3.
                int i = (int)(Hero.ActiveGunSlot()), count = m_hero.GetActiveGun().GetFirearm().GetStack();
                for (int x = 0; x < count; x++)
                {
                    spriteBatch.Draw(crossNumberTextures[i], ms_ammoLeftPos + new Vector2(x * bombImgOffset[i], 0) + ms_HudOffset, Color.White);
                }
            }
            #endregion
        }
        private void DrawItems(SpriteBatch spriteBatch)
        {
            #region "Draw items"

            for (int i = 0; i < itemImgPos.Length; i++)
            {
                // Same walking or item choice as Update; empty slots are skipped, and each owned
                // one draws its thumbnail at its fixed slot position.
                Firearm equipment = (Hero.Mode() == AimMode.Walking) ? Hero.GetGun((ItemKind)i) : Hero.GetItem((FireMode)i);
                if (equipment != null)
                {
                    spriteBatch.Draw(((IDescriptibleBase)equipment.GetFirearm()).GetThumbnail(), itemImgPos[i], Color.White);
                }
            }
            // The frame goes on the active gun slot when walking and on the active item slot
            // otherwise.
            int selected = (Hero.Mode() == AimMode.Walking) ? (int)Hero.ActiveGunSlot() : (int)Hero.ActiveItemSlot();
            spriteBatch.Draw(weaponFrame, itemImgPos[selected] + m_frameOffset, Color.White);

            // Keyboard players see four half-size key icons around slot 0, one per selection key.
            // Other input shows a single full-size icon.
            if (InputState.ms_usingKeyboard)
            {
                spriteBatch.Draw(m_selectEquipmentButton1Tex, new Rectangle((int)itemImgPos[0].X + (int)ms_HudOffset.X + 26, (int)itemImgPos[0].Y + (int)ms_HudOffset.Y - 23,
                    (int)(m_selectEquipmentButton1Tex.Width * 0.5f), (int)(m_selectEquipmentButton1Tex.Height * 0.5f)), Color.White);
                spriteBatch.Draw(m_selectEquipmentButton2Tex, new Rectangle((int)itemImgPos[0].X + (int)ms_HudOffset.X + 52, (int)itemImgPos[0].Y + (int)ms_HudOffset.Y - 11,
                    (int)(m_selectEquipmentButton2Tex.Width * 0.5f), (int)(m_selectEquipmentButton2Tex.Height * 0.5f)), Color.White);
                spriteBatch.Draw(m_selectEquipmentButton3Tex, new Rectangle((int)itemImgPos[0].X + (int)ms_HudOffset.X + 26, (int)itemImgPos[0].Y + (int)ms_HudOffset.Y - 3,
                    (int)(m_selectEquipmentButton3Tex.Width * 0.5f), (int)(m_selectEquipmentButton3Tex.Height * 0.5f)), Color.White);
                spriteBatch.Draw(m_selectEquipmentButton4Tex, new Rectangle((int)itemImgPos[0].X + (int)ms_HudOffset.X - 2, (int)itemImgPos[0].Y + (int)ms_HudOffset.Y - 12,
                    (int)(m_selectEquipmentButton4Tex.Width * 0.5f), (int)(m_selectEquipmentButton4Tex.Height * 0.5f)), Color.White);
                return;
            }
            spriteBatch.Draw(m_selectEquipmentButton1Tex, new Rectangle((int)itemImgPos[0].X + (int)ms_HudOffset.X + 12, (int)itemImgPos[0].Y + (int)ms_HudOffset.Y - 17,
                m_selectEquipmentButton1Tex.Width, m_selectEquipmentButton1Tex.Height), Color.White);

            #endregion
        }
        private void DrawEnergy(SpriteBatch spriteBatch, GameTime gameTime, bool a_drawTuto)
        {
            // Draw Hud
            int currentEnergyGauge = (int)(ms_energyBarLength * Hero.Energy() / Hero.MaxEnergy());
            Rectangle bgScreenPos = new Rectangle(ms_energyPos.X + (int)ms_HudOffset.X, ms_energyPos.Y + (int)ms_HudOffset.Y, ms_energyBarLength, m_energyBackgroundTexture.Height);
            spriteBatch.Draw(m_energyBackgroundTexture, bgScreenPos, Color.White);
            Rectangle screenPos = new Rectangle(ms_energyPos.X + (int)ms_HudOffset.X, ms_energyPos.Y + (int)ms_HudOffset.Y, currentEnergyGauge, m_energyBarTextures[0].Height);
            // currentZoneTextColor tints the bar, and Hero.Difficulty() picks which of the five
            // bar textures is used.
            spriteBatch.Draw(m_energyBarTextures[Hero.Difficulty()], screenPos, currentZoneTextColor);

            int shift = 50;
            int smallMargin = 3;
            // The number sits 50 pixels inside the bar's right end. A 225-pixel bar puts it at x
            // 175, while bars of 53 pixels or less pin it 3 pixels from the left.
            int currentbarX = currentEnergyGauge > (shift + smallMargin) ? currentEnergyGauge - shift : smallMargin;
            moneyStringBuilder.Length = 0;
            moneyStringBuilder.Concat((int)Hero.Energy());

            spriteBatch.DrawString(spriteFont, moneyStringBuilder, new Vector2(ms_energyPos.X + currentbarX, ms_energyPos.Y + 5) + ms_HudOffset, Color.White, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
        }
        private void DrawLife(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Draw pulsing life
            if (Hero.Energy() < 1)
                return;

            float lifeAlpha = 0.5f;
            double timeFlyingProportion = Hero.MaxEnergy() / Hero.Energy();
            // A ratio above 4 means under a quarter of max energy. The heart scale then swings 1 ±
            // 0.5 (0.5..1.5); otherwise it swings 0.5 ± 0.15 (0.35..0.65).
            if (timeFlyingProportion > 4)
            {
                lifeAlpha = (float)Math.Cos(gameTime.ElapsedGameTime.Milliseconds * 0.003f) * 0.5f + 1f;
            }
            else
            {
                lifeAlpha = (float)Math.Cos(gameTime.ElapsedGameTime.Milliseconds * 0.001f) * 0.15f + 0.5f;
            }
            Vector2 origin = new Vector2(m_heartTex.Width * 0.5f, m_heartTex.Height * 0.5f);
            // lifeAlpha is passed as the draw scale, and the centered origin makes the heart grow
            // and shrink around ms_heartPos.
            spriteBatch.Draw(m_heartTex, new Vector2(ms_heartPos.X + (int)ms_HudOffset.X, ms_heartPos.Y + (int)ms_HudOffset.Y), null, Color.White, 0, origin, lifeAlpha, SpriteEffects.None, 0);
        }

        private void DrawSensorViewCurrrent(SpriteBatch spriteBatch)
        {
            #region ""
            // Draws the label, the hero's tile X and Y separated by a space, and below them the
            // stratum name in parentheses at 0.8 times the small scale.
            Point heroPosition = Hero.Tile();
            spriteBatch.DrawString(SpriteFontSmall, "普斯", ms_currentPos + ms_HudOffset, Color.White, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
            moneyStringBuilder.Length = 0;
            moneyStringBuilder.Concat(heroPosition.X);
            moneyStringBuilder.Append(' ');
            moneyStringBuilder.Concat(heroPosition.Y);
            spriteBatch.DrawString(SpriteFontSmall, moneyStringBuilder, ms_currentPos + ms_HudOffset + ms_ValuesOffset, Color.White, 0, Vector2.Zero, ms_fontScaleSmall, SpriteEffects.None, 1f);

            moneyStringBuilder.Length = 0;
            moneyStringBuilder.Append('(');
            // TileIndex indexes stratumNames directly; Draw calls this only when the index is not
            // negative.
            moneyStringBuilder.Append(CaveBankManager.stratumNames[Hero.TileIndex()]);
            moneyStringBuilder.Append(')');
            spriteBatch.DrawString(SpriteFontSmall, moneyStringBuilder, ms_currentPos + ms_HudOffset + ms_ValuesOffset + new Vector2(0, 20f), Color.White, 0, Vector2.Zero, ms_fontScaleSmall * 0.8f, SpriteEffects.None, 1f);


            #endregion
        }

        private void DrawSensorViewDistance(SpriteBatch spriteBatch)
        {
            #region "Current Distance From Target"
            // On tile index 1 the completion text from DrawDistanceCap shows instead.
            if (Hero.TileIndex() == 1)
                return;

            Color color = Color.White;
            // The distance readout appears only when HomeLevel reports an active slot, which is
            // any value other than -1.
            if (HomeLevel.GetActiveSlot() != -1)
            {
                moneyStringBuilder.Length = 0;
                moneyStringBuilder.Concat((int)Hero.TileDistance());
                moneyStringBuilder.Append(" 米");

                // Green when the hero has just changed stratum or the distance has not grown since
                // the last reading; red when it grew within the same stratum.
                if (Hero.TileIndex() != Hero.PreviousTileIndex())
                    color = m_greenTextColor;
                else
                {
                    if (Hero.TileDistance() <= Hero.PreviousTileDistance())
                        color = m_greenTextColor;
                    else
                        color = m_redTextColor;
                }
                spriteBatch.DrawString(SpriteFontSmall, "目标距离", ms_sensorPos + ms_HudOffset + new Vector2(-25f, 0), Color.White, 0, Vector2.Zero, ms_fontScale, SpriteEffects.None, 1f);
                spriteBatch.DrawString(SpriteFontSmall, moneyStringBuilder, ms_sensorPos + ms_HudOffset + ms_distanceOffset, color, 0, Vector2.Zero, ms_fontScaleSmall, SpriteEffects.None, 1f);

                // A vertical direction other than Up draws the up-right arrow, and Up draws the
                // down-right arrow. Either arrow is mirrored when the hero does not face right.
                if (Hero.VerticalDirection() != EVert.Up)
                {
                    SpriteEffects flipY = (Hero.HorizontalDirection() == HorizontalDirection.Right) ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
                    spriteBatch.Draw(m_rightUpArrow, ms_sensorPos + ms_HudOffset + ms_ValuesOffset + ms_arrowOffset, null, Color.White, 0f, Vector2.Zero, 1f, flipY, 0f);
                }
                else
                {
                    SpriteEffects flipY = (Hero.HorizontalDirection() == HorizontalDirection.Right) ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
                    spriteBatch.Draw(m_rightDownArrow, ms_sensorPos + ms_HudOffset + ms_ValuesOffset + ms_arrowOffset, null, Color.White, 0, Vector2.Zero, 1f, flipY, 0f);
                }
            }
            #endregion
        }
        #endregion
        #region Pubic interface

        /// <summary>
        /// Read-only access to the owning screen, used for the controlling player in HandleInput
        /// and the SpriteBatch in Draw.
        /// </summary>
        public GameScreen ParentScreen
        {
            get { return gameScreen; }
        }
        /// <summary>
        /// The hero passed to the constructor; the draw and selection methods read its energy,
        /// slots, tiles and direction through this property.
        /// </summary>
        public TreasureHero Hero
        {
            get { return m_hero; }
        }

        #endregion
    }
}
