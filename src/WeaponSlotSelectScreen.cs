/*
 * A popup that asks which weapon slot to equip an item into. It shows a centered hint over a
 * gradient panel with direction icons. A fresh press of one of four bound keys, or the release of
 * a D-pad direction, picks the slot, applies the item use to the target and closes the screen. The
 * icons come from the input icon service. With the keyboard active, four key icons are drawn in a
 * cross; otherwise one icon is drawn at double size.
 */
using System;
using Base;
using PlatformBase;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public sealed class WeaponSlotSelectScreen : GameScreen
{
    private TreasureHero hero;

    private IBuildable target;

    private string fontName;

    private SpriteFont font;

    private Texture2D gradientTexture;

    private Texture2D upKeyTexture;

    private Texture2D rightKeyTexture;

    private Texture2D downKeyTexture;

    private Texture2D leftKeyTexture;

    /// <summary>
    /// The previous pad and keyboard states drive edge detection; both are stored at the end of
    /// every HandleInput call.
    /// </summary>
    private GamePadState previousGamePadState;

    private KeyboardState previousKeyboardState;

    /// <summary>
    /// Offset from the hint text's top-left corner to where the direction icons are drawn.
    /// </summary>
    private Vector2 iconOffset = new Vector2(90f, 0f);

    /// <summary>
    /// Point filtering with clamped addressing. It is configured in the constructor and bound in
    /// Draw, so scaled icons are drawn without smoothing.
    /// </summary>
    private SamplerState pointSampler = new SamplerState();

    public WeaponSlotSelectScreen(TreasureHero hero, IBuildable target, string fontName)
    {
        base.IsPopup = true;
        base.TransitionOnTime = TimeSpan.FromSeconds(0.2);
        base.TransitionOffTime = TimeSpan.FromSeconds(0.2);
        this.hero = hero;
        this.target = target;
        this.fontName = fontName;
        this.pointSampler.AddressU = TextureAddressMode.Clamp;
        this.pointSampler.AddressV = TextureAddressMode.Clamp;
        this.pointSampler.Filter = TextureFilter.Point;
    }

    private static string HintText = "使用       选择武器栏位装备 \n砖块大炮。";

    public override void LoadContent()
    {
        ContentManager content = base.ScreenManager.Game.Content;
        this.gradientTexture = content.Load<Texture2D>("gradient");
        this.font = content.Load<SpriteFont>(this.fontName);
        this.upKeyTexture = content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON1));
        this.rightKeyTexture = content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON2));
        this.downKeyTexture = content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON3));
        this.leftKeyTexture = content.Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.SELECT_BUTTON4));
    }

    public override void HandleInput(InputState input)
    {
        // Only the controlling player's devices are read. ControllingPlayer must have a value.
        KeyboardState currentKeyboardState = input.CurrentKeyboardStates[(int)base.ControllingPlayer.Value];
        GamePadState currentGamePadState = input.CurrentGamePadStates[(int)base.ControllingPlayer.Value];
        // The keyboard acts on the press edge (down now, up before), the D-pad on the release edge
        // (up now, down before). Binding indexes 11 to 14 correspond to up, right, down and left
        // in that order.
        if ((currentKeyboardState.IsKeyDown(KeyBindings.Keys[11]) && this.previousKeyboardState.IsKeyUp(KeyBindings.Keys[11])) || (currentGamePadState.IsButtonUp(Buttons.DPadUp) && this.previousGamePadState.IsButtonDown(Buttons.DPadUp)))
        {
            this.SelectSlot(FireMode.SlotUp);
        }
        if ((currentKeyboardState.IsKeyDown(KeyBindings.Keys[12]) && this.previousKeyboardState.IsKeyUp(KeyBindings.Keys[12])) || (currentGamePadState.IsButtonUp(Buttons.DPadRight) && this.previousGamePadState.IsButtonDown(Buttons.DPadRight)))
        {
            this.SelectSlot(FireMode.SlotRight);
        }
        if ((currentKeyboardState.IsKeyDown(KeyBindings.Keys[13]) && this.previousKeyboardState.IsKeyUp(KeyBindings.Keys[13])) || (currentGamePadState.IsButtonUp(Buttons.DPadDown) && this.previousGamePadState.IsButtonDown(Buttons.DPadDown)))
        {
            this.SelectSlot(FireMode.SlotDown);
        }
        if ((currentKeyboardState.IsKeyDown(KeyBindings.Keys[14]) && this.previousKeyboardState.IsKeyUp(KeyBindings.Keys[14])) || (currentGamePadState.IsButtonUp(Buttons.DPadLeft) && this.previousGamePadState.IsButtonDown(Buttons.DPadLeft)))
        {
            this.SelectSlot(FireMode.SlotLeft);
        }
        // States are stored after all checks, so the next call compares against this frame.
        this.previousKeyboardState = currentKeyboardState;
        this.previousGamePadState = currentGamePadState;
    }

    /// <summary>
    /// Applies the item use with the chosen fire mode for the controlling player, then closes the
    /// screen.
    /// </summary>
    private void SelectSlot(FireMode mode)
    {
        ItemMenus.ApplyItemUse(base.ControllingPlayer, this.target, this.hero, mode);
        base.ExitScreen();
    }

    public override void Draw(GameTime gameTime)
    {
        Viewport viewport = base.ScreenManager.GraphicsDevice.Viewport;
        SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
        // Dims the screens below to two thirds of the transition alpha.
        base.ScreenManager.FadeBackBufferToBlack(base.TransitionAlpha * 2 / 3);
        Vector2 screenSize = new Vector2((float)viewport.Width, (float)base.ScreenManager.GraphicsDevice.Viewport.Height);
        Vector2 textSize = this.font.MeasureString(WeaponSlotSelectScreen.HintText);
        // Centers the text. For example, a 1280x720 viewport with 400x60 text puts it at (440,
        // 330).
        Vector2 textPosition = (screenSize - textSize) / 2f;
        // The panel extends 48 pixels past the text on every side, so it is the text size plus 96
        // in each direction.
        Rectangle destinationRectangle = new Rectangle((int)textPosition.X - 48, (int)textPosition.Y - 48, (int)textSize.X + 96, (int)textSize.Y + 96);
        Color color = new Color(255, 255, 255, (int)base.TransitionAlpha);
        spriteBatch.Begin();
        spriteBatch.ScaledDraw(this.gradientTexture, destinationRectangle, color);
        spriteBatch.ScaledDrawString(this.font, WeaponSlotSelectScreen.HintText, textPosition, color);
        spriteBatch.End();
        // A second batch in Immediate mode lets the sampler set on the device right after Begin
        // apply to the icon draws.
        spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
        base.ScreenManager.GraphicsDevice.SamplerStates[0] = this.pointSampler;
        // Keyboard layout, measured from the icon origin: up at (+28,0), right at (+56,+14), down
        // at (+28,+28) and left at (0,+14), forming a cross. All four are sized from the up
        // texture.
        if (InputState.ms_usingKeyboard)
        {
            Rectangle upBounds = new Rectangle((int)(textPosition.X + this.iconOffset.X + 28f), (int)(textPosition.Y + this.iconOffset.Y), this.upKeyTexture.Width, this.upKeyTexture.Height);
            spriteBatch.ScaledDraw(this.upKeyTexture, upBounds, color);
            Rectangle rightBounds = new Rectangle((int)(textPosition.X + this.iconOffset.X + 56f), (int)(textPosition.Y + this.iconOffset.Y + 14f), this.upKeyTexture.Width, this.upKeyTexture.Height);
            spriteBatch.ScaledDraw(this.rightKeyTexture, rightBounds, color);
            Rectangle downBounds = new Rectangle((int)(textPosition.X + this.iconOffset.X + 28f), (int)(textPosition.Y + this.iconOffset.Y + 28f), this.upKeyTexture.Width, this.upKeyTexture.Height);
            spriteBatch.ScaledDraw(this.downKeyTexture, downBounds, color);
            Rectangle leftBounds = new Rectangle((int)(textPosition.X + this.iconOffset.X), (int)(textPosition.Y + this.iconOffset.Y + 14f), this.upKeyTexture.Width, this.upKeyTexture.Height);
            spriteBatch.ScaledDraw(this.leftKeyTexture, leftBounds, color);
        }
        else
        {
            // Gamepad: a single icon, the up texture, drawn at twice its size.
            Rectangle padBounds = new Rectangle((int)(textPosition.X + this.iconOffset.X), (int)(textPosition.Y + this.iconOffset.Y), this.upKeyTexture.Width * 2, this.upKeyTexture.Height * 2);
            spriteBatch.ScaledDraw(this.upKeyTexture, padBounds, color);
        }
        spriteBatch.End();
    }
}
