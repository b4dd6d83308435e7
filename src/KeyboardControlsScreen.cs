/*
 * Shows the control layout and lets the player rebind keyboard shortcuts. With a gamepad, Draw
 * only paints a labelled pad diagram. In keyboard mode, HandleInput runs a small state machine
 * over m_settingButton and m_showToggleAlert with three states: idle, choosing a row with the
 * arrow keys, and waiting for a new key. A key is acted on only on the frame it goes down, found
 * by comparing against m_prevKeyState. A new key is written into KeyBindings.Keys and its row icon
 * reloaded; leaving through OnCancel refreshes the gameplay HUD icons and then saves the keyboard
 * configuration.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Base;
using TreasureHunt;

internal sealed class KeyboardControlsScreen : MenuScreen
{
    /// <summary>
    /// True while the player is editing bindings; while it is set, base.HandleInput is not called.
    /// </summary>
    bool m_settingButton = false;
    /// <summary>
    /// Only meaningful while m_settingButton is true: true means the arrow keys move between rows,
    /// false means the next new key press is captured for the row at shortcutNum.
    /// </summary>
    bool m_showToggleAlert = true;
    /// <summary>
    /// Set from KeyBindings.CheckKeyType on each captured key; while true, Draw replaces the
    /// capture prompt with a red message naming m_lastKey.
    /// </summary>
    bool m_showReserved = false;
    /// <summary>
    /// Selected binding slot, kept in 0–15 by wrapping in both directions. It indexes
    /// KeyBindings.Keys and is compared against the TextureKey value of each drawn row to decide
    /// which row is highlighted.
    /// </summary>
    int shortcutNum = 0;
    /// <summary>
    /// Keyboard state from the previous HandleInput call made in keyboard mode; a key counts as
    /// pressed only if it is down now and was up here.
    /// </summary>
    KeyboardState m_prevKeyState;
    Keys m_lastKey = Keys.Escape;
    /// <summary>
    /// Top-left of the first column; the title lands at textPosition + textOffset = (290, 80).
    /// </summary>
    Vector2 textPosition = new Vector2(175f, 80f);
    Vector2 m_padPosition = new Vector2(441f, 176f);
    /// <summary>
    /// Horizontal offsets within a row, measured from the key icon: the label sits at +115, the
    /// word "or" at +40 and the mouse icon at +70.
    /// </summary>
    Vector2 textOffset = new Vector2(115, 0f); 
    Vector2 orOffset = new Vector2(40, 0);
    /// <summary>
    /// Row height: each row advances vector.Y by 35, and a double advance leaves one blank row
    /// between groups.
    /// </summary>
    Vector2 offset = new Vector2(0f, 35f);
    Vector2 imageOffset = new Vector2(70, 0);

    /// <summary>
    /// One icon per TextureKey value 0–24, indexed by (int)TextureKey in DrawCombatAction and
    /// replaced for a single slot when TryAssignKey stores a binding.
    /// </summary>
    Texture2D[] m_actionBindingTextures;
    Texture2D m_padTexture;
    Texture2D m_mouseRightTexture;
    Texture2D m_mouseLeftTexture;
    Texture2D m_mouseMiddleTexture;
    Texture2D m_mouseScrollTexture;
    Texture2D m_selectedBackground;
    Texture2D m_backgroundTexture2;
    SpriteFont smallTitleFont;
    SpriteFont descriptionFont;
    SpriteFont titleFont;

    public KeyboardControlsScreen(IMenuEntriesLayouter imenuEntriesLayouter_0)
        : base(imenuEntriesLayouter_0)
    {

    }

    public override void LoadContent()
    {
        base.LoadContent();
        // Bindings are initialised before the icon loop below resolves any button texture path.
        KeyBindings.Initialize();
        smallTitleFont = Content.Load<SpriteFont>("TreasureHuntFONT_33");
        descriptionFont = Content.Load<SpriteFont>("TreasureHuntFONT_50");
        titleFont = Content.Load<SpriteFont>("TreasureHuntFONT_100");
        m_padTexture = Content.Load<Texture2D>(@"textures/frontend/InputButtons/pad");
        // The array size and the loop bound are both 25, covering TextureKey values 0–24; a drawn
        // row whose TextureKey casts to 25 or more would index past the end in DrawCombatAction.
        m_actionBindingTextures = new Texture2D[25];
        for (int i = 0; i < 25; i++)
        {
            m_actionBindingTextures[i] = Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath((TextureKey)i));
        }
        m_mouseRightTexture = Content.Load<Texture2D>(@"textures/frontend/InputButtons/MouseRight");
        m_mouseLeftTexture = Content.Load<Texture2D>(@"textures/frontend/InputButtons/MouseLeft");
        m_mouseMiddleTexture = Content.Load<Texture2D>(@"textures/frontend/InputButtons/MouseMiddle");
        m_mouseScrollTexture = Content.Load<Texture2D>(@"textures/frontend/InputButtons/MouseScroll");
        m_selectedBackground = Content.Load<Texture2D>(@"textures/frontend/helpIconHalo");
        m_backgroundTexture2 = Content.Load<Texture2D>(@"textures/backgrounds/defaultBackground");
    }

    /// <summary>
    /// While editing, the base menu's input handling is skipped, so keys used for row selection or
    /// key capture are not also handled by the base menu. Everything after that runs only when
    /// InputState reports keyboard use; with a pad, m_prevKeyState is left untouched.
    /// </summary>
    public override void HandleInput(InputState input)
    {
        if (!m_settingButton)
        {
            base.HandleInput(input);
        }

        if (InputState.ms_usingKeyboard)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer is nullable, and .Value throws if the screen has no controlling
            // player.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState all = input.CurrentKeyboardStates[playerIndex];

            if (!m_settingButton)
            {
                if (all.IsKeyDown(Keys.C) && !m_prevKeyState.IsKeyDown(Keys.C))
                {
                    m_settingButton = true;
                    BaseAudio.Instance.PlaySoundEffect(4);
                }
                // R restores the default bindings through KeyBindings.buttonSetup, then
                // re-resolves all 25 icons so the table shows the restored keys.
                if (all.IsKeyDown(Keys.R) && !m_prevKeyState.IsKeyDown(Keys.R))
                {
                    GameAudio.Instance.PlaySoundEffect(57);
                    KeyBindings.buttonSetup();
                    for (int i = 0; i < 25; i++)
                    {
                        m_actionBindingTextures[i] = Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath((TextureKey)i));
                    }
                }
            }
            else
            {
                // Edit mode has two sub-states: selecting a row, or capturing a key for the
                // selected row.
                if (m_showToggleAlert)
                {
                    all = SetMenuNavigationKeys(all);
                }
                else
                {
                    all = SetButton(all);
                }
            }
            // Saved after the handlers run, so the next call compares against this frame; both
            // handlers return their argument unchanged.
            m_prevKeyState = all;
        }
    }
    /// <summary>
    /// Row-selection step. Escape leaves edit mode, Down and Up move the selection with wrap-around
    /// (15 + 1 → 0, 0 − 1 → 15), and Enter switches to key capture for the current row. Each key is
    /// tested independently, so several of them can take effect in the same frame.
    /// </summary>
    private KeyboardState SetMenuNavigationKeys(KeyboardState aNewKeyboardState)
    {
        if (aNewKeyboardState.IsKeyDown(Keys.Escape) && !m_prevKeyState.IsKeyDown(Keys.Escape))
        {
            m_settingButton = false;
            BaseAudio.Instance.PlaySoundEffect(4);
        }
        if (aNewKeyboardState.IsKeyDown(Keys.Down) && !m_prevKeyState.IsKeyDown(Keys.Down))
        {
            shortcutNum++;
            if (shortcutNum > 15)
                shortcutNum = 0;
            BaseAudio.Instance.PlaySoundEffect(2);
        }
        if (aNewKeyboardState.IsKeyDown(Keys.Up) && !m_prevKeyState.IsKeyDown(Keys.Up))
        {
            shortcutNum--;
            if (shortcutNum < 0)
                shortcutNum = 15;
            BaseAudio.Instance.PlaySoundEffect(2);
        }
        if (aNewKeyboardState.IsKeyDown(Keys.Enter) && !m_prevKeyState.IsKeyDown(Keys.Enter))
        {
            m_showToggleAlert = false;
        }
        return aNewKeyboardState;
    }

    /// <summary>
    /// Key-capture step. Escape returns to row selection and leaves the binding unchanged. Any
    /// other newly pressed key reported by KeyBindings.CheckPressedKey is first checked with
    /// CheckKeyType. A reserved key is remembered for the red message and capture continues; any
    /// other key is passed to TryAssignKey.
    /// </summary>
    private KeyboardState SetButton(KeyboardState aNewKeyboardState)
    {
        if (aNewKeyboardState.IsKeyDown(Keys.Escape) && !m_prevKeyState.IsKeyDown(Keys.Escape))
            m_showToggleAlert = true;            
        int key = 0;
        Keys pressed = KeyBindings.CheckPressedKey(aNewKeyboardState, m_prevKeyState, ref key);

        // The down-edge test is repeated on the returned key, and Escape is excluded, so Escape is
        // never bound.
        if ((aNewKeyboardState.IsKeyDown(pressed) && !m_prevKeyState.IsKeyDown(pressed)) && pressed != Keys.Escape)
        {
            m_showReserved = KeyBindings.CheckKeyType(pressed, shortcutNum);
            if (!m_showReserved)
            {
                // On success, capture ends and the selection moves to the next row, wrapping 15 →
                // 16 → 0. If TryAssignKey refuses, the screen stays in capture mode and waits for
                // another key.
                if (TryAssignKey(pressed, key))
                {
                    m_showToggleAlert = true;
                    shortcutNum++;
                    if (shortcutNum == 16)
                        shortcutNum = 0;
                }
            }
            else
                m_lastKey = pressed;
        }

        return aNewKeyboardState;
    }

    /// <summary>
    /// On leaving, the icons held by gameplay and the Hud are refreshed to match the edited
    /// bindings and the keyboard configuration is persisted. A sound that depends on the input mode
    /// plays before the screen exits.
    /// </summary>
    protected override void OnCancel(PlayerIndex playerIndex)
    {
        SaveAllData();
        SaveStorage.SaveKeyboardConfiguration();
        if (InputState.ms_usingKeyboard )
            GameAudio.Instance.PlaySoundEffect(58);
        else
            BaseAudio.Instance.PlaySoundEffect(1);
        ExitScreen();
    }

    /// <summary>
    /// Arrow keys and Enter may only go into fixed slots: Up into slot 0, Down into 1, Left into 2,
    /// Right into 3 and Enter into 5. For any other slot they return false. Example: with
    /// shortcutNum 4, pressing Left gives Left &amp;&amp; 4 != 2, so nothing is stored. Any other
    /// key is written into KeyBindings.Keys at shortcutNum, and only that slot's icon is reloaded.
    /// </summary>
    public bool TryAssignKey(Keys aKey, int aNum)
    {

        if (aKey == (Keys)Keys.Up && shortcutNum != 0 ||
            aKey == (Keys)Keys.Down && shortcutNum != 1 ||
            aKey == (Keys)Keys.Left && shortcutNum != 2 ||
            aKey == (Keys)Keys.Right && shortcutNum != 3 ||
            aKey == (Keys)Keys.Enter && shortcutNum != 5)
            return false;

        KeyBindings.Keys[shortcutNum] = aKey;
        GameAudio.Instance.PlaySoundEffect(69);
        m_actionBindingTextures[shortcutNum] = Content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath((TextureKey)shortcutNum));
        return true;
    }

    /// <summary>
    /// Reloads icons that other screens keep, through the shared GameServices content manager
    /// rather than this screen's Content. These are the gameplay screen's dynamic menu buttons and
    /// the Hud's inventory, map and four weapon-select textures, so they show the keys just
    /// configured.
    /// </summary>
    private void SaveAllData()
    {
        GameplayScreen.LoadDynamicMenuButtonsTextures(GameServices.GetContent());
        Hud.m_inventoryButtonTex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.INVENTORY_BUTTON));
        Hud.m_mapButtonTex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.MAP_BUTTON));
        Hud.m_selectEquipmentButton1Tex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON1));
        Hud.m_selectEquipmentButton2Tex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON2));
        Hud.m_selectEquipmentButton3Tex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON3));
        Hud.m_selectEquipmentButton4Tex = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON4));
    }

    public override void Draw(GameTime gameTime)
    {
        Vector2 vector = textPosition;

        SmartSpriteBatch smartSpriteBatch = (SmartSpriteBatch)base.ScreenManager.SpriteBatch;
        byte alpha = base.TransitionAlpha;
        // Color(r, g, b) keeps full alpha, so the transition fades by scaling brightness: an alpha
        // of 128 gives mid-grey, and everything tinted with it is darkened by about half.
        Color color = new Color((int)alpha, (int)alpha, (int)alpha);

        smartSpriteBatch.Begin();
        smartSpriteBatch.ScaledDraw(m_backgroundTexture2, new Rectangle(0, 0, base.ScreenManager.GraphicsDevice.Viewport.Width, base.ScreenManager.GraphicsDevice.Viewport.Height), color);
        String w = "跳";
        String x = "使用选择武器开火";
        String y = "手动装填弹药";
        String z = "切换武器";

        // Pad mode draws the pad diagram with labels at fixed screen positions and shows no
        // rebinding UI.
        if (!InputState.ms_usingKeyboard)
        {
            smartSpriteBatch.Draw(m_padTexture, new Rectangle((int)m_padPosition.X, (int)m_padPosition.Y, m_padTexture.Width, m_padTexture.Height), color);
            smartSpriteBatch.DrawString(titleFont, "控制", new Vector2(100f, 100f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, "移动你的英雄", new Vector2(267f, 326f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, w, new Vector2(816f, 400f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, x, new Vector2(518f, 158f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, y, new Vector2(700f, 482f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, z, new Vector2(314f, 457f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, "激活", new Vector2(837f, 344f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, "放大和缩小" , new Vector2(262f, 212f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, "打开地图", new Vector2(827, 211), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, "打开物品栏", new Vector2(822f, 295f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.DrawString(descriptionFont, "游戏选项", new Vector2(505f, 529f), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
        }
        else
        {
            smartSpriteBatch.DrawString(titleFont, "" + "控制配置", vector + textOffset, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            // Moves below the title, to Y 130, for the prompt line.
            vector.Y += offset.Y + 15;
            // The prompt line reflects the state: instructions when idle, yellow help during row
            // selection, a red reserved-key message, or an orange capture prompt.
            if (!m_settingButton)
            {
                smartSpriteBatch.DrawString(smallTitleFont, "点击C进入键盘设置\n点击R恢复默认设置\n点击ESC退出和储存设置", vector + textOffset, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            }
            else
            {
                if (m_showToggleAlert)
                {
                    smartSpriteBatch.DrawString(smallTitleFont, "使用键盘箭头选择快捷键。\n点击回车键编辑快捷键。", vector + textOffset, Color.Yellow, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
                }
                else
                {
                    if (m_showReserved)
                    {
                        smartSpriteBatch.DrawString(descriptionFont, "" + m_lastKey + " 已经被占用。", vector + textOffset, Color.Red, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
                    }
                    else
                    {
                        smartSpriteBatch.DrawString(smallTitleFont, "为快捷键设置输入新的键。点击ESC取消。", vector + textOffset, Color.Orange, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
                    }
                }
            }
            // Skips three rows below the prompt, so the first row sits at Y 235. The first
            // column's rows then run 235, 270, 305, 340 and 375, and after a gap 445, 480, 515 and
            // 550.
            vector.Y += offset.Y * 3;

            // 上
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "上", TextureKey.UP);
            vector.Y += offset.Y;

            // 下
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "下", TextureKey.DOWN);
            vector.Y += offset.Y;

            // 左
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "左", TextureKey.LEFT);
            vector.Y += offset.Y;

            // 右
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "右", TextureKey.RIGHT);
            vector.Y += offset.Y;

            // 跳
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "跳", TextureKey.JUMP);
            // The jump, fire, reload and weapon-select rows also draw "or" and a mouse icon after
            // the key icon. These mouse hints are fixed images and are never rebound here.
            smartSpriteBatch.DrawString(descriptionFont, "or", vector + orOffset, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.Draw(m_mouseRightTexture, new Rectangle((int)vector.X + (int)imageOffset.X, (int)vector.Y, m_mouseRightTexture.Width, m_mouseRightTexture.Height), color);
            vector.Y += offset.Y;
            vector.Y += offset.Y;

            // 行动
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "行动", TextureKey.ACTION);
            vector.Y += offset.Y;

            // 打开地图
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "打开地图", TextureKey.MAP_BUTTON);
            vector.Y += offset.Y;

            // 打开物品栏
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "打开物品栏", TextureKey.INVENTORY_BUTTON);
            vector.Y += offset.Y;

            // 丢下物品栏
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "丢下物品（物品栏）", TextureKey.DROP_SELECTED_SLOT);
            vector.Y += offset.Y;

            //===========================================================================
            // Second Column:

            vector = textPosition;
            // The second column restarts from textPosition without the 50-pixel title gap, so its
            // rows begin at (775, 185). FIRE is at 185, MANUAL_RELOAD at 220, SELECT_BUTTON1–4
            // from 290 to 395, DEBUG_MODIFIER at 465 and GAME_OPTIONS at 535.
            vector.X += 600;
            vector.Y += offset.Y * 3;

            //射击武器
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "射击武器", TextureKey.FIRE);
            smartSpriteBatch.DrawString(descriptionFont, "or", vector + orOffset, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.Draw(m_mouseLeftTexture, new Rectangle((int)vector.X + (int)imageOffset.X, (int)vector.Y, m_mouseLeftTexture.Width, m_mouseLeftTexture.Height), color);
            vector.Y += offset.Y;

            //手动装填弹药
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "手动装填弹药", TextureKey.MANUAL_RELOAD);
            smartSpriteBatch.DrawString(descriptionFont, "or", vector + orOffset, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.Draw(m_mouseMiddleTexture, new Rectangle((int)vector.X + (int)imageOffset.X, (int)vector.Y, m_mouseMiddleTexture.Width, m_mouseMiddleTexture.Height), color);
            vector.Y += offset.Y;
            vector.Y += offset.Y;

            // 选择手枪
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "选择手枪", TextureKey.SELECT_BUTTON1);
            smartSpriteBatch.DrawString(descriptionFont, "or", vector + orOffset, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.Draw(m_mouseScrollTexture, new Rectangle((int)vector.X + (int)imageOffset.X, (int)vector.Y, m_mouseScrollTexture.Width, m_mouseScrollTexture.Height), color);
            vector.Y += offset.Y;

            // 选择散弹枪
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "选择散弹枪", TextureKey.SELECT_BUTTON2);
            smartSpriteBatch.DrawString(descriptionFont, "or", vector + orOffset, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.Draw(m_mouseScrollTexture, new Rectangle((int)vector.X + (int)imageOffset.X, (int)vector.Y, m_mouseScrollTexture.Width, m_mouseScrollTexture.Height), color);
            vector.Y += offset.Y;

            // 选择机枪
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "选择机枪", TextureKey.SELECT_BUTTON3);
            smartSpriteBatch.DrawString(descriptionFont, "or", vector + orOffset, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.Draw(m_mouseScrollTexture, new Rectangle((int)vector.X + (int)imageOffset.X, (int)vector.Y, m_mouseScrollTexture.Width, m_mouseScrollTexture.Height), color);
            vector.Y += offset.Y;

            // 选择火箭炮
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "选择火箭炮", TextureKey.SELECT_BUTTON4);
            smartSpriteBatch.DrawString(descriptionFont, "or", vector + orOffset, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            smartSpriteBatch.Draw(m_mouseScrollTexture, new Rectangle((int)vector.X + (int)imageOffset.X, (int)vector.Y, m_mouseScrollTexture.Width, m_mouseScrollTexture.Height), color);
            vector.Y += offset.Y;
            vector.Y += offset.Y;

            // 缩放
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "缩放", TextureKey.DEBUG_MODIFIER);
            vector.Y += offset.Y;
            vector.Y += offset.Y;

            // 游戏选项
            DrawCombatAction(ref vector, smartSpriteBatch, ref color, "游戏选项", TextureKey.GAME_OPTIONS);
            vector.Y += offset.Y;

            // Tips
            smartSpriteBatch.DrawString(smallTitleFont, "（使用手柄也可游戏！插上一个尽情欢乐。）",
                        new Vector2(400, 640), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
        }

        // Drawn in both modes, just above the keyboard-mode tip at Y 640.
        smartSpriteBatch.DrawString(smallTitleFont, "（你可以通过游戏内的选项访问此界面）",
                new Vector2(400, 600), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);

        smartSpriteBatch.End();
        // base.Draw runs after End, outside this screen's batch.
        base.Draw(gameTime);
    }

    /// <summary>
    /// 绘制action and button click
    /// </summary>
    private void DrawCombatAction(ref Vector2 aPosition, SmartSpriteBatch aSpriteBatch, ref Color aColor, string aActionTag, TextureKey aButtonSet)
    {
        // A row is chosen when shortcutNum equals its TextureKey value. During row selection, the
        // chosen row gets a halo in the screen colour and a yellow label but keeps its icon.
        // During key capture, it gets an orange halo and label, and its icon is replaced by a
        // blinking question mark. Every other row shows its icon and label in the screen colour.
        Color aDrawColor = aColor;

        //this part is for drawing the select rectangle 
        if (m_showToggleAlert && m_settingButton && shortcutNum == (int)aButtonSet)
        {
            aDrawColor = Color.Yellow;
            aSpriteBatch.Draw(m_selectedBackground, new Rectangle((int)aPosition.X - 1, (int)aPosition.Y - 1, 400, 30), aColor);
        }
        // set keyboard texture to orange so we can see what's about to change
        if (shortcutNum == (int)aButtonSet && m_settingButton && !m_showToggleAlert)
        {
            aDrawColor = Color.Orange;
            aSpriteBatch.Draw(m_selectedBackground, new Rectangle((int)aPosition.X - 1, (int)aPosition.Y - 1, 400, 30), aDrawColor);

            // Millisecond runs 0–999, so /500 gives 0 or 1 and the mark shows only in the first
            // half of each second. For example, 730 ms gives 1, so the mark is hidden.
            if (DateTime.Now.Millisecond / 500 % 2 == 0)
            {
                aSpriteBatch.DrawString(descriptionFont, "？", aPosition + new Vector2(5f, 0f), aDrawColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
            }
        }
        else
        {
            // The icon is drawn at its native size from the array filled in LoadContent and
            // updated by TryAssignKey.
            aSpriteBatch.Draw(m_actionBindingTextures[(int)aButtonSet], new Rectangle((int)aPosition.X, (int)aPosition.Y, m_actionBindingTextures[(int)aButtonSet].Width, m_actionBindingTextures[(int)aButtonSet].Height), aColor);
        }

        aSpriteBatch.DrawString(descriptionFont, aActionTag, aPosition + textOffset, aDrawColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);


    }
}
